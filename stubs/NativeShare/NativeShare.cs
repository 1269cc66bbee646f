// Stand-in for the native share-sheet plugin: logs what it would share.
using UnityEngine.StandIn;

public class NativeShare
{
    public static NativeShare NativeShareScript = new NativeShare();

    public void Share(string text, string filePath, string url, string title)
    {
        Engine.Log("NativeShare: share text \"" + text + "\", file " + filePath + ", url " + url + ", title " + title);
    }
}
