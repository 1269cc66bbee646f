/*
 * Holds one parsed animation frame: the background and action IDs, the audio pitch, the star IDs
 * in parse order, and per-star body sprite, right-hand tool sprite and active flag in dictionaries
 * keyed by star ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class Frames
{

    public int _BackGroundName;

    public int _ActionID;

    public float _AudioPitch;

    public int[] _StarsID;

    public Dictionary <int, int> _BodySprite;

    public Dictionary<int, int> _RightHandToolSprite;

    public Dictionary<int, bool> _StarActive;

    /// <summary>
    /// The array and dictionaries are stored by reference, not copied.
    /// </summary>
    public Frames(int backgrounname, int actionid, float audiopitch, int[] starsid, Dictionary<int, int> bodysprites, Dictionary<int, int> righthandtoolsprites, Dictionary<int, bool> staractive)
    {
        _BackGroundName = backgrounname;
        _ActionID = actionid;
        _AudioPitch = audiopitch;
        _StarsID = starsid;
        _StarActive = staractive;
        _BodySprite = bodysprites;
        _RightHandToolSprite = righthandtoolsprites;
    }

}
