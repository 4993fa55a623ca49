using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A pedestrian walking round the child points of its path group. TriggerAICharacter stops it for
/// cars by clearing Walk and pausing AccidentCheck.
/// </summary>
public class CharacterWalking : MonoBehaviour
{
	public bool Walk = true;
	public float walkSpeed = 1.2f;
	public Transform pathGroup;
	public int curentObj = 1;
	List<Transform> path;
	Vector3 lastPosition;

	void Start ()
	{
		// Read as PoliceCar reads its path: path[0] is the group root, so the points start at 1.
		path = new List<Transform> ();
		foreach (Transform path_obj in pathGroup.GetComponentsInChildren<Transform> ())
		{
			if (path_obj != transform)
				path.Add (path_obj);
		}
		lastPosition = transform.position;
		StartCoroutine ("AccidentCheck");
	}

	void Update ()
	{
		if (!Walk)
			return;
		Vector3 target = path [curentObj].position;
		transform.position = Vector3.MoveTowards (transform.position, target, walkSpeed * Time.deltaTime);
		if (transform.position == target)
		{
			curentObj++;
			if (curentObj >= path.Count)
				curentObj = 1;
		}
		transform.LookAt (path [curentObj]);
	}

	/// <summary>
	/// Every three seconds: a pedestrian that should walk but has not moved is put back on its path,
	/// at the point it was walking to.
	/// </summary>
	IEnumerator AccidentCheck ()
	{
		while (true)
		{
			yield return new WaitForSeconds (3f);
			if (Walk && transform.position == lastPosition)
				transform.position = path [curentObj].position;
			lastPosition = transform.position;
		}
	}
}
