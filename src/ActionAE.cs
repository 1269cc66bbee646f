/*
 * Holds one action index and three star slots, created up front so none starts null.
 */
using System;
using UnityEngine;

[Serializable]
public class ActionAE {
    public int ActionIndex;
    public StarAE[] StarAEs;

    public ActionAE() {
        //StarAEs
        StarAEs = new StarAE[3];
        for (int i = 0; i < 3; i++) {
            StarAEs[i] = new StarAE();
        }//for
    }
}//class
