using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The bus scene's round on "Main Camera": the level clock, the control panel, parking at the
/// passenger stops, and the level-complete and game-over screens.
/// </summary>
public class PlayArea : MonoBehaviour
{
	// Static, so it outlives a scene; Start sets it and a pedestrian's death clears it.
	public static bool forTimer;
	public bool getStarted;
	public Text timeText;
	float seconds;

	// Tilt, buttons, wheel and joystick, in the order of PlayerPrefs "Control" 1 to 4.
	public GameObject[] controls;

	public bool park;
	public GameObject parkingbarshow;
	public Scrollbar parkingBar;
	public int health, b;
	public bool pickUpDropBool;
	public GameObject pickUpPoint, dropPoint;

	public Canvas levelComplete, gameOver;
	public RawImage starImage;
	public Texture threeStar, twoStar, oneStar;
	public bool oneTimeComplete = true, oneTimeGameover = true;

	void Start ()
	{
		forTimer = true;
		levelComplete.enabled = false;
		gameOver.enabled = false;
	}

	void Update ()
	{
		if (getStarted && forTimer) {
			seconds += Time.deltaTime;
			timeText.text = "" + (int)seconds;
		}
		// BusDrive zeroes b when the bus moves, so each stop fills the bar once.
		if (park && b == 0) {
			b = 1;
			StartCoroutine ("ptimer");
		}
	}

	public void setControl ()
	{
		int control = PlayerPrefs.GetInt ("Control");
		for (int i = 0; i < controls.Length; i++)
			controls [i].SetActive (i == control - 1);
	}

	/// <summary>
	/// Fills the parking bar in one second; when full, the passenger boards at a pickup zone or
	/// gets off at a drop zone.
	/// </summary>
	IEnumerator ptimer ()
	{
		while (health < 100) {
			yield return new WaitForSeconds (0.1f);
			health += 10;
			parkingBar.size = health / 100f;
		}
		if (pickUpDropBool) {
			pickUpPoint.SetActive (false);
			dropPoint.SetActive (true);
		} else {
			dropPoint.SetActive (false);
		}
		parkingbarshow.SetActive (false);
	}

	// The bus stands in a finish or checkpoint zone: the time taken is fixed there.
	public void CTT ()
	{
		forTimer = false;
	}

	/// <summary>
	/// Stars from the life bar, each hit taking 0.22: above 0.66 three, above 0.33 two, else one.
	/// Saved stars are never lowered, and the unlock stops at the tenth level.
	/// </summary>
	public void gameComplete ()
	{
		if (!oneTimeComplete)
			return;
		oneTimeComplete = false;
		forTimer = false;
		float life = GameObject.FindWithTag ("Bus").GetComponent<BusDrive> ().lifeScroll.size;
		int stars = life > 0.66f ? 3 : life > 0.33f ? 2 : 1;
		int level = PlayerPrefs.GetInt ("Level");
		if (stars > PlayerPrefs.GetInt ("starLevel" + level))
			PlayerPrefs.SetInt ("starLevel" + level, stars);
		if (level < 10 && level + 1 > PlayerPrefs.GetInt ("unlockLevel"))
			PlayerPrefs.SetInt ("unlockLevel", level + 1);
		levelComplete.enabled = true;
		starImage.texture = stars == 3 ? threeStar : stars == 2 ? twoStar : oneStar;
	}

	public void GameOverCall ()
	{
		if (!oneTimeGameover)
			return;
		oneTimeGameover = false;
		forTimer = false;
		gameOver.enabled = true;
	}
}
