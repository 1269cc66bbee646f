/*
 * At Start, replaces this object's Text content with the result of ArabicFixer.Fix applied to it.
 */
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

public class SetArabicText : MonoBehaviour {
    // Use this for initialization
    void Start () {
        gameObject.GetComponent<Text>().text = ArabicFixer.Fix(gameObject.GetComponent<Text>().text); 
    }
}
