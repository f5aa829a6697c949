/*
 * While Globals.started is set, moves this object forward along z at Globals.walkSpeed units per
 * second. The first primary-button press before that plays clickSound through an AudioSource added
 * to the main camera. The same press sets started and a walk speed of 0.55, turns on the manuel
 * Animator's "walking" bool and zeroes this object's rigidbody velocity.
 */
using System;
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
            // Multiplying by frame time keeps the speed independent of frame rate; motion starts
            // on the frame after the click, because this branch runs first.
            float step = Time.deltaTime * Globals.walkSpeed;
            float vorwärtsVal = gameObject.transform.position.z + step;
            Vector3 position = gameObject.transform.position;
            position.z = vorwärtsVal;
            gameObject.transform.position = position;
        }
        if (Input.GetButtonDown("Fire1") && !Globals.started)
        {
            Camera.mainCamera.gameObject.AddComponent("AudioSource");
            Camera.mainCamera.gameObject.audio.clip = clickSound;
            Camera.mainCamera.gameObject.audio.volume = 0.25F;
            Camera.mainCamera.gameObject.audio.Play();
            Globals.started = true;
            Globals.walkSpeed = 0.55F;
            Animator anim = (Animator)manuel.GetComponent(typeof(Animator));
            anim.SetBool("walking", true);
            Vector3 velocity = gameObject.rigidbody.velocity;
            velocity.x = 0;
            velocity.y = 0;
            velocity.z = 0;
            gameObject.rigidbody.velocity = velocity;
        }
    }
}
