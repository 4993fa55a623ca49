/*
 * Runs a vehicle-selection screen and the switch into play. Start reads the saved "Direct" value:
 * 1 shows the selection canvas with GOList's first entry and a repeating eye animation, and
 * anything else calls setDirect at once. The arrow buttons cycle through GOList with wrap-around
 * and save the index as "selectedCar". setDirect and goDirect read it back to activate that
 * object, prepare the camera scripts and, 0.2 seconds later, start the vehicle and map camera.
 * chooseBusAnim keeps the animation coroutine looping until setDirect clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

using UnityEngine.SocialPlatforms;

using UnityEngine.UI;
public class ChooseCar : MonoBehaviour {

	BGSound SoundObject;

	public GameObject[] GOList;
	/// <summary>
	/// Index of the GOList entry now shown; ShowID hides this one first, so it must be a valid
	/// index before any ShowID call.
	/// </summary>
	private int _currentID;
	private int _currentID1;
	public Canvas playAreaCan,chooseCarCan;
	public Animation camAnim;
	public Animator bus1Animator,bus2Animator;
	public GameObject map;
	bool chooseBusAnim;
	void Start()
	{
		GameObject go = GameObject.Find("ForSound");
		SoundObject = go.GetComponent<BGSound> ();
		int a = PlayerPrefs.GetInt ("Direct");
		if (a == 1) {
			inDirect ();
		} else {
			setDirect();
		}

	}
	public void inDirect()
	{
		chooseBusAnim = true;
		playAreaCan.enabled = false;
		chooseCarCan.enabled = true;
		PlayerPrefs.SetInt ("load", 1);
	
		// Reset before ShowID(0) so the entry ShowID hides is in range, and saved at once so
		// setDirect finds a choice.
		_currentID = 0;
		PlayerPrefs.SetInt ("selectedCar", _currentID);
		
		foreach(GameObject GO in GOList)
			GO.SetActive(false);
		
		ShowID(0);
		StartCoroutine (corutainAnimation ());

		
	}
	void ShowID(int ID)
	{
		// Wraps around: with three entries, -1 becomes 2 and 3 becomes 0.
		if(ID < 0)
			ID = GOList.Length - 1;
		else if(ID > GOList.Length - 1)
			ID = 0;
		
		GOList[_currentID].SetActive(false);
		_currentID = ID;
		GOList[_currentID].transform.position = new Vector3 (GOList[_currentID].transform.position.x, 0.47f, GOList[_currentID].transform.position.z);
		GOList[_currentID].SetActive(true);
	}
	public	void getLeftHit()
	{
		SoundObject.clickSound ();
		ShowPrevious ();
		// Saved after the move so setDirect and goDirect read the new choice.
		PlayerPrefs.SetInt ("selectedCar", _currentID);
	}
	public void getRightHit()
	{
		SoundObject.clickSound();

		ShowNext();
		PlayerPrefs.SetInt ("selectedCar", _currentID);
	}
	
	void ShowNext()
	{
	
		_currentID1++;
		ShowID(_currentID + 1);
	}
	void ShowPrevious()
	{
		_currentID1--;
		ShowID(_currentID - 1);
	}
	public	void getPlayHit()
	{
		
		GameObject go = GameObject.Find("ForAdd");
		if(go)
		{
			GoogleMobileAdsDemoScript appScript = go.GetComponent<GoogleMobileAdsDemoScript>();		
			if(appScript)
				appScript.HideBannerAds();
		}
		setDirect ();
		SoundObject.clickSound ();
		SoundObject.LetsPlaySound ();
	}
	void setDirect()
	{

		foreach(GameObject GO in GOList)
			GO.SetActive(false);
		
		
		// PlayerPrefs.GetInt gives 0 when the key was never stored, so GOList needs at least one
		// entry.
		int currentID = PlayerPrefs.GetInt("selectedCar");
		GOList[currentID].SetActive(true);
		
		camAnim.Stop ();
		map.SetActive (true);
		GameObject mainCamera = GameObject.Find ("Main Camera");
		// goDirect yields before doing anything, so the camera setup below finishes before it
		// starts the vehicle 0.2 seconds later.
		StartCoroutine ("goDirect");
		
		SteeringWheel SMCSharp = mainCamera.GetComponent<SteeringWheel> ();
		carcamcsharp CCSharp = mainCamera.GetComponent<carcamcsharp> ();
		PlayArea PASharp = mainCamera.GetComponent<PlayArea> ();
		
		SMCSharp.assignEvent ();
		CCSharp.findCar ();
		
		CCSharp.getStarted = true;
		SMCSharp.getStarted = true;
		PASharp.getStarted = true;
		// Clearing this ends corutainAnimation at its next check, up to 4 seconds later.
		chooseBusAnim = false;		
		chooseCarCan.enabled = false;
		playAreaCan.enabled = true;
		PASharp.setControl ();
		
	}
	
	IEnumerator goDirect()
	{
		yield return new WaitForSeconds(.2f);
		
		// Reads selectedCar again rather than _currentID, so the direct path from Start also uses
		// the stored choice.
		GOList [PlayerPrefs.GetInt ("selectedCar")].GetComponent<BusDrive> ().getStarted = true;  
		GOList [PlayerPrefs.GetInt ("selectedCar")].GetComponent<BusDrive> ().setPosition ();
		
		GameObject mapCam = GameObject.Find ("MapCam");
		
		MapCamera MC = mapCam.GetComponent<MapCamera>();
		
		MC.getStarted = true;
		MC.setMap ();
		
	}

	public void WatchVideoToTruck()
	{
		PlayerPrefs.SetInt ("MILAN", _currentID);
		StartCoroutine ("checkInternetConnectionForTruck");
	}
	IEnumerator checkInternetConnectionForTruck()
	{
		// A request that ends with a null error counts as being online; only then is showIV called
		// on the ForAdd object.
		WWW www = new WWW("http://google.com");
		yield return www;
		if(www.error == null)
		{
			
			GameObject go = GameObject.Find("ForAdd");		
			if(go)
			{
				go.GetComponent<GoogleMobileAdsDemoScript>().showIV();
			}
		}		
	}
	IEnumerator corutainAnimation()
	{
		yield return new WaitForSeconds(0.0f);
		// Picks a new eye state every 4 seconds while chooseBusAnim stays true.
		while (chooseBusAnim) {
			
			playAnimation();
			yield return new WaitForSeconds(4f);
		}
	}
	void playAnimation()
	{
		if (_currentID == 0) {
			// Each value from 1 to 4 turns on exactly one of the four eye flags and clears the
			// other three.
			int milan = UnityEngine.Random.Range (1, 5);
			if(milan == 5)
				milan = 4;

			if (milan == 1) {
				bus1Animator.SetBool ("isEyeBlinking", true);
				bus1Animator.SetBool ("isEyeLeft", false);
				bus1Animator.SetBool ("isEyeRight", false);
				bus1Animator.SetBool ("isEyeRound", false);
			} else if (milan == 2) {
				bus1Animator.SetBool ("isEyeBlinking", false);
				bus1Animator.SetBool ("isEyeLeft", true);
				bus1Animator.SetBool ("isEyeRight", false);
				bus1Animator.SetBool ("isEyeRound", false);
			} else if (milan == 3) {
				bus1Animator.SetBool ("isEyeBlinking", false);
				bus1Animator.SetBool ("isEyeLeft", false);
				bus1Animator.SetBool ("isEyeRight", true);
				bus1Animator.SetBool ("isEyeRound", false);
			} 
			else 
			{
				bus1Animator.SetBool ("isEyeBlinking", false);
				bus1Animator.SetBool ("isEyeLeft", false);
				bus1Animator.SetBool ("isEyeRight", false);
				bus1Animator.SetBool ("isEyeRound", true);
			}
		} else if (_currentID == 1) {
			int milan = UnityEngine.Random.Range (1, 5);
			if(milan == 5)
				milan = 4;
			if (milan == 1) {
				bus2Animator.SetBool ("isEyeBlinking", true);
				bus2Animator.SetBool ("isEyeLeft", false);
				bus2Animator.SetBool ("isEyeRight", false);
				bus2Animator.SetBool ("isEyeRound", false);
			} else if (milan == 2) {
				bus2Animator.SetBool ("isEyeBlinking", false);
				bus2Animator.SetBool ("isEyeLeft", true);
				bus2Animator.SetBool ("isEyeRight", false);
				bus2Animator.SetBool ("isEyeRound", false);
			} else if (milan == 3) {
				bus2Animator.SetBool ("isEyeBlinking", false);
				bus2Animator.SetBool ("isEyeLeft", false);
				bus2Animator.SetBool ("isEyeRight", true);
				bus2Animator.SetBool ("isEyeRound", false);
			} 
			else 
			{
				bus2Animator.SetBool ("isEyeBlinking", false);
				bus2Animator.SetBool ("isEyeLeft", false);
				bus2Animator.SetBool ("isEyeRight", false);
				bus2Animator.SetBool ("isEyeRound", true);
			}
			
		}
	}
}
