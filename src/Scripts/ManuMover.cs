/*
 * Poses a character rig by hand every frame and runs its idle behaviour. Before Globals.started,
 * it sways the spine, clenches the right fingers, and keeps schild at handR's position. After
 * start, initActions runs once and begins three things: a loop that either drinks or plays one of
 * three spruch clips, a blink loop on the augenLid objects, and repeating step sounds. Update only
 * advances counters and checks Globals.sideVal, while LateUpdate writes the bone angles, so those
 * writes come after the Animator's pose for the frame. A sideVal past ±40 calls doSleep, which
 * stops all posing, pushes pushGO and starts a looping snore, and the behaviour chains then stop
 * rescheduling themselves.
 */
using UnityEngine;
using System.Collections;

public class ManuMover : MonoBehaviour
{
	
	public GameObject hips;
	public GameObject upperlegL;
	public GameObject lowerlegL;
	public GameObject FootL;
	public GameObject upperlegR;
	public GameObject lowerlegR;
	public GameObject FootR;
	public GameObject ShoulderR;
	public GameObject ShoulderL;
	public GameObject upperarmL;
	public GameObject lowerarmL;
	public GameObject handL;
	public GameObject upperarmR;
	public GameObject lowerarmR;
	public GameObject handR;
	public GameObject head;
	public GameObject spine;
	public GameObject spine2;
	
	public GameObject handLfinger1_1;
	public GameObject handLfinger1_2;
	public GameObject handLfinger1_3;
	
	public GameObject handLfinger2_1;
	public GameObject handLfinger2_2;
	public GameObject handLfinger2_3;
	
	public GameObject handLfinger3_1;
	public GameObject handLfinger3_2;
	public GameObject handLfinger3_3;
	
	public GameObject handLfinger4_1;
	public GameObject handLfinger4_2;
	public GameObject handLfinger4_3;
	
	public GameObject handLfinger5_1;
	public GameObject handLfinger5_2;
	public GameObject handLfinger5_3;
	
	public GameObject handRfinger1_1;
	public GameObject handRfinger1_2;
	public GameObject handRfinger1_3;
	
	public GameObject handRfinger2_1;
	public GameObject handRfinger2_2;
	public GameObject handRfinger2_3;
	
	public GameObject handRfinger3_1;
	public GameObject handRfinger3_2;
	public GameObject handRfinger3_3;
	
	public GameObject handRfinger4_1;
	public GameObject handRfinger4_2;
	public GameObject handRfinger4_3;
	
	public GameObject handRfinger5_1;
	public GameObject handRfinger5_2;
	public GameObject handRfinger5_3;
	
	public GameObject upperLipR;
	public GameObject upperLipL;
	public GameObject lowerLipR;
	public GameObject lowerLipL;
	public GameObject jaw;
	
	public GameObject augenLidR;
	public GameObject augenLidL;
	
	public GameObject pushGO;
	
	public GameObject shadow;
	
	public GameObject schild;
	
	public AudioClip stepSound;
	public AudioClip drinkSound;
	
	public AudioClip spruch1Sound;
	public AudioClip spruch2Sound;
	public AudioClip spruch3Sound;
	
	public AudioClip snoreSound;
	
	
	/// <summary>
	/// Phases fed into Mathf.Sin for ±10 degree sway. They advance at 3 and 2 radians per second
	/// after start and at 0.4 and 0.5 before it, and drinking resets them to 0 each frame.
	/// </summary>
	float sinCounter;
	float sinCounter2;
	
	/// <summary>
	/// Mouth phase that grows at a random 15 to 24 radians per second, so lip motion jitters; it is
	/// reset to 0 when a spruch starts.
	/// </summary>
	float sinCounterSpeak;
	
	bool drinking;
	bool speaking;
	
	/// <summary>
	/// Set on the first line of initActions, before its first yield; StartCoroutine runs that far
	/// at once, so only the first started frame launches it.
	/// </summary>
	bool actionsInited;
	
	/// <summary>
	/// Target Euler angles for the left arm that setArmLeft applies. Their initial values are the
	/// rest pose that adjustRegularVars eases back to; handLL_z ends up on handL's X axis.
	/// </summary>
	float upperarmL_x=-30;
	float upperarmL_y=18;
	float upperarmL_z=40;
	
