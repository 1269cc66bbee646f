// Stand-in for the game's copy of the Moments GIF recorder: a recording lasts the time it is
// given, then a blank 1x1 GIF is written to Application.persistentDataPath/Test.gif.
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Moments
{
    public class Recorder : MonoBehaviour
    {
        public static Recorder RecorderScript;

        // A 1x1 white GIF89a image.
        private static readonly byte[] BlankGif =
        {
            0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 0x01, 0x00, 0x01, 0x00, 0x80, 0x00, 0x00,
            0xFF, 0xFF, 0xFF, 0x00, 0x00, 0x00,
            0x2C, 0x00, 0x00, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00,
            0x02, 0x02, 0x44, 0x01, 0x00, 0x3B
        };

        void Awake()
        {
            RecorderScript = this;
        }

        public void SetTimeForRecorder(float seconds)
        {
            Engine.Log("Recorder: recording a GIF for " + seconds + " s");
            CancelInvoke("SaveGif");
            Invoke("SaveGif", seconds);
        }

        void SaveGif()
        {
            string path = Application.persistentDataPath + "/Test.gif";
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(path, BlankGif);
            Engine.Log("Recorder: GIF saved to " + path);
        }
    }
}
