/*
 * Each frame turns the finger's horizontal position or the device tilt into Globals.inputVal,
 * scaled by inputFaktor, and gives zero when neither is on.
 */
using System;
using UnityEngine;

[Serializable]
public class UserInput : MonoBehaviour
{
    // full input pushes this hard against the sway
    public float inputFaktor;

    public UserInput()
    {
        inputFaktor = 100;
    }

    public void Update()
    {
        float input = 0;
        // Finger x maps to -1 at the left edge and 1 at the right, so x 720 on a 960-wide screen
        // gives 0.5, then 50; tilt, when on, overrides it.
        if (Globals.useFinger && Input.GetButton("Fire1")) input = (Input.mousePosition.x - (Screen.width / 2F)) / (Screen.width / 2F);
        if (Globals.useAccelerometer) input = Input.acceleration.x;
        Globals.inputVal = input * inputFaktor;
    }
}