	float lowerarmL_x=-30;
	float lowerarmL_y=16;
	float lowerarmL_z=30;
	
	float handL_x=30;
	float handL_y=30;
	float handLL_z=10;


	/// <summary>
	/// Scales every easing rate. At 1.5, upperarmL_x moves 135 degrees per second, so going from
	/// -30 to past -87 takes about 0.42 s.
	/// </summary>
	float animSpeed=1.5f;
	
	void Start ()
	{
		
		
	}
	
	/// <summary>
	/// Waits one second, then starts the action chain and the blink chain and repeats the step
	/// sound every ~0.606 s, beginning after 0.05 s.
	/// </summary>
	IEnumerator initActions(){
		actionsInited=true;
		yield return new WaitForSeconds(1);
		
		doSomething();
		checkBlinzeln();
		InvokeRepeating("playStepSound",0.05f,0.60555565f);
		
	}
	
	/// <summary>
	/// Uses the character's own AudioSource, which is separate from head.audio (voice, drink and
	/// snore), so steps never cut off speech; the repeat keeps firing after sleep but plays nothing
	/// then.
	/// </summary>
	void playStepSound(){
			if(!Globals.sleeping) {
			    gameObject.audio.clip = stepSound;
			    gameObject.audio.Play();
			
			}
	}
	
	void Update ()
	{
		
		if(Globals.started){
			
			if(actionsInited==false)StartCoroutine(initActions());
			sinCounterSpeak+=Random.Range(15,25)*Time.deltaTime;
			
			sinCounter+=3*Time.deltaTime;
			sinCounter2+=2*(Time.deltaTime);
			
			// Later calls do nothing once Globals.sleeping is set, so this may fire every frame;
			// the sign of sideVal becomes the push direction.
			if(Globals.sideVal>40)doSleep(1);
			if(Globals.sideVal<-40)doSleep(-1);
		
		}else{
		
			sinCounter+=0.4f*Time.deltaTime;
			sinCounter2+=0.5f*(Time.deltaTime);
			
		}
		
	}
	
	/// <summary>
	/// Stops the voice, freezes walking and disables the Animator so the rig is no longer driven.
	/// The forces are integer ranges with exclusive maxima, for example 1000 to 1999 along -forward
	/// when direction is 1, and all three flip sign for -1. The blink started here closes the lids
	/// and, seeing sleeping is true, never reopens them.
	/// </summary>
	public void doSleep(float direction){
		
		if(!Globals.sleeping){
			head.audio.Stop();
			Globals.sleeping=true;
			Globals.walkSpeed=0;		

			StartCoroutine(doBlinzeln());
			if(GetComponent(typeof(Animator))) ((Animator)GetComponent(typeof(Animator))).enabled = false;
			pushGO.rigidbody.AddForce(transform.forward*(Random.Range(1000,2000)*-direction));
			pushGO.rigidbody.AddForce(transform.up*(Random.Range(2000,3000)*direction));
			pushGO.rigidbody.AddForce(transform.right*(Random.Range(2000,4000)*direction));
			
			StartCoroutine(startSnoring());
			
		}
	    
	}
	
	/// <summary>
	/// Snoring starts 2 s after the fall and loops on the head source at full volume.
	/// </summary>
	IEnumerator startSnoring(){
		yield return new WaitForSeconds(2);
	    head.audio.clip = snoreSound;
		head.audio.loop=true;
		head.audio.volume=1;
		head.audio.Play();
	}

	void checkBlinzeln(){
		StartCoroutine(doBlinzeln());
	}
	
	/// <summary>
	/// Shows the closed lid pose for 0.1 s. If still awake, it restores the open pose, waits 2.5 to
	/// 4.5 s and re-enters through checkBlinzeln, so blinking is a chain of coroutines rather than
	/// a loop.
	/// </summary>
	IEnumerator doBlinzeln(){
		setEulerX(augenLidL,30f);
		setEulerX(augenLidR,30f);
		
		
		setLocalPosZ(augenLidL,0.09f);
		
		setLocalPosZ(augenLidR,0.09f);
		
		setLocalPosY(augenLidL,0.1f);
		setLocalPosY(augenLidR,0.1f);
		
		yield return new WaitForSeconds(0.1f);
		if(!Globals.sleeping){
			setEulerX(augenLidL,5);
			setEulerX(augenLidR,5);
			
			setLocalPosZ(augenLidL,0.1220802f);
		
			setLocalPosZ(augenLidR,0.1220802f);
			
			setLocalPosY(augenLidL,0.07657135f);
			setLocalPosY(augenLidR,0.07657135f);
			yield return new WaitForSeconds(Random.Range(2.5f,4.5f));
			checkBlinzeln();
		}
	}
	
