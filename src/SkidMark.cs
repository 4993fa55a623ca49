/*
 * Shows the skid mark object only while the rear wheel touches the ground, the Bus-tagged
 * BusDrive's speed is at least 7, and its currentsteer is above 6 or below -6. In every other case
 * the object is hidden.
 */
using UnityEngine;

public class SkidMark : MonoBehaviour {
    public GameObject SkidMarkPrefab; 
    public WheelCollider RearWheel;
    private WheelHit WheelHit1;
    private bool checkSkid;
    GameObject findCar;
    private BusDrive bus;
    // Use this for initialization

	void Start () {
        SkidMarkPrefab.gameObject.SetActive(false);
        // Looks up the first object tagged Bus once, at start. Its BusDrive supplies speed and
        // currentsteer every frame.
        findCar = GameObject.FindWithTag("Bus");
        if (findCar)
        {
            bus = findCar.GetComponent<BusDrive>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // GetGroundHit reports whether the wheel currently touches a collider. The hit data itself
        // is not used.
        if (RearWheel.GetGroundHit(out WheelHit1) == true)
        {
            checkSkid = true; 
        }
        else
        {
            checkSkid = false; 
        }

        if (checkSkid == false)
        {
            SkidMarkPrefab.gameObject.SetActive(false); 
        }
        else
        {
            if (bus.speed >= 7)
            {
                // Only a steer beyond 6 in either direction shows the marks. For example,
                // currentsteer -8 shows them and 4 hides them.
                if (bus.currentsteer > 6 || bus.currentsteer < -6)
                {
                    if (checkSkid == true)
                    {
                        SkidMarkPrefab.gameObject.SetActive(true);
                    }
                    else
                    {
                        SkidMarkPrefab.gameObject.SetActive(false);
                    }
                }
                else if (bus.currentsteer < 6 || bus.currentsteer > -6)
                {
                    SkidMarkPrefab.gameObject.SetActive(false);
                }
                else
                {
                    SkidMarkPrefab.gameObject.SetActive(false);
                }
            }
            else
            {
                SkidMarkPrefab.gameObject.SetActive(false);
            }
        }
	}
}
