/*
 * An animation frame: an action, created eagerly, plus background and colour indexes.
 */
using System;
using UnityEngine;

[Serializable]
public class FrameAE {
    public ActionAE ActionAE;
    public int BackGroundIndex;
    public int BackgroundColorIndex;

    public FrameAE() {
        ActionAE = new ActionAE();
    }
}//end