	void doSomething(){
		
		if(!Globals.sleeping){
			// Integer range 1..7: values 1 to 3 (3 in 7) play that spruch clip, and 4 to 7 (4 in
			// 7) drink. While sleeping, nothing is scheduled, which ends the chain.
			int rand=Random.Range(1,8);
			
			if(rand>3)StartCoroutine(initDrinking());
			if(rand<=3){
				sinCounterSpeak=0;
				StartCoroutine(startSpeaking(rand));
			}
		}
		
	}
	
	IEnumerator initDrinking(){
		
		// Set before the delay so the arm is already rising for 0.3 s before the drink sound
		// starts.
		drinking=true;
		yield return new WaitForSeconds(0.3f);
		head.audio.clip = drinkSound;
		head.audio.Play();
		yield return new WaitForSeconds(head.audio.clip.length);
		drinking=false;
		yield return new WaitForSeconds(Random.Range(2f,6f));
		doSomething();
	}
	
	/// <summary>
	/// getInt holds a boxed int; object.Equals matches only the boxed values 1, 2 or 3. The wait is
	/// clip length minus 0.2 s, for example 2.8 s for a 3 s clip, so the mouth stops slightly
	/// before the audio does.
	/// </summary>
	IEnumerator startSpeaking(object getInt){
		speaking=true;
		
		head.audio.volume=1;
		if(object.Equals(getInt,1))head.audio.clip = spruch1Sound;
		if(object.Equals(getInt,2))head.audio.clip = spruch2Sound;
		if(object.Equals(getInt,3))head.audio.clip = spruch3Sound;
		
		float t_SpruchLength= head.audio.clip.length;
		head.audio.Play();
		print("t_SpruchLength: "+t_SpruchLength);
		yield return new WaitForSeconds(t_SpruchLength-0.2f);
		StartCoroutine(doStopTalking());
	}
	
	/// <summary>
	/// Clearing speaking makes LateUpdate restore the rest lips and jaw; the next action is picked
	/// after 2 to 6 s.
	/// </summary>
	IEnumerator doStopTalking(){
		print("Thats it!");
		speaking=false;
		yield return new WaitForSeconds(Random.Range(2f,6f));
		doSomething();
		
	}
	
	/// <summary>
	/// Each axis moves by a per-frame step until it passes its limit, so it can overshoot by up to
	/// one step. For example, lowerarmL_y climbs 180 degrees per second from 16 to past 98.
	/// </summary>
	void adjustDrinkVars(){
		if(upperarmL_x>-87)upperarmL_x-=90*Time.deltaTime*animSpeed;
		if(upperarmL_y<30)upperarmL_y+=50*Time.deltaTime*animSpeed;
		if(upperarmL_z<40)upperarmL_z+=50*Time.deltaTime*animSpeed;
		
		if(lowerarmL_x<0)lowerarmL_x+=90*Time.deltaTime*animSpeed;
		if(lowerarmL_y<98)lowerarmL_y+=120*Time.deltaTime*animSpeed;
		if(lowerarmL_z<50)lowerarmL_z+=50*Time.deltaTime*animSpeed;
		
		if(handL_x<30)handL_x+=90*Time.deltaTime*animSpeed;
		if(handL_y<30)handL_y+=50*Time.deltaTime*animSpeed;
		
		if(handLL_z>-10)handLL_z-=50*Time.deltaTime*animSpeed;
		
	}
	
