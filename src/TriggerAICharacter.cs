using UnityEngine;

/// <summary>
/// Trigger volume near a pedestrian. While an AI car or the user car is inside, the pedestrian
/// idles and its AccidentCheck is paused. Once the last one has left it walks again.
/// </summary>
public class TriggerAICharacter : MonoBehaviour {
    public GameObject AICharcterObject; 
    int carsInside;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        CharacterWalking MCScript = AICharcterObject.GetComponent<CharacterWalking>();
        if (other.gameObject.tag == "AICAR")
        {
            carsInside++;
            MCScript.Walk = false;
            MCScript.GetComponent<Animation>().Stop("C1"); 
            MCScript.GetComponent<Animation>().Play("Idle");
            // Stopping by string only affects coroutines that were started by string name.
            MCScript.StopCoroutine("AccidentCheck"); 
        }
        else if (other.gameObject.tag == "UserCar")
        {
            carsInside++;
            MCScript.Walk = false;
            MCScript.GetComponent<Animation>().Stop("C1");
            MCScript.GetComponent<Animation>().Play("Idle");
            MCScript.StopCoroutine("AccidentCheck");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        CharacterWalking MCScript = AICharcterObject.GetComponent<CharacterWalking>();
        if (other.gameObject.tag == "AICAR")
        {
            if (--carsInside > 0)
                return;
            MCScript.Walk = true;
            MCScript.GetComponent<Animation>().Stop("Idle");
            MCScript.GetComponent<Animation>().Play("C1");
            MCScript.StartCoroutine("AccidentCheck"); 
        }
        else if (other.gameObject.tag == "UserCar")
        {
            if (--carsInside > 0)
                return;
            MCScript.Walk = true;
            MCScript.GetComponent<Animation>().Stop("Idle");
            MCScript.GetComponent<Animation>().Play("C1");
            MCScript.StartCoroutine("AccidentCheck");
        }
    }
}
