/*
 * Drives a car with wheel colliders along a loop of waypoints taken from the children of
 * pathGroup. Each frame it steers the front wheels toward the current waypoint and applies rear
 * motor torque or brake to hold a speed cap. Update drives only while Runnable is true, and
 * trigger contacts with AICharacter- or Bus-tagged objects clear it until every one of them has
 * left. A coroutine started in Start checks at intervals whether the car has stopped moving and
 * then calls ResetMe. Start has to build the path in GetPath before Update can index it.
 */
using UnityEngine;
using System.Collections.Generic;
using System; 
using System.Collections; 
public class PoliceCar : MonoBehaviour {

	/// <summary>
	/// Found in Start on the object named "ForSound" and used only for the horn when a Bus enters
	/// the trigger.
	/// </summary>
	private BGSound SoundObject; 
	public float speed;
    private float currentSpeed1;
    private float currentSpeed;
    public float maxTroque = 10f;
    private float topSpeed=10f;
    private float decellarationSpeed=50f;
    public Vector3 centerofMass1;
    public Rigidbody MyCarRB; 
    /// <summary>
    /// Index into path of the waypoint being steered toward. It starts at 1 and wraps back to 1,
    /// because path[0] is pathGroup's own Transform, which GetComponentsInChildren returns along
    /// with the children.
    /// </summary>
    public int curentObj=1;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
    private float maxsteer = 50f;
    private float ResetTime=5f;
    public List<Transform> path; 
    public Transform pathGroup;
    /// <summary>
    /// While true, ResetMe does nothing. Start sets it to false.
    /// </summary>
    public bool AheadPlayer; 
    public float UserSteer; 
    private Vector3 MyLastPosition;
    public Transform[] path_objs; 

    private double x;
    private double x1;
    /// <summary>
    /// Count of AICharacter or Bus objects currently inside the trigger, which decides when
    /// Runnable turns true again.
    /// </summary>
    private int inside;
    public bool Runnable; 
	void Start () {
        GameObject Sounder = GameObject.Find("ForSound");
        SoundObject = Sounder.GetComponent<BGSound>();

        Runnable = true; 
        MyCarRB.centerOfMass = centerofMass1;
        GetPath(); 
        AheadPlayer = false; 
        // Seeds the first stuck check in AccidentCheck.
        MyLastPosition = transform.position;
        // Started by name, so it can also be stopped by name.
        StartCoroutine("AccidentCheck");
	}
	
	// Update is called once per frame
	void Update () {

        if (Runnable == true)
        {
            // Releases the hold brakes from the stopped branch. RunJeep may set the rear brakes
            // again in the same frame.
            RearLeftWheel.brakeTorque = 0;
            RearRightWheel.brakeTorque = 0;
            FrontLeftWheel.brakeTorque = 0;
            FrontRightWheel.brakeTorque = 0;



            GetSteer();
            RunJeep();
        }
        else if (Runnable == false)
        {
            // Very large brake torque on all four wheels holds the car in place while it is not
            // runnable.
            FrontLeftWheel.brakeTorque = 50000f;
            FrontRightWheel.brakeTorque = 50000f;
            RearLeftWheel.brakeTorque = 50000f;
            RearRightWheel.brakeTorque = 50000f; 
        }

	}

	//car path 
	void GetPath()
	{
		path_objs = pathGroup.GetComponentsInChildren<Transform> ();
		path = new List<Transform>();
		
		foreach (Transform path_obj in path_objs)
		{
			if(path_obj != transform)
			{
				path.Add(path_obj);  
			}
		}
	}
     
