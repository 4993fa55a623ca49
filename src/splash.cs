/*
 * Main menu: Start resets time scale and Sfun, turns sound on when the mmmm flag is unset, syncs
 * the icons and BGSound with the CityTruck_Sound preference, and after half a second shows banner
 * and interstitial ads through ForAdd. Buttons play a click, then change scene, open store pages,
 * quit or toggle the share canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class splash : MonoBehaviour {

	public RawImage soundOn, soundOff;
	public Canvas mainCanvas, shareCanvas;
	public Animation shareAnimation;
	private BGSound SoundObject;

    // Use this for initialization
    void Start()
    {
		Time.timeScale = 1;

        PlayerPrefs.SetInt("Sfun", 0);

        GameObject go = GameObject.Find("ForSound");
		SoundObject = go.GetComponent<BGSound>();

		mainCanvas.enabled = true;
		shareCanvas.enabled = false;

        // GetInt returns 0 for a missing key, so this runs only until mmmm is saved as 1, making
        // sound default to on.
        if (PlayerPrefs.GetInt("mmmm") == 0)
        {
			PlayerPrefs.SetInt("CityTruck_Sound",1);
			PlayerPrefs.SetInt("mmmm", 1);
		}
		SoundCheck();

		StartCoroutine(add());
	}

	IEnumerator add(){
		// Waits half a second before looking up ForAdd; a missing object or component skips the
		// ads silently.
		yield return new WaitForSeconds(.5f);

		GameObject go = GameObject.Find("ForAdd");
		
		if (go) {
			GoogleMobileAdsDemoScript add1 = go.GetComponent<GoogleMobileAdsDemoScript>();
			
			if (add1) {
				add1.showB();
				add1.showI();
			}
		}
	}
	public void SoundCheck()
	{
		if(PlayerPrefs.GetInt("CityTruck_Sound")==0)
		{
			soundOn.enabled=false;
			soundOff.enabled=true;
			SoundObject.backgrndOff();
			SoundObject.playAreaStop();
		}
		else
		{
			soundOn.enabled=true;
			soundOff.enabled=false;
			SoundObject.backgrndOn();
			SoundObject.playAreaStop();
		}
	}
	public void SoundOnClick()
	{
		// Acts only when sound is off, so repeated taps on the on button do nothing; both sound
		// branches call playAreaStop.
		if(PlayerPrefs.GetInt("CityTruck_Sound")==0)
		{
			PlayerPrefs.SetInt("CityTruck_Sound",1);
			Debug.Log("OnClick");
			soundOn.enabled=true;
			soundOff.enabled=false;
			SoundObject.backgrndOn();
			SoundObject.playAreaStop();
		}
	}
	public void SoundOffClick()
	{
		if(PlayerPrefs.GetInt("CityTruck_Sound")==1)
		{
			PlayerPrefs.SetInt("CityTruck_Sound",0);
			Debug.Log("OffClick");
			SoundObject.backgrndOff();
			SoundObject.playAreaStop();
			soundOn.enabled=false;
			soundOff.enabled=true;
		}
	}
	public void playClick()
	{
		SoundObject.clickSound();
		Application.LoadLevel("controller1");
	}
	public void shareClick()
	{
		SoundObject.clickSound();
		// Hides the main canvas while share is open; shareClose restores it.
		mainCanvas.enabled = false;
		shareCanvas.enabled = true;
		shareAnimation.Play();
	}
	public void rateUsClick()
	{
		SoundObject.clickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.dalnemex.crazyambulancecityracer3d");	
	}
	public void moreGameClick()
	{
		SoundObject.clickSound();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=DALNEMEX+GAMES");
	}
	public void quitClick()
	{
		SoundObject.clickSound();
		Application.Quit ();
	}
	public void shareClose()
	{	
		SoundObject.clickSound();
		mainCanvas.enabled = true;
		shareCanvas.enabled = false;
	}
	public void PrivacyPolicyClick(){
		Application.OpenURL("http://studio.example/privacy_policy.php");
	}
}
