/*
 * Stores any object in PlayerPrefs as a Newtonsoft JSON string under a key, and reads it back as a
 * given type.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public class DataAccessManager
{
    public static void Serialize(String key, object target)
    {
        string jsonString = JsonConvert.SerializeObject(target);
        PlayerPrefs.SetString(key, jsonString);
    }

    public static T Deserialize<T>(string key)
    {
        string response = PlayerPrefs.GetString(key);
        // A missing key reads as an empty string, which returns the type's default: false for
        // bool, null for a list.
        if (String.IsNullOrEmpty(response))
        {
            return default(T);
        }

        return JsonConvert.DeserializeObject<T>(response);
    }
}
