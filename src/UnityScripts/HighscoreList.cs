/*
 * When the script starts, it begins a highscore load through Globals.gs as a coroutine, and
 * loadError logs a line if it is called. Each GUI pass draws the title and six column strings from
 * Gamestats' static fields, column i at x 40 + 150·i.
 */
using UnityEngine;

public class HighscoreList : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start ()
	{
		StartCoroutine( Globals.gs.loadHighscore( 0, 20, loadError ) );
	}

	public virtual void loadError ()
	{
		Debug.Log( "Highscore not loaded" );
	}

	public virtual void OnGUI ()
	{
		GUI.Label( new Rect( 0, 20, Screen.width, 50 ), Gamestats.hs_titel );

		// ranks, nicks and scores, in two halves
		string[] spalten = { Gamestats.hs_spalte1, Gamestats.hs_spalte2, Gamestats.hs_spalte3, Gamestats.hs_spalte4, Gamestats.hs_spalte5, Gamestats.hs_spalte6 };
		for( int i = 0; i < spalten.Length; i++ )
			GUI.Label( new Rect( 40 + i * 150, 100, 150, Screen.height - 100 ), spalten[i] );
	}

	public virtual void Main(){}
}
