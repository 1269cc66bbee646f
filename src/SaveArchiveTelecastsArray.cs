/*
 * Saves the archive as a list of every telecast's UniqueIndex under one fixed key, then each
 * telecast under its own index as a string key, so the list says which keys to read back.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveArchiveTelecastsArray
{
    List<int> ArchiveUniqueIndexes = new List<int>();

    public SaveArchiveTelecastsArray(Telecast[] ArchiveArray)
    {
        for (int i = 0; i < ArchiveArray.Length; i++)
        {
            ArchiveUniqueIndexes.Add(ArchiveArray[i].UniqueIndex);
        }

        DataAccessManager.Serialize("ArchiveUniqueIndexes", ArchiveUniqueIndexes);

        for (int i = 0; i < ArchiveUniqueIndexes.Count; i++)
        {
            string key = ArchiveUniqueIndexes[i].ToString();
            // The list was filled in array order, so position i names the key of ArchiveArray[i].
            DataAccessManager.Serialize(key, ArchiveArray[i]);
        }
    }
}
