/*
 * On a primary-button press, casts a ray from the camera through the mouse position for up to 100
 * units. If the ray hits one of five named menu objects while no option is selected yet, it stores
 * that name in Globals.optionSelected and calls doExplode. doExplode spawns the ExplosionBottle
 * prefab at the hit object's pose and plays crashSound on it at volume 0.2. It then pushes every
 * rigidbody within 20 units and destroys the hit object's parent.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuClick : MonoBehaviour
{
    public GameObject ExplosionBottle;

    public AudioClip crashSound;

    public void Start()
    {    
    }

    public void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100))
            {
                print("Hit: " + hit.collider.name);
                if (hit.collider.name == "Highscore" || hit.collider.name == "Options" || hit.collider.name == "Start" || hit.collider.name == "Titel" || hit.collider.name == "Back")
                    if (Globals.optionSelected == string.Empty)
                    {
                        Globals.optionSelected = hit.collider.name;
                        print("Option selected: " + Globals.optionSelected);
                        // The hit object's transform must have a parent, because doExplode
                        // destroys that parent.
                        doExplode(hit.transform.gameObject, hit.transform.parent.gameObject);
                    }
            }
        }
    }

    public virtual void doExplode(GameObject getBottle, GameObject getParentObject)
    {
        GameObject newExplosion = (GameObject)Instantiate(ExplosionBottle, getBottle.transform.position, getBottle.transform.rotation);
        newExplosion.transform.localScale = getBottle.transform.localScale;
        newExplosion.transform.position = getBottle.transform.position;
        Vector3 explosionPos = getBottle.transform.position;
        // The sphere is centred on the unshifted position; the offsets below move only the force
        // origin, 2 units back on z and 0.5 up.
        Collider[] colliders = Physics.OverlapSphere(explosionPos, 20);
        explosionPos.z = explosionPos.z - 2;
        explosionPos.y = explosionPos.y + 0.5F;
        explosionPos.x = explosionPos.x - 0.5F + UnityEngine.Random.Range(0, 1);
        newExplosion.AddComponent("AudioSource");
        newExplosion.audio.clip = crashSound;
        newExplosion.audio.volume = 0.2F;
        newExplosion.audio.Play();
        foreach (Collider hit in colliders)
        {
            if (!hit)
            {
                continue;
            }
            // The integer Range gives a force from 300 to 499.
            if (hit.rigidbody) hit.rigidbody.AddExplosionForce(UnityEngine.Random.Range(300, 500), explosionPos, 20, 0);
        }
        Destroy(getParentObject);
    }
}