	/// <summary>
	/// Eases back toward the initial field values at the same per-frame rates, except the lower
	/// arm, which uses 90 on every axis.
	/// </summary>
	void adjustRegularVars(){
		if(upperarmL_x<-30)upperarmL_x+=90*Time.deltaTime*animSpeed;
		if(upperarmL_y>18)upperarmL_y-=50*Time.deltaTime*animSpeed;
		if(upperarmL_z>40)upperarmL_z-=50*Time.deltaTime*animSpeed;
		
		
		if(lowerarmL_x>-30)lowerarmL_x-=90*Time.deltaTime*animSpeed;
		if(lowerarmL_y>16)lowerarmL_y-=90*Time.deltaTime*animSpeed;
		if(lowerarmL_z>30)lowerarmL_z-=90*Time.deltaTime*animSpeed;
		
		if(handL_x>30)handL_x-=90*Time.deltaTime*animSpeed;
		if(handL_y>30)handL_y-=50*Time.deltaTime*animSpeed;
		if(handLL_z<10)handLL_z+=50*Time.deltaTime*animSpeed;
	}
	void LateUpdate(){
		
		
		
		// Once sleeping, none of the posing below runs, leaving the body to physics; the shadow
		// still follows.
		if(!Globals.sleeping){
			holdBottle();
			
			if(Globals.started==true){
				
				if(drinking==true){
					adjustDrinkVars();
					// Zeroing the phases sets the sine sway in setArmLeft to 0, so the raised arm
					// holds still while drinking.
					sinCounter=0;
					sinCounter2=0;
				}else{
					adjustRegularVars();	
				}
				if(speaking==true){
				
					// (sin+1)*0.010 ranges from 0 to 0.02, so the lips move up to 0.02 units from
					// their rest Y.
					setLocalPosY(upperLipR,0.004114073f- ((Mathf.Sin(sinCounterSpeak)+1) *0.010f));
					setLocalPosY(upperLipL,0.004114073f- ((Mathf.Sin(sinCounterSpeak)+1) *0.010f));
					
					setLocalPosY(lowerLipR,-0.02026114f- ((Mathf.Sin(sinCounterSpeak)+1) *0.010f));
					setLocalPosY(lowerLipL,-0.02026114f- ((Mathf.Sin(sinCounterSpeak)+1) *0.010f));
					
					
					setLocalPosY(lowerLipR,-0.02026114f+ ((Mathf.Sin(sinCounterSpeak)+1) *0.010f));
					setLocalPosY(lowerLipL,-0.02026114f+ ((Mathf.Sin(sinCounterSpeak)+1) *0.010f));
					
					// Writes 0 to 0.16 into the raw quaternion x component, not degrees; for
					// example, sin = 0 gives 0.08.
					setLocalRotX(jaw,((Mathf.Sin(sinCounterSpeak)+1) *0.08f));
					
				}else{
					setLocalPosY(upperLipR,0.004114073f);
					setLocalPosY(upperLipL,0.004114073f);
					
					setLocalPosY(lowerLipR,-0.02026114f);
					setLocalPosY(lowerLipL,-0.02026114f);
					
					setLocalPosY(jaw,-0.0006707f);
					
					setLocalRotX(jaw,0);
				}
				
				setArmLeft();
				adjustBodyToSideVal();
			}else{
			    // Before start, adds 40 degrees of Y to the left forearm and hand on top of their
			    // current local angles.
			    setEulerY(lowerarmL,lowerarmL.transform.localEulerAngles.y+40);
				setEulerY(handL,handL.transform.localEulerAngles.y+40);
			}

		}
			
		if(Globals.started==false)holdSign();
		// The shadow copies only the hips' world X and Z and keeps its own height.
		setPosX(shadow,hips.transform.position.x);
		setPosZ(shadow,hips.transform.position.z);
		
		
		
		        
	}
	
	


	
	/// <summary>
	/// Offsets are added to each bone's current local angles. A negative sideVal bends the right
	/// leg and arm, otherwise the left leg and right arm. For sideVal = -20, upperlegR Z gains 10,
	/// FootR Z loses 10, spine and spine2 Z gain 20, and head Z loses 10.
	/// </summary>
	public void adjustBodyToSideVal(){
		
		if(Globals.sideVal<0){
			setEulerZ(upperlegR,upperlegR.transform.localEulerAngles.z-Globals.sideVal/2);
			setEulerZ(FootR,FootR.transform.localEulerAngles.z+Globals.sideVal/2);
			
			setEulerZ(ShoulderR,ShoulderR.transform.localEulerAngles.z-Globals.sideVal/2);
			setEulerZ(upperarmR,upperarmR.transform.localEulerAngles.z-Globals.sideVal/2);
		
			setEulerX(ShoulderR,ShoulderR.transform.localEulerAngles.x-Globals.sideVal);
			
			setEulerY(upperarmR,upperarmR.transform.localEulerAngles.y-Globals.sideVal);
			
			setEulerY(lowerarmR,lowerarmR.transform.localEulerAngles.y+Globals.sideVal);
			setEulerY(handR,handR.transform.localEulerAngles.y+Globals.sideVal);
		}else{
			
			setEulerZ(upperlegL,upperlegL.transform.localEulerAngles.z-Globals.sideVal/2);
			setEulerZ(FootL,FootL.transform.localEulerAngles.z+Globals.sideVal/2);
		
			setEulerX(upperarmR,upperarmR.transform.localEulerAngles.x-Globals.sideVal*2);
			
			setEulerZ(lowerarmR,lowerarmR.transform.localEulerAngles.z-Globals.sideVal*2);
		
			
			setEulerX(lowerarmR,lowerarmR.transform.localEulerAngles.x+Globals.sideVal*2);
			setEulerZ(handR,handR.transform.localEulerAngles.z-Globals.sideVal*2);
		}
		
	    setLocalPosX(hips,hips.transform.localPosition.x+Globals.sideVal/400);
		
		setEulerZ(head,head.transform.localEulerAngles.z+Globals.sideVal/2);
		setEulerZ(spine,spine.transform.localEulerAngles.z-Globals.sideVal);
		setEulerZ(spine2,spine2.transform.localEulerAngles.z-Globals.sideVal);
		
		// Applied on every call, whatever the sign of sideVal.
		setEulerX(ShoulderR,ShoulderR.transform.localEulerAngles.x-10);
		
	}

	
/// <summary>
/// The hand fields are crossed: handL_x goes to Z, handL_y to Y and handLL_z to X. The upper and
/// lower arm get the sine sway added.
/// </summary>
public void setArmLeft(){
		
		setEulerX(upperarmL,upperarmL_x);
		setEulerY(upperarmL,upperarmL_y+ (Mathf.Sin(sinCounter) *10));
		setEulerZ(upperarmL,upperarmL_z);
		
		setEulerX(lowerarmL,lowerarmL_x);
		setEulerY(lowerarmL,lowerarmL_y+ (Mathf.Sin(sinCounter2) *10));
		setEulerZ(lowerarmL,lowerarmL_z+ (Mathf.Sin(sinCounter) *10));
		
		setEulerZ(handL,handL_x);
		setEulerY(handL,handL_y);
		setEulerX(handL,handLL_z);
		
	}
	
