using UnityEngine;

/// <summary>
/// All of the game's sounds, on the "ForSound" object that lives across scenes. Nothing plays while
/// "CityTruck_Sound" is 0.
/// </summary>
public class BGSound : MonoBehaviour
{
	public AudioSource click, backgrnd, playArea, letsPlay, woho, horn, ouch, lightHit, water;

	private static BGSound instance = null;

	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	bool soundOn()
	{
		return PlayerPrefs.GetInt ("CityTruck_Sound") != 0;
	}

	void play(AudioSource source)
	{
		if (soundOn ())
			source.Play ();
	}

	public void clickSound() { play (click); }
	public void wohoSound() { play (woho); }
	public void HornSound() { play (horn); }
	public void OuchSound() { play (ouch); }
	public void LightSound() { play (lightHit); }
	public void WaterSoundOn() { play (water); }
	public void WaterSoundOff() { water.Stop (); }

	public void backgrndOn()
	{
		if (!backgrnd.isPlaying)
			play (backgrnd);
	}

	public void backgrndOff() { backgrnd.Stop (); }

	public void playAreaStop() { playArea.Stop (); }

	/// <summary>
	/// The menu music gives way to the play-area music; "Sfun" tells ChooseLevel to switch back.
	/// </summary>
	public void LetsPlaySound()
	{
		play (letsPlay);
		backgrnd.Stop ();
		play (playArea);
		PlayerPrefs.SetInt ("Sfun", 1);
	}
}
