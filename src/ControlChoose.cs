/*
 * Lets the player pick a control scheme: each pick plays a click, saves its number under the
 * Control preference and loads level1, while backClick shows an interstitial through ForAdd, when
 * present, and returns to splash.
 */
using UnityEngine;

public class ControlChoose : MonoBehaviour {
    private BGSound SoundObject;

    // Use this for initialization
    void Start()
    {
		Time.timeScale=1;

        GameObject go = GameObject.Find("ForSound");
        SoundObject = go.GetComponent<BGSound>();

    }
    public void tiltClick(){
        goNextScene(1);
    }

    public void buttonClick(){
        goNextScene(2);

    }
    public void wheelClick(){
        goNextScene(3);
    }

    public void joyStickClick(){
        goNextScene(4);
    }
    /// <summary>
    /// Numbers saved: tilt 1, button 2, wheel 3, joystick 4.
    /// </summary>
    private void goNextScene(int n) {
		SoundObject.clickSound ();
        PlayerPrefs.SetInt("Control", n);
        Application.LoadLevel("level1");
    	
	}

public void backClick(){
	GameObject go = GameObject.Find("ForAdd");
	if (go) {
			GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript>();
			if (add1) {
				add1.showI();
			}
		}
	SoundObject.clickSound();
	Application.LoadLevel("splash");  
}
}
