using UnityEngine;

public class Loading : MonoBehaviour 
{
	// Use this for initialization

	void Start () {

		// Loads the play scene as soon as this scene starts.
		Application.LoadLevel ("playarea1");
	}
}
