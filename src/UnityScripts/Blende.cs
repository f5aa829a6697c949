using UnityEngine;

public class Blende : MonoBehaviour
{


// The Texture with the Fade-Effect
public Texture2D blende;

// current value for the blending
private float valBlende;

	// Use this for initialization
	public virtual void Start () 
	{
		Globals.optionSelected = string.Empty;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
	// An empty selection means no menu choice yet, so fade in; any set option fades out and then
	// loads a level.
	if( Globals.optionSelected == string.Empty )
	{
		// Fade In
		if( valBlende < 100 )
			valBlende += 400*Time.deltaTime;
		else valBlende = 300;

	}
	else
	{
		// Fade out
		if( valBlende > 0 )
			valBlende -= 400*Time.deltaTime;
		
		// if fade out is over --> LoadLevel
		if( valBlende <= 0)
		{
			// Clamped to 0 so the texture exactly covers the screen when the level loads.
			valBlende = 0;
			jumpTo();
		}
	}

	} // end Update
	
	/// <summary>
	/// A selection matching none of these names loads nothing.
	/// </summary>
	public virtual void jumpTo ()
	{
		if( Globals.optionSelected == "Start" )
			Application.LoadLevel("Gameplay");
		
		if( Globals.optionSelected == "Options" )
			Application.LoadLevel("Options");
			
		if( Globals.optionSelected == "Highscore" )
			Application.LoadLevel("Highscore");	
		
		if( Globals.optionSelected == "Titel" || Globals.optionSelected == "Back" )
			Application.LoadLevel("Titel");
	}

	public virtual void OnGUI () 
	{
		// valBlende 0 covers the screen, 100 shifts the texture one full height up; the jump to
		// 300 puts it 3 heights up, so a fade out spends 0.5 s off screen before 0.25 s of sliding
		// in.
		float top = 0-((Screen.height/100f)*valBlende);
		
		GUI.DrawTexture( new Rect(0, top, Screen.width, Screen.height), blende );
	}
	
	public virtual void Main(){}
}
