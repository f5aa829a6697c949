/*
 * Clears Globals.optionSelected when the scene starts, so MenuClick accepts the next menu click.
 * doExplode spawns ExplosionBottle at this object's own pose, not that of the passed object, and
 * plays crashSound at the default volume. It then pushes rigidbodies within 20 units away from a
 * point shifted 2 back on z and 0.5 up, and finally destroys the passed object.
 */
using System;
using UnityEngine;

[Serializable]
public class TitelButtonBottles : MonoBehaviour
{
    public GameObject wholeButton;

    public GameObject ExplosionBottle;

    public AudioClip crashSound;

    public void Start()
    {
        // Because this runs in Start, each load of the scene begins with no option chosen.
        Globals.optionSelected = string.Empty;
    }

    public void Update()
    {
    }

    public virtual void doExplode(GameObject getObject)
    {
        GameObject newExplosion = (GameObject)Instantiate(ExplosionBottle, gameObject.transform.position, gameObject.transform.rotation);
        newExplosion.transform.localScale = gameObject.transform.localScale;
        newExplosion.transform.position = gameObject.transform.position;
        Vector3 explosionPos = gameObject.transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, 20);
        explosionPos.z = explosionPos.z - 2;
        explosionPos.y = explosionPos.y + 0.5F;
        newExplosion.AddComponent("AudioSource");
        newExplosion.audio.clip = crashSound;
        newExplosion.audio.Play();
        foreach (Collider hit in colliders)
        {
            if (!hit)
            {
                continue;
            }
            // The force is 300 to 499, because the integer Range excludes 500; the radius of 20
            // matches the overlap sphere and there is no upward modifier.
            if (hit.rigidbody) hit.rigidbody.AddExplosionForce(UnityEngine.Random.Range(300, 500), explosionPos, 20, 0);
        }
        Destroy(getObject);
    }
}
