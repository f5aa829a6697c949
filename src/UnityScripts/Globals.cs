/*
 * Static values that the scripts share across scenes: the menu choice, the names, the walk state
 * and the input, plus one Gamestats made with 1 when the class is first used. Loading a level
 * clears only the scene's objects, so these values carry over.
 */
using UnityEngine;

public class Globals
{

// the bottle clicked in the menu, or empty
public static string optionSelected = string.Empty;

public static string userName = string.Empty;
public static string personalBestString = string.Empty;
public static string distanceString = string.Empty;

public static bool started;
public static bool sleeping;
public static bool doDisco;
public static bool useFinger;
public static bool useAccelerometer;
public static bool oldStyle;
public static bool mobileVersion;

public static float walkSpeed;
public static float distance;
public static float distanceRounded;
public static float sideVal;
public static float inputVal;
public static float personalBest;

public static Gamestats gs = new Gamestats(1);
}
