/*
 * Reports visits and high scores to an online stats service and loads a ranked high-score list
 * into static text columns. The first Gamestats constructed in a process stores the shared game id
 * and visit status and adds one pending visit report to a count kept in PlayerPrefs. Later
 * constructions change nothing. saveGamestats, loadHighscore and saveHighscore are coroutines that
 * post WWW forms, and they do nothing until that first construction has run. The pending count
 * persists across runs, so reports that failed earlier are resent later.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Parameterless callback that saveHighscore and loadHighscore call to report success or a network
/// error.
/// </summary>
public delegate void callbackFunction();

[Serializable]public class Gamestats
{

/// <summary>
/// Set when saveGamestats starts posting, so a second call in the same session does nothing; a
/// network error clears it so the post can be retried.
/// </summary>
[NonSerialized]
private static bool gamestatsVisitSaved;



/// <summary>
/// True after the first constructor call; each request method checks it and does nothing while it
/// is false.
/// </summary>
[NonSerialized]
private static bool gamestatsSessionInited;


[NonSerialized]
private static int gamestatsNumb;

/// <summary>
/// 1 when this device had never run the stats code before this session, 2 otherwise; it is sent as
/// visit_type.
/// </summary>
[NonSerialized]
private static int gamestatsVisitStatus;

public int gamestatsVisits;

		
/// <summary>
/// Title for the list; loadHighscore appends the period of the loaded board.
/// </summary>
[NonSerialized] 
public static string hs_titel = "Highscore"; 

/// <summary>
/// Columns 1 and 4 hold rank numbers, 2 and 5 nicknames, and 3 and 6 each entry's custom_1 value,
/// one line per entry.
/// </summary>
[NonSerialized] 
public static string hs_spalte1 = string.Empty; 
[NonSerialized] 
public static string hs_spalte2 = string.Empty; 
[NonSerialized] 
public static string hs_spalte3 = string.Empty; 
[NonSerialized] 
public static string hs_spalte4 = string.Empty; 
[NonSerialized] 
public static string hs_spalte5 = string.Empty; 
[NonSerialized] 
public static string hs_spalte6 = string.Empty; 

/// <summary>
/// Only the first construction per process sets up the static state, so every instance shares the
/// first id; a later getNum is only logged.
/// </summary>
public Gamestats( int getNum )
{ 
	if( !gamestatsSessionInited ) 
	{ 
	Debug.Log( "Init Gamestats with ID " + getNum ); 
	gamestatsNumb = getNum; 
	gamestatsVisitStatus = checkGameStatsFirstVisitStatus();
	gamestatsSessionInited = true; 
	// Each session adds one pending visit report to the persisted count that saveGamestats works
	// off.
	AddGameStatsSaveTask();
	} 
	else
	{
	Debug.Log( "Gamestats already inited and ready with ID " + gamestatsNumb ); 
	} 
}





		/// <summary>
		/// Posts the session's visit, then reposts the same form while the pending count is still
		/// above zero after each success. For example, if two earlier sessions failed and this one
		/// added a task, the count is 3, and three successful posts take it to 2, 1 and then 0.
		/// </summary>
		public virtual IEnumerator saveGamestats()
		{
				   if ( gamestatsSessionInited && !gamestatsVisitSaved ) 
				   {
				   	gamestatsVisitSaved = true;
				   	
				   	Debug.Log( "Try to save GameStats! Status " + gamestatsVisitStatus);
				   	
				   	var url = "http://www.gamestats.ch/stats.php";
				    var form = new WWWForm();
				    form.AddField( "game_id", gamestatsNumb ); 
				    form.AddField( "visit_type", gamestatsVisitStatus ); 
				   	form.AddField( "url", string.Empty ); 
				    form.AddField( "flash_version", "Unity 3D" ); 
				    form.AddField( "systemcapabilities", SystemInfo.deviceModel + " / " + SystemInfo.operatingSystem ); 
				 
				   	// Starts at 1 so the first post always happens; after that it mirrors the
				   	// persisted count.
				   	int t_openTasks = 1;
				   	while( t_openTasks > 0)
				  	{
				   	WWW urlCall = new WWW( url, form ); 
				   	
				   	yield return urlCall;
				   
				   		if ( urlCall.error == null ) 
				   		{ 
				   		Debug.Log( "Stats saved successfuly!"); 
				   		t_openTasks = RemoveAndGetGameStatsSaveTask();
				   		if( t_openTasks > 0 )
				   			Debug.Log( "Still " + t_openTasks + " open save tasks!" );
				   		} 
				   		else
				   		{ 
				   		// A failure leaves the persisted count unchanged, so the unsent reports
				   		// are retried by a later call or session.
				   		gamestatsVisitSaved = false;
				   		t_openTasks = 0;
				   		Debug.Log( "WWW Error: " + urlCall.error );
				   		}
				   	} // end while (openTasks)
				   }
			
			
		}

		/// <summary>
		/// Fetches getNum scores ranked after getLimit and splits them into a left half (columns 1
		/// to 3) and a right half (columns 4 to 6).
		/// </summary>
		public virtual IEnumerator loadHighscore( int getLimit, int getNum, callbackFunction callbackError )
		{
		if( gamestatsSessionInited == true )
			{	
					int hsLimit = getLimit;
					int hsNum = getNum;
					
					// Integer halving: with getNum 10, each side gets 5 rows.
					int hsHalf = ( hsNum / 2);		
						
					hs_spalte1 = string.Empty;
					// Placeholder in the nickname column while the request is pending; the leading
					// line breaks push it down the column.
					hs_spalte2 = "\n\n\n\nloading...";
					hs_spalte3 = string.Empty;
					hs_spalte4 = string.Empty;
					hs_spalte5 = string.Empty;
					hs_spalte6 = string.Empty;
						
										
					
					var url = "http://www.gamestats.ch/load.php?game_id=" + gamestatsNumb + "&limit=" + hsLimit + "&num=" + hsNum;
				    Debug.Log( "Try to load Highscore! URL: "  + url); 
				   	
				    var form = new WWWForm();
				    form.AddField( "game_id", gamestatsNumb ); 
				    form.AddField( "limit", hsLimit ); 
				    form.AddField( "num", hsNum ); 
				   
				   	WWW urlCall = new WWW( url, form );
				   	yield return urlCall;
				   
				   		if (urlCall.error == null) 
				   		{ 
				   		Debug.Log("Highscore loaded!");

						var parser = new XMLParser();
						// Items 0 to 3 of the parsed array are read as status, intervall, date and
						// number; score entries begin at item 4.
						var arr = parser.ParseString(urlCall.text);
						
						
						Debug.Log( "Array Length: " + arr.Length );
						
						Debug.Log( "Status from GS data: " + arr[0]["status"] );
						Debug.Log( "Intervall from GS data: " + arr[1]["intervall"] );
						Debug.Log( "Date from GS data: " + arr[2]["date"] );
						Debug.Log( "Number from GS data: " + arr[3]["number"] );
						
							//define highscoretitle
							
							string hs_plustext = string.Empty;

							// The date is read by position: year in characters 0 to 3, month in 5
							// and 6, day in 8 and 9.
							string aktdate = "" + arr[2]["date"];
							
							string aktdateMonth = getMonthName(aktdate.Substring(5,2));
							string aktdateDay = aktdate.Substring(8,2);
							
							// Only these four interval values add a suffix; any other value leaves
							// the title as Highscore with nothing after it.
							if( object.Equals( arr[1]["intervall"], "daily" ) )
								hs_plustext = aktdateMonth + " " + aktdateDay + ", " + aktdate.Substring(0,4);
							
							if( object.Equals( arr[1]["intervall"], "monthly" ) )
								hs_plustext = aktdateMonth + " " + aktdate.Substring(0,4);
								
							if( object.Equals( arr[1]["intervall"], "yearly" ) )
								hs_plustext = aktdate.Substring(0,4);
								
							if( object.Equals( arr[1]["intervall"], "weekly" ) )
								hs_plustext = "of current week";
							
							hs_titel = "Highscore " + hs_plustext;
									
							hs_spalte1 = string.Empty;
							hs_spalte4 = string.Empty;
							
							
												
							// Ranks continue from getLimit: with getLimit 20 and hsHalf 5, column
							// 1 gets 21 to 25 and column 4 gets 26 to 30.
							for(int i=1;i<=hsHalf;i++)
							{
								int tempZahl1 = hsLimit+i;
								
								int tempZahl2 = hsLimit+hsHalf+i;
								
								
								hs_spalte1 = hs_spalte1 + tempZahl1 + ".\n";
								hs_spalte4 = hs_spalte4 + tempZahl2 + ".\n";
							} // ende for loop: Gamestats
							
							hs_spalte2 = string.Empty;
							hs_spalte3 = string.Empty;
							
							hs_spalte5 = string.Empty;
							hs_spalte6 = string.Empty;
							
							
							// Each entry spans two items, nick at i and custom_1 at i+1. The bound
							// i <= 2+hsHalf*2 sends the first hsHalf entries left: with hsHalf 5,
							// i = 4, 6, 8, 10 and 12 fill columns 2 and 3, and i from 14 on fills
							// columns 5 and 6.
							for(int i=4;i<arr.Length;i+=2)
							{
								
								if( i <= (2+(hsHalf*2)) ) 
								{
									hs_spalte2 = hs_spalte2 + arr[i]["nick"] + "\n";
									hs_spalte3 = hs_spalte3 + arr[i+1]["custom_1"] + "\n";
								}
								else
								{
									hs_spalte5 = hs_spalte5 + arr[i]["nick"] + "\n";
									hs_spalte6 = hs_spalte6 + arr[i+1]["custom_1"] + "\n";
								}
								
							}
								
							
				   		}
						else
						{ 
				   		Debug.Log( "WWW Error: " + urlCall.error );
				   		// Replaces the loading placeholder, so the message appears where the
				   		// nicknames would be.
				   		hs_spalte2 = "\n\n\n\nNo connection \nto the internet...";
				   		callbackError.Invoke();
				   		}
				   	
			}
			

		}
		
		/// <summary>
		/// Maps a two-digit month string to its English name; any other value, such as 13 or a
		/// month without a leading zero, comes back as its own string form.
		/// </summary>
		public virtual string getMonthName( object getNum )
		{
			string val =  ( string.Empty + getNum );
			
			// When getNum is a string, object.Equals compares it with the literal by value.
			if ( object.Equals( getNum, "01" ) ){ 
				val =( "January" );
			}; 
			
			if ( object.Equals( getNum, "02" ) ){ 
				val =( "February" );
			}; 
			
			if ( object.Equals( getNum, "03" ) ){ 
				val =( "March" );
			}; 
			
			if ( object.Equals( getNum, "04" ) ){ 
				val =( "April" );
			}; 
			
			if ( object.Equals( getNum, "05" ) ){ 
				val =( "May" );
			}; 
			
			if ( object.Equals( getNum, "06" ) ){ 
				val =( "June" );
			}; 
			
			if ( object.Equals( getNum, "07" ) ){ 
				val =( "July" );
			}; 
			
			if ( object.Equals( getNum, "08" ) ){ 
				val =( "August" );
			}; 
			
			if ( object.Equals( getNum, "09" ) ){ 
				val =( "September" );
			}; 
			
			if ( object.Equals( getNum, "10" ) ){ 
				val =( "October" );
			}; 
			
			if ( object.Equals( getNum, "11" ) ){ 
				val =( "November" );
			}; 
			
			if ( object.Equals( getNum, "12" ) ){ 
				val =( "December" );
			}; 
			return val;
		}
		
		/// <summary>
		/// Posts one score, then calls callback if the request succeeds or callbackError if it
		/// fails; if the constructor has not run, neither is called.
		/// </summary>
		public virtual IEnumerator saveHighscore( string getNick, string getCustom1, int getScore, callbackFunction callback, callbackFunction callbackError )
		{
				   Debug.Log ( "Save function called" );
				   if ( gamestatsSessionInited ) 
				   {
				   	
				   	var url = "http://www.gamestats.ch/save.php";
				   	Debug.Log( "Try to save Highscore! URL: " + url );
				    
				    var form = new WWWForm();
				    form.AddField( "game_id", gamestatsNumb );
				    form.AddField( "nick", getNick ); 
				    form.AddField( "score", getScore ); 
				    form.AddField( "custom_1", getCustom1 ); 
				   	
				   	// Check value sent with the score: the first 30 characters of the Md5Sum of
				   	// the score placed between fixed prefix and suffix strings.
				   	string hash = md5functions.Md5Sum( "<HASH_SALT_PREFIX>" + getScore + "<HASH_SALT_SUFFIX>" ).Substring( 0, 30);
				   	form.AddField( "cnnc", hash );
				   	Debug.Log ( "CNNC: " + hash);
				   	WWW urlCall = new WWW( url, form );
				   	
				   	yield return urlCall;
				   
				   		if( urlCall.error == null ) 
				   		{ 
				   		Debug.Log( "Highscore saved!");
				   		Debug.Log( urlCall.text);
				   		callback();
				   		 } 
				   		else
				   		{
				   		Debug.Log( "WWW Error: " + urlCall.error );
				   		callbackError();
				   		}
				   }
			
		}
		
			/// <summary>
			/// PlayerPrefs.GetInt returns 0 for a missing key, so only the first run on a device
			/// stores the flag and reports status 1; every later session reports 2.
			/// </summary>
			private int checkGameStatsFirstVisitStatus()
		{
			int val = 0;
			
				if( PlayerPrefs.GetInt("GamestatsFirstVisit") == 0 )
				{
				PlayerPrefs.SetInt("GamestatsFirstVisit", 1);
				val = 1;
				} else {
				val = 2;
				}
					
			
			return val;
		}
		
		private void AddGameStatsSaveTask()
		{
			// Kept in PlayerPrefs, so reports that never succeeded carry over to the next run.
			int openTasks = PlayerPrefs.GetInt("GamestatsSaveTasks");
			
			Debug.Log( "Add a stats save task to existing ones (" + openTasks + "->" + ( openTasks+1 ) + ")" );
			PlayerPrefs.SetInt("GamestatsSaveTasks", (openTasks+1));
			
		}
		
		/// <summary>
		/// Decrements the persisted pending count and returns the new value, which saveGamestats
		/// uses as its loop condition.
		/// </summary>
		private int RemoveAndGetGameStatsSaveTask()
		{
			int openTasks = PlayerPrefs.GetInt("GamestatsSaveTasks");
				
			Debug.Log( "Remove a stats save task from existing ones (" + openTasks + "->" + ( openTasks-1 ) + ")" );
			PlayerPrefs.SetInt("GamestatsSaveTasks", (openTasks-1));
			
			return (openTasks-1);
		}
		
		public virtual void Main 
		() { 
		} 
} 
