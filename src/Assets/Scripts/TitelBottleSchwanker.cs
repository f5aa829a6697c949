/*
 * Sways the bottle's x rotation around its starting angle on a sine wave. The per-frame step (0 to
 * 0.05) and the amplitude (0 to 10 degrees) are drawn at random in Start, so each instance moves
 * differently. The step is added per frame, so the sway speed follows the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class TitelBottleSchwanker : MonoBehaviour
{
    public GameObject bottle;

    private float sinCounter;

    private float sinAdder;

    private float sinMulti;

    private float baseAngle;

    private float baseZ;

    public void Start()
    {
        baseAngle = bottle.transform.eulerAngles.x;
        baseZ = transform.localPosition.z;
        sinAdder = UnityEngine.Random.Range(0, 0.05F);
        sinMulti = UnityEngine.Random.Range(0, 10F);
    }

    public void Update()
    {
        sinCounter += sinAdder;
        float newAngle = baseAngle + (Mathf.Sin(sinCounter) * sinMulti);
        Vector3 angles = bottle.transform.eulerAngles;
        angles.x = newAngle;
        bottle.transform.eulerAngles = angles;
    }
}
