using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Drives the GIF recording of an animation: it starts the recorder for the animation's length
/// and tells the editor when the GIF file is written, so the editor shares it.
/// </summary>
public class Record : MonoBehaviour
{
    public static Record RecordScript;

    void Awake()
    {
        RecordScript = this;
    }

    public void StartToRecordGif(float RecordTime)
    {
        string path = Application.persistentDataPath + "/Test.gif";
        // The old GIF is removed first, so only the new recording's file counts as done.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Moments.Recorder.RecorderScript.SetTimeForRecorder(RecordTime);
        StartCoroutine(WaitForGif(path, RecordTime));
    }

    IEnumerator WaitForGif(string path, float RecordTime)
    {
        yield return new WaitForSeconds(RecordTime);
        while (!File.Exists(path))
        {
            yield return null;
        }
        AnimationEditor.GifLoaded = true;
    }
}
