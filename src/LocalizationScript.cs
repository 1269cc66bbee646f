/*
 * Start reads an XML file from a fixed local path, returning at once if it is absent, and copies
 * the inner text of each Short_Fall element in turn into a local variable, so the last one
 * remains. Traverse logs an object's name and then each descendant's, depth first.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using UnityEngine.UI;

public class LocalizationScript : MonoBehaviour {
    void Traverse(GameObject obj) {
        Debug.Log(obj.name);
        foreach (Transform child in obj.transform) {
            Traverse(child.gameObject);
        }
    }
    // Use this for initialization
    void Start() {
        string path = @"D:\Work_Time_Calculator\10-07-2013.xml";
        if (!File.Exists(path)) {
            return;
        }
        string text = System.IO.File.ReadAllText(path);
        XmlDocument xmDoc = new XmlDocument();
        xmDoc.XmlResolver = null;
        xmDoc.LoadXml(text);
        XmlNodeList nodeList = xmDoc.GetElementsByTagName("Short_Fall");
        string txt = string.Empty;
        foreach (XmlNode node in nodeList) {
            txt = node.InnerText;
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