	/// <summary>
	/// Absolute curls each awake frame for the left fingers; finger5 alone also gets a Y turn and
	/// opposite-signed Z.
	/// </summary>
	public void holdBottle(){
	
			setEulerZ(handLfinger1_1,60);
			setEulerZ(handLfinger1_2,90);
			setEulerZ(handLfinger1_3,90);
			
			setEulerZ(handLfinger2_1,60);
			setEulerZ(handLfinger2_2,80);
			setEulerZ(handLfinger2_3,90);
			
			setEulerZ(handLfinger3_1,50);
			setEulerZ(handLfinger3_2,60);
			setEulerZ(handLfinger3_3,70);
			
			setEulerZ(handLfinger4_1,30);
			setEulerZ(handLfinger4_2,30);
			setEulerZ(handLfinger4_3,40);
			
			setEulerY(handLfinger5_1,-20);
			setEulerZ(handLfinger5_1,70);
			setEulerZ(handLfinger5_2,-90);
			setEulerZ(handLfinger5_3,-20);
			
		
	}
	
	/// <summary>
	/// Mirrors holdBottle's curls with negated signs on the right hand, then gives the right arm a
	/// fixed pose and places schild from handR.
	/// </summary>
	public void holdSign(){
		
		setEulerX(spine,spine.transform.localEulerAngles.x+(Mathf.Sin(sinCounter) *10));
		setEulerZ(spine,spine.transform.localEulerAngles.z+(Mathf.Sin(sinCounter2) *10));
		
		setEulerX(spine2,spine2.transform.localEulerAngles.x+(Mathf.Sin(sinCounter) *10));
		setEulerZ(spine2,spine2.transform.localEulerAngles.z+(Mathf.Sin(sinCounter2) *10));
		
		
		
		setEulerZ(handRfinger1_1,-60);
		setEulerZ(handRfinger1_2,-90);
		setEulerZ(handRfinger1_3,-90);
			
		setEulerZ(handRfinger2_1,-60);
		setEulerZ(handRfinger2_2,-80);
		setEulerZ(handRfinger2_3,-90);
			
		setEulerZ(handRfinger3_1,-55);
		setEulerZ(handRfinger3_2,-90);
		setEulerZ(handRfinger3_3,-90);
			
		setEulerZ(handRfinger4_1,-60);
		setEulerZ(handRfinger4_2,-90);
		setEulerZ(handRfinger4_3,-90);
			
		setEulerY(handRfinger5_1,20);
		setEulerZ(handRfinger5_1,-70);
		setEulerZ(handRfinger5_2,90);
		setEulerZ(handRfinger5_3,20);
		
		// Relative to the current angle: sway from sinCounter2 minus a constant 20 degrees.
		setEulerX(upperarmL,upperarmL.transform.localEulerAngles.x+ (Mathf.Sin(sinCounter2) *10)-20);
		
		setEulerX(upperarmR,0);
		setEulerY(upperarmR,-10);
		setEulerZ(upperarmR,-60);
		
		
		setEulerX(lowerarmR,0+ (Mathf.Sin(sinCounter) *10));
		setEulerY(lowerarmR,-90);
		setEulerZ(lowerarmR,0+ (Mathf.Sin(sinCounter2) *10));
		
		setEulerX(handR,-20);
		setEulerY(handR,0);
		setEulerZ(handR,30);
		
		
		// Reads handR's local angles back just after setting them to (-20, 0, 30). Unity may
		// return -20 as 340, so schild gets about (353, -90, 27) as its own local angles.
		setEulerX(schild,handR.transform.localEulerAngles.x+13);
		setEulerY(schild,handR.transform.localEulerAngles.y-90);
		setEulerZ(schild,handR.transform.localEulerAngles.z-3);
		
		// The offset is in world axes, so it does not turn with the hand.
		setPosX(schild,handR.transform.position.x+0.025f);
		setPosY(schild,handR.transform.position.y+0.3f);
		setPosZ(schild,handR.transform.position.z-0.22f);
		
		
	}
	
