/*
 * Sets the quality settings to 8x multisample anti-aliasing when the object starts.
 */
using UnityEngine;

public class AntiAlias : MonoBehaviour
{


    // Use this for initialization
    public virtual void Start ()
    {
    	QualitySettings.antiAliasing = 8;
    }
    
    
    public virtual void Main()
    {
        
    }
}
