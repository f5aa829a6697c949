using UnityEngine;
using System.Collections;

public class Background : MonoBehaviour
{
	public GameObject HTGSegment;
	public GameObject HTGSegmentOldStyle;
	private ArrayList htgElements;



	public Background()
	{
		htgElements = new ArrayList();
	}
	// Use this for initialization
	public virtual void Start ()
	{
		// Statics keep their values across scene loads, so each new game resets them here.
		Globals.walkSpeed = 0; 
		Globals.distance = 0;
		Globals.distanceRounded = 0;
		Globals.sideVal = 0;
		
		Globals.sleeping = false;
		
		Globals.started = false;
		
		// A missing key means this is the first game, so the persisted counter starts at 1.
		if(PlayerPrefs.HasKey("countGames"))
			PlayerPrefs.SetInt("countGames", PlayerPrefs.GetInt("countGames")+1);
		else
			PlayerPrefs.SetInt("countGames", 1);
			
		print("GameCount = " + PlayerPrefs.GetInt("countGames") );
		
		// instantiate first items
		for( int i=0; i<5; i++)
		{
				GameObject htgObj = null;
				
				// Style is chosen per instance, so changing oldStyle only affects segments spawned
				// afterwards.
				if( Globals.oldStyle )
					htgObj = (GameObject) Instantiate(HTGSegmentOldStyle);
                    else htgObj = (GameObject) Instantiate(HTGSegment);
				
				// change z axis
				int newZ = -11 + i*10;
				// Segments sit 10 units apart: i = 0..4 gives z = -11, -1, 9, 19, 29.
				Vector3 pos = htgObj.transform.position;
				pos.z = newZ;
                htgObj.transform.position = pos;
                
				// Add instance to Array!
				htgElements.Add(htgObj); 
		}
	}

	
	
	// Update is called once per frame
	public virtual void Update ()
	{
		float addZ;
		
		// Nothing moves or counts while walkSpeed is zero or negative.
		if( Globals.walkSpeed > 0 )
		{
			// when the player doesnt sleep, increase the traveled distance
			if( ! Globals.sleeping )
			{
				// Distance grows 50 units per second whatever the walk speed, and stops while
				// sleeping.
				Globals.distance += Time.deltaTime*50;
				Globals.distanceRounded = Mathf.Round ( Globals.distance );
			}
			
		
			// change the translation of the elements
			float translateZ = Time.deltaTime * Globals.walkSpeed;
		
		

		// Walking backwards keeps the indexes still to be visited valid after RemoveAt(i), and the
		// segment appended by Add is not moved this frame.
		for( int i=(htgElements.Count-1); i >= 0; i--)
		{
			// get GameObject instance
			GameObject sce = htgElements[i] as GameObject;
			
			// change the translation
			addZ = sce.transform.position.z + translateZ;
			Vector3 pos = sce.transform.position;
			pos.z = addZ;
            sce.transform.position = pos;
            
			
			
			
			// if scenery object runs away from then...
			if( sce.transform.position.z > ( (htgElements.Count - 2)*10 ) )
			{
				// Add new Scenery Object
				GameObject newHtgObj = (GameObject) Instantiate(Globals.oldStyle ? HTGSegmentOldStyle : HTGSegment);
				
				// change z axis
				float newPos = ( sce.transform.position.z - htgElements.Count*10);
				// New z is the old z minus Count*10, computed before Add, so with 5 segments one
				// passing 30.4 reappears at -19.6, 10 behind the rearmost.
				Vector3 pos2 = newHtgObj.transform.position;
				pos2.z = newPos;
                newHtgObj.transform.position = pos2;
                

				// Add instance to Array!
				htgElements.Add(newHtgObj);
				
				// Remove old instance out of the array
				htgElements.RemoveAt(i);
				
				// destroy Old Instance!
				Destroy(sce);
		
			} //end if position.z
		
				
			
		} // end For
		
		} // end if speed > 0
		
	} // end Function
	
	
	public virtual void Main(){}
}
