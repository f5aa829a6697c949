using System;
using Boo.Lang.Runtime;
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
        Vector3 tmp = ((Component)this).transform.localEulerAngles;
        Vector3 tmp1 = tmp;
        tmp1.z = newAngle;
        Vector3 tmp2 = tmp1;
        ((Component)this).transform.localEulerAngles = tmp2;
    }
}
