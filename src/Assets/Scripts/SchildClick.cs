using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SchildClick : MonoBehaviour
{
    public GameObject manuel;

    public AudioClip clickSound;

    public void Update()
    {
        if (Globals.started)
        {
            float step = Time.deltaTime * Globals.walkSpeed;
            float vorwärtsVal = ((Component)this).gameObject.transform.position.z + step;
            Vector3 tmp = ((Component)this).gameObject.transform.position;
            Vector3 tmp1 = tmp;
            tmp1.z = vorwärtsVal;
            Vector3 tmp2 = tmp1;
            ((Component)this).gameObject.transform.position = tmp2;
        }
        if (Input.GetButtonDown("Fire1") && !Globals.started)
        {
            ((Component)Camera.mainCamera).gameObject.AddComponent("AudioSource");
            ((Component)Camera.mainCamera).gameObject.audio.clip = clickSound;
            ((Component)Camera.mainCamera).gameObject.audio.volume = 0.25F;
            ((Component)Camera.mainCamera).gameObject.audio.Play();
            Globals.started = true;
            Globals.walkSpeed = 0.55F;
            Animator anim;
            anim = (Animator)manuel.GetComponent(typeof(Animator));
            anim.SetBool("walking", true);
            int tmp3 = 0;
            Vector3 tmp = ((Component)this).gameObject.rigidbody.velocity;
            Vector3 tmp4 = tmp;
            tmp4.x = tmp3;
            Vector3 tmp5 = tmp4;
            ((Component)this).gameObject.rigidbody.velocity = tmp5;
            int tmp6 = 0;
            Vector3 tmp7 = ((Component)this).gameObject.rigidbody.velocity;
            Vector3 tmp8 = tmp7;
            tmp8.y = tmp6;
            Vector3 tmp9 = tmp8;
            ((Component)this).gameObject.rigidbody.velocity = tmp9;
            int tmp10 = 0;
            Vector3 tmp11 = ((Component)this).gameObject.rigidbody.velocity;
            Vector3 tmp12 = tmp11;
            tmp12.z = tmp10;
            Vector3 tmp13 = tmp12;
            ((Component)this).gameObject.rigidbody.velocity = tmp13;
        }
    }
}
