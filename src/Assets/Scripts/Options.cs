/*
 * Builds the options screen from an SWF movie clip on the overlay camera's stage, scaled to fit a
 * 960x720 layout, and lets the player choose finger or accelerometer input. Clicking a choice
 * stores it in PlayerPrefs under "userInput" and sets the matching Globals flags. It then
 * refreshes both icons, so the active one is opaque and animated and the other is faded and
 * stopped. Update halts the clip when its playhead reaches the "stop1" or "stop2" label. Start
 * returns early without an overlay camera instance, which leaves mcoptions null.
 */
using System;
using UnityEngine;
using pumpkin.text;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

[Serializable]
public class Options : MonoBehaviour
{
    private MovieClip mcoptions;

    private TextField optionsTitel;

    private MovieClip optionsAcc;

    private MovieClip optionsFinger;

    private float MovieClipScale;

    private Stage stage;

    public void Start()
    {
        if (MovieClipOverlayCameraBehaviour.instance == null)
        {
            print("Exit return...");
            return;
        }
        MovieClipOverlayCameraBehaviour.instance.enableMouse = true;
        stage = MovieClipOverlayCameraBehaviour.instance.stage;
        mcoptions = new MovieClip("UserInterface/Flash/Options.swf:mcOptions");
        mcoptions.x = Screen.width / 2;
        mcoptions.y = 0;
        mcoptions.gotoAndStop(1);
        mcoptions.mouseChildrenEnabled = true;
        // The smaller ratio keeps the whole layout on screen; for example, 1920x1080 gives 2.0 and
        // 1.5, so the scale is 1.5.
        float width = Screen.width / 960.0F;
        float height = Screen.height / 720.0F;
        if (width <= height) MovieClipScale = width;
        else MovieClipScale = height;
        mcoptions.scaleX = MovieClipScale;
        mcoptions.scaleY = MovieClipScale;
        stage.addChild(mcoptions);
        optionsTitel = (TextField)mcoptions.getChildByName<MovieClip>("options").getChildByName("optionsTitel");
        optionsAcc = (MovieClip)mcoptions.getChildByName<MovieClip>("options").getChildByName("acc");
        optionsFinger = (MovieClip)mcoptions.getChildByName<MovieClip>("options").getChildByName("finger");
        // Sets the icons from the current Globals flags before the click listeners exist.
        checkAlphas();
        optionsFinger.addEventListener(MouseEvent.CLICK, delegate
        {
            doUseFinger();
        });
        optionsAcc.addEventListener(MouseEvent.CLICK, delegate
        {
            doUseAcc();
        });
        mcoptions.gotoAndStop("stop2");
    }

    public virtual void doUseFinger()
    {
        PlayerPrefs.SetString("userInput", "finger");
        Globals.useFinger = true;
        Globals.useAccelerometer = false;
        checkAlphas();
    }

    public virtual void doUseAcc()
    {
        PlayerPrefs.SetString("userInput", "acc");
        Globals.useFinger = false;
        Globals.useAccelerometer = true;
        checkAlphas();
    }

    public virtual void checkAlphas()
    {
        // Each flag is checked on its own, so both icons fade if neither flag is set.
        if (!Globals.useFinger)
        {
            optionsFinger.alpha = 0.4F;
            optionsFinger.stop();
        }
        else
        {
            optionsFinger.alpha = 1;
            optionsFinger.play();
        }
        if (!Globals.useAccelerometer)
        {
            optionsAcc.alpha = 0.4F;
            optionsAcc.stop();
        }
        else
        {
            optionsAcc.alpha = 1;
            optionsAcc.play();
        }
    }

    public void Update()
    {
        // This guard covers the early return in Start, where mcoptions is never created.
        if (mcoptions != null)
            if (mcoptions.currentLabel == "stop1" || mcoptions.currentLabel == "stop2") mcoptions.stop();
    }
}
