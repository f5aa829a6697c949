/*
 * Drives the in-game distance readout and the end-of-run panel, built from two clips in a Flash
 * asset and shown on the overlay camera's stage. Start loads the stored name and best distance,
 * builds and scales both clips, wires the buttons and puts only the distance readout on stage.
 * Update refreshes the readout each frame until Globals.sleeping turns true, then starts
 * showEndDisplay once; that coroutine records a new personal best and reveals the panel. Save and
 * Cancel share the buttonClicked flag, which blocks further clicks until a save fails or an empty
 * name is rejected.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.text;
using pumpkin.events;
using System.Collections;

[System.Serializable]
public class UIGameplay : MonoBehaviour {
    public MovieClip mcDistance;
    public TextField dist_txt;
    public MovieClip mcEndDisplay;
    public TextField dist_txt_end;
    public TextField inputName;
    public TextField activeInput = null;
    public MovieClip btnSave;
    public MovieClip btnCancel;
    public MovieClip txtBG;
    public TextField txtFail;
    
    public string prevTest = "";
    public TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default;
    public TouchScreenKeyboard keyboard = null;
    public string lastTxt = "";
    
    public float MovieClipScale;
    public Stage stage;
    
    public bool buttonClicked = false;
    public bool endDispAdded = false;
    
    public AudioClip clickSound = null;

    public virtual void Start() {
        //LOAD STORED NAME & HIGHSCORE
        if (PlayerPrefs.HasKey("userName")) Globals.userName = PlayerPrefs.GetString("userName");
        if (PlayerPrefs.HasKey("personalBest")) Globals.personalBest = PlayerPrefs.GetFloat("personalBest");

        // Without the overlay camera's stage nothing is built, and every clip and text field below
        // stays unassigned.
        if (MovieClipOverlayCameraBehaviour.instance == null) return;
        
        //SETUP SWF
        stage = MovieClipOverlayCameraBehaviour.instance.stage;
        mcDistance = new MovieClip("UserInterface/Flash/Gameplay.swf:mcDistanceDisplay");
        mcDistance.x = Screen.width/2;
        mcDistance.y = 0;
        mcDistance.gotoAndStop(1);
        dist_txt = (TextField)mcDistance.getChildByName("txtDistance");
        
        mcEndDisplay = new MovieClip("UserInterface/Flash/Gameplay.swf:mcEndDisplay");
        mcEndDisplay.x = Screen.width/2;
        mcEndDisplay.y = 0;
        mcEndDisplay.gotoAndStop(1);

        // All panel controls sit inside the endDispContent child, so each lookup goes through it.
        dist_txt_end = (TextField)mcEndDisplay.getChildByName("endDispContent").getChildByName("txtDistance");
        inputName = (TextField)mcEndDisplay.getChildByName("endDispContent").getChildByName("txtName");
        txtFail = (TextField)mcEndDisplay.getChildByName("endDispContent").getChildByName("txtFail");
        
        btnSave = (MovieClip)mcEndDisplay.getChildByName("endDispContent").getChildByName("btnSave");
        btnSave.gotoAndStop(1);
        btnSave.addEventListener(MouseEvent.CLICK, e => saveResult((MouseEvent)e));
        btnSave.addEventListener(MouseEvent.MOUSE_ENTER, e => onButtonEnter((MouseEvent)e));
        btnSave.addEventListener(MouseEvent.MOUSE_LEAVE, e => onButtonLeave((MouseEvent)e));
        
        btnCancel = (MovieClip)mcEndDisplay.getChildByName("endDispContent").getChildByName("btnCancel");
        btnCancel.gotoAndStop(1);
        btnCancel.addEventListener(MouseEvent.CLICK, e => doCancel((MouseEvent)e));
        btnCancel.addEventListener(MouseEvent.MOUSE_ENTER, e => onButtonEnter((MouseEvent)e));
        btnCancel.addEventListener(MouseEvent.MOUSE_LEAVE, e => onButtonLeave((MouseEvent)e));
        
        txtBG = (MovieClip)mcEndDisplay.getChildByName("endDispContent").getChildByName("txtBG");
        
        
        //Set MovieClip scales
        float width = (float)Screen.width/960;
        float height = (float)Screen.height/720;
        if(width <= height) {
            MovieClipScale = width;
        }else{
            MovieClipScale = height;
        }
        mcDistance.scaleX = MovieClipScale;
        mcDistance.scaleY = MovieClipScale;
        mcEndDisplay.scaleX = MovieClipScale;
        mcEndDisplay.scaleY = MovieClipScale;
        
        // The end panel is only added to the stage later, by showEndDisplay.
        stage.addChild(mcDistance);
        
        dist_txt.text = "0.0 m";
        dist_txt_end.text = "0.0 m";
        txtFail.text = "";
        
        inputName.text = Globals.userName;
        inputName.type = TextFieldType.INPUT;
        // On mobile, focusing the name field opens the touch keyboard, and tapping the background
        // behind the text gives the field focus.
        if (Globals.mobileVersion) {
            inputName.addEventListener(FocusEvent.FOCUS_IN, e => onFocusIn((FocusEvent)e));
            inputName.addEventListener(FocusEvent.FOCUS_OUT, e => onFocusOut((FocusEvent)e));
            Input.imeCompositionMode = IMECompositionMode.On;
            txtBG.addEventListener(MouseEvent.CLICK, e => doSetFocusTF());
        }
    }
    
    public virtual void doSetFocusTF() {
        stage.focus = inputName;
    }
    
    public virtual void Update() {
        //Update text display
        if (!Globals.sleeping) dist_txt.text = convertDistance((int)Globals.distance)+" m";
        
        // The panel leaves frame 1 here, so this branch and its coroutine run only once per run,
        // even though sleeping stays true.
        if (mcEndDisplay.currentFrame == 1 && Globals.sleeping) {
            dist_txt.text = "";
            mcEndDisplay.gotoAndStop(2);
            
            StartCoroutine(showEndDisplay());
            
        }
        
        // Stops the panel's intro animation when it reaches the frame labelled done.
        if (mcEndDisplay.currentLabel == "done") {
            mcEndDisplay.stop();
        }
        
        // Copies the touch keyboard's text into the field every frame; once the keyboard closes,
        // the reference and stage focus are cleared, so this block stops running.
        if (keyboard != null && activeInput != null) {
            if (!keyboard.active) {
                activeInput.text = keyboard.text;
                keyboard = null;
                
                stage.focus = null;
            } else {
                activeInput.text = keyboard.text;
            }
        }
    }
    
    public virtual IEnumerator showEndDisplay() {
        // The panel appears one second after the run ends.
        yield return new WaitForSeconds(1);

        //"Reopen" End Display Flash Clip
        stage.addChild(mcEndDisplay);
        
        dist_txt.text = "";
        string t_msg = "";
        
        // A distance equal to the stored best is reported as a normal result. Only a larger one
        // replaces the best and is written to PlayerPrefs together with its formatted text.
        if (Globals.distance <= Globals.personalBest) {
            t_msg = "You walked "+convertDistance((int)Globals.distance)+" meter";
        }else{
            Globals.personalBest = Globals.distance;
            Globals.personalBestString = convertDistance((int)Globals.distance)+" meter";
            PlayerPrefs.SetFloat("personalBest", Globals.personalBest);
            PlayerPrefs.SetString("personalBestString", Globals.personalBestString);
            
            t_msg = "New personal best: "+convertDistance((int)Globals.distance)+" meter!";
        }
        // saveResult later sends this formatted string with the highscore.
        Globals.distanceString = convertDistance((int)Globals.distance)+" m";
        dist_txt_end.text = t_msg;
        
        mcEndDisplay.gotoAndPlay(2);
        
        // On desktop the name field gets focus at once; on mobile, focus waits for a tap so the
        // keyboard does not open by itself.
        if (!Globals.mobileVersion) stage.focus = inputName;
    }

    public virtual void onFocusIn(FocusEvent e) {
        prevTest = inputName.text;
        
        lastTxt = prevTest;
        // Opens the keyboard already filled with the current name; Update then copies its text
        // back into activeInput.
        keyboard = TouchScreenKeyboard.Open(prevTest, keyboardType);
        activeInput = inputName;
    }
    public virtual void onFocusOut(FocusEvent e) {
        activeInput = null;
        keyboard = null;
    }
    
    /// <summary>
    /// Reads the value as centimetres and puts a point before the last two digits, padding when
    /// needed: 1234 gives "12.34", 42 gives "0.42" and 5 gives "0.05". RoundToInt leaves the int
    /// unchanged.
    /// </summary>
    public virtual string convertDistance(int getDistance) {
        string finalString = "";
        int _newDist = Mathf.RoundToInt(getDistance);
        string convert = _newDist+"";
        string _meter = "0";
        
        if (convert.Length > 2) {
            _meter = convert.Substring(0, convert.Length-2);
        }
        
        string _centimeter = "00";
        if (convert.Length >= 2) {
            _centimeter = convert.Substring(convert.Length-2, 2);
        } else {
            _centimeter = "0"+convert;
        }
        
        finalString = _meter+"."+_centimeter;
        
        return finalString;
    }
    
    public virtual void saveResult(MouseEvent e) {
        // The flag and hidden buttons block repeat clicks until saveError or an empty name gives
        // them back.
        if (!buttonClicked) {
            txtFail.text = "";
            buttonClicked = true;

            doClickSound();
            
            btnSave.visible = false;
            btnCancel.visible = false;
            
            string finalName = inputName.text;
            // An empty name skips the save and restores the buttons, so the player can type a name
            // and try again.
            if (finalName != "") {
                Globals.userName = finalName;
                PlayerPrefs.SetString("userName", finalName);

                // The upload runs as a coroutine and ends in either saveDone or saveError. The
                // name is stored locally before the result is known.
                StartCoroutine(Globals.gs.saveHighscore(Globals.userName, Globals.distanceString, (int)Globals.distance, saveDone, saveError));
            } else {
                buttonClicked = false;
                btnSave.visible = true;
                btnCancel.visible = true;
            }
        }
    }
    
    public virtual void saveDone() {
        // Sets Globals.optionSelected to Titel, the same value Cancel uses.
        Globals.optionSelected = "Titel";
    }

    /// <summary>
    /// Re-enables both buttons and shows a message so the save can be retried.
    /// </summary>
    public virtual void saveError() {
        buttonClicked = false;
        btnSave.visible = true;
        btnCancel.visible = true;
        txtFail.text = "Fail! Please check your internet connection and try again!";
    }
    
    public virtual void doCancel(MouseEvent e) {
        if (!buttonClicked) {
            buttonClicked = true;
            
            btnSave.visible = false;
            btnCancel.visible = false;
            
            doClickSound();

            Globals.optionSelected = "Titel";
        }
    }
 
    /// <summary>
    /// Button clips show the hover state on frame 2 and the normal state on frame 1.
    /// </summary>
    public virtual void onButtonEnter(MouseEvent e) {
        MovieClip _target = e.currentTarget as MovieClip;
        _target.gotoAndStop(2);
    }
    
    public virtual void onButtonLeave(MouseEvent e) {
        MovieClip _target = e.currentTarget as MovieClip;
        _target.gotoAndStop(1);
    }
    
    public virtual void doClickSound() {
        // Each click adds a new AudioSource to the main camera and destroys it after the clip's
        // length, so overlapping clicks each get their own source.
        Camera.mainCamera.gameObject.AddComponent("AudioSource");
        Camera.mainCamera.gameObject.audio.clip = clickSound;
        Camera.mainCamera.gameObject.audio.Play();
        
        Destroy(Camera.mainCamera.gameObject.GetComponent("AudioSource"), clickSound.length);
    }
}