	/// <summary>
	/// localEulerAngles returns a copy, so the whole vector is read, changed and written back. The
	/// other axes come back in Unity's own decomposition, which can differ numerically from what
	/// was set.
	/// </summary>
	static void setEulerX(GameObject go,float value){
		Vector3 v=go.transform.localEulerAngles;
		v.x=value;
		go.transform.localEulerAngles=v;
	}
	
	static void setEulerY(GameObject go,float value){
		Vector3 v=go.transform.localEulerAngles;
		v.y=value;
		go.transform.localEulerAngles=v;
	}
	
	static void setEulerZ(GameObject go,float value){
		Vector3 v=go.transform.localEulerAngles;
		v.z=value;
		go.transform.localEulerAngles=v;
	}
	
	/// <summary>
	/// The same copy-and-write pattern, in parent-local position.
	/// </summary>
	static void setLocalPosX(GameObject go,float value){
		Vector3 v=go.transform.localPosition;
		v.x=value;
		go.transform.localPosition=v;
	}
	
	static void setLocalPosY(GameObject go,float value){
		Vector3 v=go.transform.localPosition;
		v.y=value;
		go.transform.localPosition=v;
	}
	
	static void setLocalPosZ(GameObject go,float value){
		Vector3 v=go.transform.localPosition;
		v.z=value;
		go.transform.localPosition=v;
	}
	
	/// <summary>
	/// World-space variants, used for the shadow and schild.
	/// </summary>
	static void setPosX(GameObject go,float value){
		Vector3 v=go.transform.position;
		v.x=value;
		go.transform.position=v;
	}
	
	static void setPosY(GameObject go,float value){
		Vector3 v=go.transform.position;
		v.y=value;
		go.transform.position=v;
	}
	
	static void setPosZ(GameObject go,float value){
		Vector3 v=go.transform.position;
		v.z=value;
		go.transform.position=v;
	}
	
	/// <summary>
	/// Changes only one quaternion component and leaves the others as they were.
	/// </summary>
	static void setLocalRotX(GameObject go,float value){
		Quaternion q=go.transform.localRotation;
		q.x=value;
		go.transform.localRotation=q;
	}
	
}
