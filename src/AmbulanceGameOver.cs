/*
 * When a collider tagged "Bus" hits this object, the idle animation coroutine and clips are
 * stopped, the "Deth" clip plays, and two static flags are set. The game-over call on the Main
 * Camera's PlayArea waits until the coroutine resumes.
 */
using UnityEngine;
using System.Collections;

public class AmbulanceGameOver : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Bus") {


			StopCoroutine ("changeAnimation");
			GetComponent<Animation> ().Stop ("Idle");
			GetComponent<Animation> ().Stop ("Walving");

			GetComponent<Animation> ().Play ("Deth");
			BusDrive.enableCameraFrontSide = true;
			PlayArea.forTimer = false;
			StartCoroutine ("dethCall");


		}
	}

	IEnumerator dethCall()
	{
		yield return new WaitForSeconds (0f);
		GameObject go = GameObject.Find ("Main Camera");
		PlayArea PA = go.GetComponent<PlayArea> ();
		PA.GameOverCall ();
	}

}
