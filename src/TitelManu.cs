/*
 * Animates a character on the title screen. Start reads the input preference, begins a stats save
 * and a blink loop, then either plays a looping walk with random drinking rounds or, at random, a
 * disco dance with music. Coroutines switch the `drinking` flag and `Globals.doDisco`. LateUpdate,
 * which Unity runs after animation each frame, uses those flags to override bone rotations: it
 * clenches the fingers, eases the left arm toward drinking or resting angles, and adds sine sway
 * from counters that Update advances. A shadow object follows the hips on X and Z.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitelManu : MonoBehaviour {
	
	public GameObject handLfinger1_1 = null;
	public GameObject handLfinger1_2 = null;
	public GameObject handLfinger1_3 = null;
	public GameObject handLfinger2_1 = null;
	public GameObject handLfinger2_2 = null;
	public GameObject handLfinger2_3 = null;
	public GameObject handLfinger3_1 = null;
	public GameObject handLfinger3_2 = null;
	public GameObject handLfinger3_3 = null;
	public GameObject handLfinger4_1 = null;
	public GameObject handLfinger4_2 = null;
	public GameObject handLfinger4_3 = null;
	public GameObject handLfinger5_1 = null;
	public GameObject handLfinger5_2 = null;
	public GameObject handLfinger5_3 = null;
	
	public GameObject shoulderL = null;
	public GameObject upperarmL = null;
	public GameObject lowerarmL = null;
	public GameObject handL = null;
	
	public GameObject armR = null;
	
	public GameObject spine1 = null;
	public GameObject hips = null;
	public GameObject head = null;
	
	public GameObject augenLidR = null;
	public GameObject augenLidL = null;
	
	public GameObject schatten = null;
	public AudioClip discoSound = null;
	/// <summary>
	/// Set by initDrinking and read in LateUpdate to choose which target set the left-arm angles
	/// ease toward.
	/// </summary>
	private bool drinking = false;
	
	/// <summary>
	/// Left-arm Euler angles in degrees. adjustDrinkVars or adjustRegularVars changes them each
	/// frame, and setArmLeft writes them to the bones.
	/// </summary>
	private float upperarmL_x = -30f;
	private float upperarmL_y = 18f;
	private float upperarmL_z = 40f;
	
	private float lowerarmL_x = -30f;
	private float lowerarmL_y = 16f;
	private float lowerarmL_z = 30f;
	
	private float handL_x = 30f;
	private float handL_y = 30f;
	private float handLL_z = 10f;
	
	public AudioClip drinkSound = null;
	
	/// <summary>
	/// Sine phases in radians. Update advances them at 3, 2 and 1 rad/s. The first two are held at
	/// 0 while drinking.
	/// </summary>
	private float sinCounter = 0f;
	private float sinCounter2 = 0f;
	private float sinCounter3 = 0f;
	/// <summary>
	/// Multiplies every easing rate in adjustDrinkVars and adjustRegularVars.
	/// </summary>
	private float animSpeed = 1.5f;
	private float animLength = 0f;
	
	
	public virtual void Start () {
		// Any stored value other than "acc" selects finger input, and so does a missing key.
		Globals.useFinger = PlayerPrefs.GetString("userInput") != "acc";
		Globals.useAccelerometer = !Globals.useFinger;
		StartCoroutine(Globals.gs.saveGamestats());
		checkBlinzeln();
		// Supplies the AudioSource that startDisco and stopDisco reach through gameObject.audio.
		gameObject.AddComponent("AudioSource");
		// The int overload of Random.Range(0, 10) returns 0 to 9, so disco has a 1-in-10 chance.
		// At 5 games or fewer, doDisco keeps whatever value it already had.
		if(PlayerPrefs.HasKey("countGames") && (PlayerPrefs.GetInt("countGames") > 5))
		{
			int ran = UnityEngine.Random.Range(0, 10);
			if(ran == 1)
				Globals.doDisco = true;
			else
				Globals.doDisco = false;
		}
		print("GameCount = " + PlayerPrefs.GetInt("countGames"));
		if(!Globals.doDisco)
		{
			animation["walk"].wrapMode = WrapMode.Loop;
			animation.Play("walk");
			StartCoroutine(startRandomDrinking());
		}
		else
			startDisco();
	}
	
	public virtual IEnumerator startDelayedDisco()
	{
		yield return new WaitForSeconds(5);
		startDisco();
		// Truncated to whole seconds. For a 2 s clip, animLength is 4, which is at least 3, so the
		// interval is 8 s. For a 1 s clip, animLength is 2, and 2 × 4 also gives 8 s.
		int t_intervall_lng = 10;
		if(animLength >= 3)
			t_intervall_lng = (int)(animLength * 2);
		else
			t_intervall_lng = (int)(animLength * 4);
		yield return new WaitForSeconds(t_intervall_lng);
		stopDisco();
	}
	
	public virtual void startDisco()
	{
		Globals.doDisco = true;
		string[] discoList = new string[] {"rumbaLooped", "hiphop", "jazz", "salsa", "swing"};
		// The upper bound is exclusive, so any of the five dances can be picked.
		int t_i = UnityEngine.Random.Range(0, discoList.Length);
		string t_s = discoList[t_i];
		animation[t_s].wrapMode = WrapMode.Loop;
		animation.Play(t_s);
		animLength = animation[t_s].length*2;
		gameObject.audio.clip = discoSound;
		gameObject.audio.loop = true;
		gameObject.audio.Play();
	}
	
	public virtual void stopDisco()
	{
		Globals.doDisco = false;
		animation["walk"].wrapMode = WrapMode.Loop;
		animation.Play("walk");
		StartCoroutine(startRandomDrinking());
		gameObject.audio.Stop();
	}
	
	public virtual void Update () {
		sinCounter += 3 * Time.deltaTime;
		sinCounter2 += 2 * Time.deltaTime;
		sinCounter3 += 1 * Time.deltaTime;
	}
	
	
	/// <summary>
	/// The int overload waits a whole number of seconds from 2 to 14.
	/// </summary>
	public virtual IEnumerator startRandomDrinking()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(2, 15));
		StartCoroutine(initDrinking());
	}
	
	/// <summary>
	/// `drinking` stays true for the 0.45 s lead-in plus the clip length. The head needs an
	/// AudioSource. After a 2 to 6 s pause the chain schedules another round, and it ends once
	/// disco is active.
	/// </summary>
	public virtual IEnumerator initDrinking()
	{
		drinking = true;
		yield return new WaitForSeconds(0.45f);
		head.audio.clip = drinkSound;
		head.audio.Play();
		yield return new WaitForSeconds(head.audio.clip.length);
		drinking = false;
		
		yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 6f));
		if(!Globals.doDisco)
			restartRandomDrinking();
	}
	
	public virtual void restartRandomDrinking()
	{
		StartCoroutine(startRandomDrinking());
	}
	
	public virtual void checkBlinzeln()
	{
		StartCoroutine(doBlinzeln());
	}
	
	/// <summary>
	/// Closes the lids for 0.1 s by tilting them to 30° and shifting them. It then reopens them and
	/// reschedules itself after 2.5 to 4.5 s. If disco is active after the 0.1 s, the lids stay
	/// closed and the loop ends.
	/// </summary>
	public virtual IEnumerator doBlinzeln()
	{	
		setLocalEulerX(augenLidL, 30);
		setLocalEulerX(augenLidR, 30);
		setLocalPositionZ(augenLidL, 0.09f);
		setLocalPositionZ(augenLidR, 0.09f);
		setLocalPositionY(augenLidL, 0.1f);
		setLocalPositionY(augenLidR, 0.1f);
		yield return new WaitForSeconds(0.1f);
		if(!Globals.doDisco)
		{
			setLocalEulerX(augenLidL, 5);
			setLocalEulerX(augenLidR, 5);
			setLocalPositionZ(augenLidL, 0.1220802f);
			setLocalPositionZ(augenLidR, 0.1220802f);
			setLocalPositionY(augenLidL, 0.07657135f);
			setLocalPositionY(augenLidR, 0.07657135f);
			yield return new WaitForSeconds(UnityEngine.Random.Range(2.5f, 4.5f));
			checkBlinzeln();
		}
	}
	
	public virtual void LateUpdate()
	{
		holdBottle();
		if(drinking)
		{
			adjustDrinkVars();
			// Holding the phases at 0 removes the arm sway during a drink, and the sway restarts
			// from zero afterwards.
			sinCounter = 0;
			sinCounter2 = 0;
		}
		else
		{
			adjustRegularVars();
		}
		if(!Globals.doDisco) 
		{
			// sinCounter3 advances 1 rad/s, so this sway of ±20° on Y and ±30° on Z repeats every
			// 2π s, about 6.3 s.
			setLocalEulerY(spine1, spine1.transform.localEulerAngles.y + Mathf.Sin(sinCounter3) * 20);
			setLocalEulerZ(spine1, spine1.transform.localEulerAngles.z + Mathf.Sin(sinCounter3) * 30);
		
			setLocalEulerZ(armR, armR.transform.localEulerAngles.z + 35 - Mathf.Sin(sinCounter3) * 10);
			setArmLeft();
		}
		if(!Globals.doDisco)
		{
			// Pins the hips to world X = 0 and Z = 0, which keeps the walking character in one
			// spot.
			setPositionX(hips, 0);
			setPositionZ(hips, 0);
			
			setLocalEulerX(head, head.transform.localEulerAngles.x + 20);
			setLocalEulerX(head, 20);
			setLocalEulerY(head, -10);
			setLocalEulerZ(head, 0);
		
			setLocalEulerX(shoulderL, 10);
			setLocalEulerY(shoulderL, 0);
			setLocalEulerZ(shoulderL, 0);
		}
		
		// The shadow follows the hips in every mode, including disco.
		setPositionX(schatten, hips.transform.position.x);
		setPositionZ(schatten, hips.transform.position.z);
	}
	
	/// <summary>
	/// Each angle moves toward its drinking target at a fixed rate in degrees per second, scaled by
	/// animSpeed. With two-sided checks, a value can overshoot and flip by up to one step around
	/// its target. Example: upperarmL_x goes from -30 to -87 at 90 × 1.5 = 135°/s, which takes
	/// about 0.42 s, inside the 0.45 s lead-in before the sound.
	/// </summary>
	public virtual void adjustDrinkVars()
	{
		if(upperarmL_x > -87) 
			upperarmL_x -= 90 * Time.deltaTime * animSpeed;
		if(upperarmL_y < 30)
			upperarmL_y += 50 * Time.deltaTime * animSpeed;
		if(upperarmL_z < 20) 
			upperarmL_z += 50 * Time.deltaTime * animSpeed;	
		if(upperarmL_z > 20)
			upperarmL_z -= 50 * Time.deltaTime * animSpeed;
			
			
		if(lowerarmL_x < -10) 
			lowerarmL_x += 90 * Time.deltaTime * animSpeed;
		if(lowerarmL_y < 108) 
			lowerarmL_y += 120 * Time.deltaTime * animSpeed;	
		if(lowerarmL_z < 35)
			lowerarmL_z += 50 * Time.deltaTime * animSpeed;
		if(lowerarmL_z > 35)
			lowerarmL_z -= 50 * Time.deltaTime * animSpeed;
			
			
		if(handL_x > 20)
			handL_x -= 90 * Time.deltaTime * animSpeed;
		if(handL_x < 20)
			handL_x += 90 * Time.deltaTime * animSpeed;
		if(handL_y < 30)
			handL_y += 50 * Time.deltaTime * animSpeed;
		if(handL_y > 30)
			handL_y -= 50 * Time.deltaTime * animSpeed;
		if(handLL_z > 10)
			handLL_z -= 50 * Time.deltaTime * animSpeed;
		if(handLL_z < 10)
			handLL_z += 50 * Time.deltaTime * animSpeed;
	}
	
	/// <summary>
	/// Eases back toward the resting angles. lowerarmL_z heads to 0, not its starting 30. handL_x
	/// is only lowered when above 30, and handLL_z is only raised when below 10.
	/// </summary>
	public virtual void adjustRegularVars()
	{
		if(upperarmL_x < -30) 
			upperarmL_x += 90 * Time.deltaTime * animSpeed;
		if(upperarmL_y > 18)
			upperarmL_y -= 50 * Time.deltaTime * animSpeed;
		if(upperarmL_z > 30) 
			upperarmL_z -= 50 * Time.deltaTime * animSpeed;	
		if(upperarmL_z < 30)
			upperarmL_z += 50 * Time.deltaTime * animSpeed;
			
			
		if(lowerarmL_x > -30) 
			lowerarmL_x -= 90 * Time.deltaTime * animSpeed;
		if(lowerarmL_y > 16) 
			lowerarmL_y -= 90 * Time.deltaTime * animSpeed;	
		if(lowerarmL_z > 0)
			lowerarmL_z -= 90 * Time.deltaTime * animSpeed;
		if(lowerarmL_z < 0)
			lowerarmL_z += 90 * Time.deltaTime * animSpeed;
			
			
		if(handL_x > 30)
			handL_x -= 90 * Time.deltaTime * animSpeed;
		if(handL_y > 30)
			handL_y -= 50 * Time.deltaTime * animSpeed;
		if(handLL_z < 10)
			handLL_z += 50 * Time.deltaTime * animSpeed;
	}
	
	public virtual void setArmLeft()
	{
		setLocalEulerX(upperarmL, upperarmL_x);
		setLocalEulerY(upperarmL, upperarmL_y + Mathf.Sin(sinCounter) * 10);
		setLocalEulerZ(upperarmL, upperarmL_z);
		
				
		setLocalEulerX(lowerarmL, lowerarmL_x);
		setLocalEulerY(lowerarmL, lowerarmL_y + Mathf.Sin(sinCounter2) * 10);
		setLocalEulerZ(lowerarmL, lowerarmL_z + Mathf.Sin(sinCounter) * 10);
		
		
		// handL_x is written to the hand's Z axis and handLL_z to its X axis.
		setLocalEulerZ(handL, handL_x);
		setLocalEulerY(handL, handL_y);
		setLocalEulerX(handL, handLL_z);
	}
	
	/// <summary>
	/// Sets the same finger angles every frame, since LateUpdate calls this first.
	/// </summary>
	public virtual void holdBottle()
	{
		setLocalEulerZ(handLfinger1_1, 60);
		setLocalEulerZ(handLfinger1_2, 90);
		setLocalEulerZ(handLfinger1_3, 90);
		
		setLocalEulerZ(handLfinger2_1, 60);
		setLocalEulerZ(handLfinger2_2, 80);
		setLocalEulerZ(handLfinger2_3, 90);
		
		setLocalEulerZ(handLfinger3_1, 50);
		setLocalEulerZ(handLfinger3_2, 60);
		setLocalEulerZ(handLfinger3_3, 70);
		
				
		setLocalEulerZ(handLfinger4_1, 30);
		setLocalEulerZ(handLfinger4_2, 30);
		setLocalEulerZ(handLfinger4_3, 40);
		
		setLocalEulerY(handLfinger5_1, -20);
		setLocalEulerZ(handLfinger5_1, 70);
		setLocalEulerZ(handLfinger5_2, -90);
		setLocalEulerZ(handLfinger5_3, -20);
		
		// Adds 10° to the lower arm's current Y. When disco is off, setArmLeft later overwrites
		// this Y in the same LateUpdate.
		setLocalEulerY(lowerarmL, lowerarmL.transform.localEulerAngles.y + 10);
		setLocalEulerY(handL, 0);
	}
	
	/// <summary>
	/// transform.localEulerAngles returns a Vector3 struct copy, so each helper changes one
	/// component and assigns the whole vector back.
	/// </summary>
	private static void setLocalEulerX(GameObject obj, float value)
	{
		Vector3 angles = obj.transform.localEulerAngles;
		angles.x = value;
		obj.transform.localEulerAngles = angles;
	}
	
	private static void setLocalEulerY(GameObject obj, float value)
	{
		Vector3 angles = obj.transform.localEulerAngles;
		angles.y = value;
		obj.transform.localEulerAngles = angles;
	}
	
	private static void setLocalEulerZ(GameObject obj, float value)
	{
		Vector3 angles = obj.transform.localEulerAngles;
		angles.z = value;
		obj.transform.localEulerAngles = angles;
	}
	
	private static void setLocalPositionY(GameObject obj, float value)
	{
		Vector3 position = obj.transform.localPosition;
		position.y = value;
		obj.transform.localPosition = position;
	}
	
	private static void setLocalPositionZ(GameObject obj, float value)
	{
		Vector3 position = obj.transform.localPosition;
		position.z = value;
		obj.transform.localPosition = position;
	}
	
	private static void setPositionX(GameObject obj, float value)
	{
		Vector3 position = obj.transform.position;
		position.x = value;
		obj.transform.position = position;
	}
	
	private static void setPositionZ(GameObject obj, float value)
	{
		Vector3 position = obj.transform.position;
		position.z = value;
		obj.transform.position = position;
	}
}
