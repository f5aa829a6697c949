/*
 * While Globals.sleeping is set, raises this object's height toward 7 units each frame, easing off
 * as it gets closer.
 */
using UnityEngine;

public class CamMove : MonoBehaviour
{
	private float endHeight;
	
	public CamMove()
	{
		endHeight = 7.0f;
	}
	// Use this for initialization
	public virtual void Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if( Globals.sleeping )
		{
			if( gameObject.transform.position.y < endHeight )
			{
				// Moves a fifth of the remaining gap per second, so at height 2 it rises 1 unit
				// per second.
				float deltaY = Time.deltaTime*(endHeight-gameObject.transform.position.y)/5.0f;
				
				float newPosY = gameObject.transform.position.y + deltaY;
				Vector3 pos = gameObject.transform.position;
				pos.y = newPosY;
				gameObject.transform.position = pos;
			}
		}
	}
	
	
	public virtual void Main(){}
}
