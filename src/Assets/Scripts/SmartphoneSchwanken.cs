/*
 * Rocks this object about its local z axis by ±7 degrees on a sine wave; the phase advances 2
 * radians per second, about one cycle every 3.14 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class SmartphoneSchwanken : MonoBehaviour
{
    private float sinCount;

    public void Start()
    {
    }

    public void Update()
    {
        sinCount += 2 * Time.deltaTime;
        float newAngle = Mathf.Sin(sinCount) * 7;
        Vector3 angles = transform.localEulerAngles;
        angles.z = newAngle;
        transform.localEulerAngles = angles;
    }
}