    void GetSteer()
    {
		
        // The target is lifted to the car's own height, so only the horizontal offset counts. In
        // local space x is the sideways offset.
        Vector3 Spath = transform.InverseTransformPoint(new Vector3(path[curentObj].position.x, transform.position.y, path[curentObj].position.z));
        // x divided by the distance lies between -1 and 1, so the steer angle stays within plus or
        // minus maxsteer. For a target 3 to the right and 4 ahead: 3 / 5 = 0.6, so the steer angle
        // is 30.
        float newSteer = maxsteer * (Spath.x / Spath.magnitude);
        FrontLeftWheel.steerAngle = newSteer;
        FrontRightWheel.steerAngle = newSteer;
        // Within 0.2 units the car moves on to the next waypoint. Past the end of the list, the
        // index wraps to 1.
        if(Spath.magnitude <= 0.2f)
        {
            curentObj++;
        }
        if (curentObj >= path.Count)
        {
            curentObj = 1;
        }
        
        // Near a waypoint (5 units or less) the speed cap drops to 10, otherwise it is 15.
        if (Spath.magnitude <= 5f)
        {
            topSpeed = 10f;
        }
        else
        {
                topSpeed = 15f;
        }
	}
    void RunJeep()
    {
        // Velocity magnitude times 3.6 (metres per second to kilometres per hour), compared
        // against topSpeed.
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        if (speed <= topSpeed)
        {
            RearLeftWheel.motorTorque = maxTroque;
            RearRightWheel.motorTorque = maxTroque;
            RearLeftWheel.brakeTorque = 0f;
            RearRightWheel.brakeTorque = 0f;
        }
        else
        {
            // Above the cap, a small reverse torque plus decellarationSpeed brake on the rear
            // wheels slow the car.
            RearLeftWheel.motorTorque = -1f;
            RearRightWheel.motorTorque = -1f;
            RearLeftWheel.brakeTorque = decellarationSpeed;
            RearRightWheel.brakeTorque = decellarationSpeed;
        }
    }
    public void ResetMe()
    {

        // Teleports the car to a fixed pose chosen by its exact object name and restarts at
        // waypoint 1. Objects with any other name are left as they are.
        if (AheadPlayer == false)
        {
            if (gameObject.name== "taxi 1_1")
            {
                transform.position = new Vector3(-13.86f, 0.5f, 6.38f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_2")
            {
                transform.position = new Vector3(-3.78f, 0.28f, -0.62f);
                transform.rotation = Quaternion.Euler(0, 90, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_3")
            {
                transform.position = new Vector3(9.09f, 0.27f, -23.82f);
                transform.rotation = Quaternion.Euler(0, 180, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_4")
            {
                transform.position = new Vector3(34.2f, 0.44f, 2.25f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_5")
            {
                transform.position = new Vector3(28.6f, 0.32f, -13.83f);
                transform.rotation = Quaternion.Euler(0, 270, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_6")
            {
                transform.position = new Vector3(-21.41f, 0.31f, -37.73f);
                transform.rotation = Quaternion.Euler(0, 270, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_7")
            {
                transform.position = new Vector3(10.91f, 0.31f, 37.73f);
                transform.rotation = Quaternion.Euler(0, 90, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_8")
            {
                transform.position = new Vector3(-24.26f, 0.31f, -0.625f);
                transform.rotation = Quaternion.Euler(0, 90, 0);
                curentObj = 1;
            }
            else if (gameObject.name == "taxi 1_9")
            {
                transform.position = new Vector3(-42.59f, 0.31f, 11.39f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                curentObj = 1;
            }
        }
    }
    IEnumerator AccidentCheck()
    {
        while (true)
        {
            // Every ResetTime seconds the x and z positions are compared, rounded to 2 decimals.
            // For example, 12.344 and 12.336 both become 12.34 and count as stuck.
            yield return new WaitForSeconds(ResetTime);
            x = System.Math.Round(transform.localPosition.x, 2);
            x1 = System.Math.Round(MyLastPosition.x, 2);
            if (x == x1 && System.Math.Round(transform.localPosition.z, 2) == System.Math.Round(MyLastPosition.z, 2))
            {
                ResetMe();
            }
            // The new sample is stored after each check, so every comparison is against the
            // position from one interval earlier. The loop never ends on its own.
            MyLastPosition = transform.localPosition;

        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Each entering AICharacter or Bus adds one to inside and stops the car. A Bus also sounds
        // the horn.
        if (other.gameObject.tag == "AICharacter")
        {
            inside++;
            Runnable = false;
        }
        if (other.gameObject.tag == "Bus" )
        {
            inside++;
            Runnable = false;
        }
        if (other.gameObject.tag == "Bus" )
        {
            SoundObject.HornSound(); 
        }
    }
    /// <summary>
    /// Driving resumes once the last tagged object has left the trigger.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "AICharacter")
        {
            // The count is decremented first and then compared. With two objects inside, one
            // leaving gives 1, so the car stays stopped.
            Runnable = --inside <= 0;
        }

        if (other.gameObject.tag == "Bus" )
        {
            Runnable = --inside <= 0;
        }
    }
}
