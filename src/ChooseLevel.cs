/*
 * Drives the level-select screen. On start it sets up sound and first-run prefs, then uses the
 * stored unlock count to hide locks, set star textures and perhaps show the rate prompt. The
 * buttons load only unlocked levels.
 */
using UnityEngine;

using UnityEngine.UI;

public class ChooseLevel : MonoBehaviour 
{
	BGSound SoundObject;

	public RawImage[] lockS;
	public RawImage[] starS;
	public Texture threeStar, twoStar, oneStar, zeroStar;

	int tempUnlock ;

	public Canvas rateUsCan;

	void Start()
	{
			

		Time.timeScale = 1;
		rateUsCan.enabled = false;

		GameObject GO = GameObject.Find ("ForSound");
		SoundObject = GO.GetComponent<BGSound> ();

		if (PlayerPrefs.GetInt ("Sfun") == 1) {
			SoundObject.playAreaStop();
			SoundObject.backgrndOn ();
		}


		PlayerPrefs.SetInt ("Direct", 1);
		// An unset key reads as 0, so these defaults are written only once: level 1 is unlocked
		// and the rate prompt threshold starts at 3.
		if(PlayerPrefs.GetInt("new123") == 0)
		{
			PlayerPrefs.SetInt ("ForRateUs", 3);
			PlayerPrefs.SetInt ("unlockLevel", 1);
			PlayerPrefs.SetInt ("new123", 123);
		}
		tempUnlock = PlayerPrefs.GetInt ("unlockLevel");

		levelUnlock ();
		setStar();

		rateUsFunction ();

	}



	void rateUsFunction() 
	{
		int PrefRateVal = PlayerPrefs.GetInt ("ForRateUs");

		// For example, with threshold 3 and three levels unlocked, the prompt shows and the
		// threshold becomes 6, so it returns only after three more unlocks.
		if (tempUnlock >= PrefRateVal)
		{
			rateUsCan.enabled = true;
			PlayerPrefs.SetInt ("ForRateUs", PrefRateVal + 3);
		}
	}



	public void levelUnlock()
	{
		// tempUnlock indexes lockS and starS directly, so it must not exceed either array's
		// length.
		for (int star = 0; star < tempUnlock; star++) 
		{
			lockS [star].enabled = false;
		}
	}


	void setStar()
	{
		for (int star = 0; star < tempUnlock; star++) 
		{
			// Keys are 1-based, so index 0 reads starLevel1. Any value outside 1 to 3, including
			// an unset key, shows zeroStar.
			int rate = PlayerPrefs.GetInt ("starLevel" + (star + 1));
			if (rate == 3)
				starS [star].texture = threeStar;
			else if (rate == 2)
				starS [star].texture = twoStar;
			else if (rate == 1)
				starS [star].texture = oneStar;
			else
				starS [star].texture = zeroStar;

		}
	}




	public void Level1()
	{
		goNextScene (1);
	}
	public void Level2()
	{			
		// Each LevelN handler needs at least N unlocked levels. Level1 has no check because first
		// run unlocks one level.
		if (tempUnlock >= 2) 
		{
			goNextScene (2);
		}

	}
	public void Level3()
	{
		if (tempUnlock >= 3) 
		{
			goNextScene (3);
		}
	}
	public void Level4()
	{
		if (tempUnlock >= 4) 
		{
			goNextScene (4);
		}

	}
	public void Level5()
	{
		if (tempUnlock >= 5) 
		{
			goNextScene (5);
		}

	}
	public void Level6()
	{
		if (tempUnlock >= 6) 
		{
			goNextScene (6);
		}
	}

	public void Level7()
	{
		if (tempUnlock >= 7) 
		{
			goNextScene (7);
		}	
	}

	public void Level8()
	{
		if (tempUnlock >= 8) 
		{
			goNextScene (8);
		}	
	}
	public void Level9()
	{
		if (tempUnlock >= 9) 
		{
			goNextScene (9);
		}
	}
	public void Level10()
	{
		if (tempUnlock >= 10) 
		{
			goNextScene (10);
		}

	}


	void goNextScene(int l)
	{
		SoundObject.clickSound();
		// The choice is stored under "Level" before switching to the Loading scene, whose script
		// then loads playarea1.
		PlayerPrefs.SetInt ("Level", l);
		Application.LoadLevel ("Loading");
	}


	public void backClick()
	{
		GameObject GOadd = GameObject.Find ("ForAdd");
		// The ad object is optional, and its interstitial shows only if it has finished loading.
		if (GOadd) 
		{
			GoogleMobileAdsDemoScript cont = GOadd.GetComponent<GoogleMobileAdsDemoScript> ();
			if(cont)
			cont.showI ();
		}
	
		SoundObject.clickSound ();
		Application.LoadLevel ("controller1");
	
	}

	public void rateClose()
	{
		SoundObject.clickSound ();
		rateUsCan.enabled = false;
	}
	public void rateClick()
	{
		SoundObject.clickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.dalnemex.crazyambulancecityracer3d");
	}
}
