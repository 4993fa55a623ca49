/*
 * Drives a wheeled car from touch buttons or arrow keys and runs its in-game HUD. Start reads the
 * chosen car and atmosphere from PlayerPrefs to set camera offsets, lights, sky, weather and snow
 * materials, then starts a fuel coroutine that drains the energy bar once a second. Update calls
 * movecar every frame, which turns the input flags (forCheck and revCheck from the pedal handlers,
 * brake, boosEnable and the public leftCheck and rightCheck) into motor, brake and steering values
 * on the four WheelColliders. OnGUI draws a speedometer from the speed movecar stores, while the
 * other handlers swap canvases, blink lights, pause via Time.timeScale, cycle cameras and load
 * scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class p_cardrive : MonoBehaviour
{
    /// <summary>
    /// Main is the driving HUD; the handlers below switch it and the pause, no-fuel, no-internet
    /// and game-over overlays on and off.
    /// </summary>
    public Canvas Main;
    public Canvas pause1;
    public Canvas noFuel;
    public Canvas nointernet;

    public Canvas gameover;
    public Camera maincamera;
    public Camera cam2;
    public Rigidbody rb;

    public Vector3 centerofmass1;
    public float speed;
    /// <summary>
    /// Same units as speed (velocity magnitude times 3.6, so km/h if one unit is a metre); movecar
    /// cuts drive above it and OnGUI uses it as the dial's full scale.
    /// </summary>
    public int topSpeed = 50;
    public float maxTroque = 300f;
    public float revMaxTroque = 150f;
    public float decellarationSpeed = 10f;
    public float brakeTroque = 100f;
    /// <summary>
    /// True makes the accelerator button drive forward, false makes it drive in reverse;
    /// ReverseClick flips it.
    /// </summary>
    public bool changeaccelerator = true;
    /// <summary>
    /// When set, movecar skips pedal input and drives the rear wheels toward topSpeed by itself.
    /// </summary>
    public bool boosEnable;
    float currentsteer1 = 0.02f;
    /// <summary>
    /// Copied into both front steerAngle values while leftCheck or rightCheck is set, so its sign
    /// alone picks the direction; movecar zeroes it when neither is set.
    /// </summary>
    public float currentsteer;
    public float speedFactor;
    public float currentSpeed;
    private bool forCheck,revCheck;
    public bool leftCheck, rightCheck;
    public bool brake;
    /// <summary>
    /// Boosts left; BusterStart spends one per press and shows the count in tt1.
    /// </summary>
    public int BUSTERPOWER = 2;
    public int s;
    /// <summary>
    /// Camera cycle state for cameraSet, stepping 0, 1, 2 and back to 0.
    /// </summary>
    public int g;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
    public Text tt1;
    public ParticleSystem leftside;
    public ParticleSystem rightside;
    public GameObject dhuvadoleft;
    public GameObject dhuvadoright;

    public Light backleft, backright;

    public Light indicatorleft, indicatorright;

    public Light headleft, headright;

    public Light sun,night;

    public RawImage sirenoff;

    public Texture s1;

    public Texture s2;
    /// <summary>
    /// Button state indices for the indicators, hazard and headlights: 0 means off and 1 means on;
    /// each handler flips its index and swaps the button texture.
    /// </summary>
    int sirenindex = 0;
    public RawImage rightindi;
    public Texture r1;

    public Texture r2;
    int sirenindex2 = 0;
    public RawImage parking;
    public Texture p1;

    public Texture p2;
    int parkingindex = 0;
    public RawImage headlight;
    public Texture h1;

    public Texture h2;
    int headlightindex = 0;
    public Text speed_txt;
    public Texture speedometerdial;
    public Texture speedometerpointer;
    private Vector2 pivotpoint;
    public RawImage geer;
    float y;

    /// <summary>
    /// Starts full at 100 and falls by value on each Energy1 tick; EnergyBar.size is health / 100.
    /// </summary>
    public float health = 100f;
    public float value = 0.5f;

    Vector2 resolution;
    /// <summary>
    /// Gates the fuel drain in Energy1 and is cleared when fuel runs out, so the drain does not run
    /// again.
    /// </summary>
    public bool oneTimeCall = true;
    public bool timerOnOff = true;
    public int doubleclickk = 1;
    /// <summary>
    /// Controls whether OnGUI draws the speedometer; overlays clear it and resume sets it again.
    /// </summary>
    public bool speedovisible = true;

    float x1, y1;
    public RectTransform parentsize;

    public Scrollbar EnergyBar;
    public int i = 0, j = 0;
    Shader transparent;
    Shader transparent1;
    public Material nightsky;
    public Material daysky;
    public Material snowmaterial;
    public Material daysnowsky;
    public Material nightrainsky;
    public GameObject snow;
    public ParticleSystem rain;
    public GameObject fog;
    public Button rate;
    public Button dclick;
    public Button rfuel;


    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved the car takes the
        // last camera branch and the world takes atmosphere 0.
        int selectedvendor = PlayerPrefs.GetInt("selectedCar");
        GameObject cam1 = GameObject.Find("Main Camera");
        // Follow-camera offsets per car id: 3 gets one setting, 6 and 7 a higher and farther one,
        // every other id a low and close one; cameraSet repeats these numbers to return to this
        // view.
        carcamcsharp c1 = cam1.GetComponent<carcamcsharp>();
        if (selectedvendor == 3)
        {
            c1.height = 0.7f;
            c1.distance = 2.3f;

        }

        else if (selectedvendor == 6 || selectedvendor == 7)
        {
            c1.height = 1f;
            c1.distance = 3.8f;
        }
        else
        {
            c1.height = 0.4f;
            c1.distance = 1.6f;
        }
        // Begins with only the driving HUD and the main camera active.
        Main.enabled = true;
        noFuel.enabled = false;
        pause1.enabled = false;
        cam2.enabled = false;
        gameover.enabled = false;
        maincamera.enabled = true;
        nointernet.enabled = false;
        StartCoroutine(Energy1());
        tt1.text = "" + BUSTERPOWER;
        // Replaces the Rigidbody's automatically computed centre of mass with the inspector value.
        rb.centerOfMass = centerofmass1;
        // Boost exhaust, brake and indicator lights and the two pedal-held objects all start off;
        // the touch handlers turn them on.
        rightside.Stop();
        leftside.Stop();
        backleft.enabled = false;
        backright.enabled = false;
        indicatorleft.enabled = false;
        indicatorright.enabled = false;
        dhuvadoleft.SetActive(false);
        dhuvadoright.SetActive(false);
        // Values 0 to 3 are day settings and 4 to 7 night ones, each group ordered clear, rain,
        // fog, snow; any other value leaves lights, sky and weather as placed in the scene.
        int atmosphere = PlayerPrefs.GetInt("atmosphere");
        if (atmosphere == 0 || atmosphere == 1 || atmosphere == 2 || atmosphere == 3)
        {
            night.enabled = false;
            sun.intensity = 0.6f;
            // In daylight every object tagged p gets the Unlit/Texture shader; the night branch
            // leaves their shader as it is.
            GameObject[] poles = GameObject.FindGameObjectsWithTag("p");
            foreach (GameObject c in poles)
            {
                if (c.tag == "p")
                {
                    transparent = Shader.Find("Unlit/Texture");
                    c.GetComponent<Renderer>().material.shader = transparent;
                }
            }
            if (atmosphere == 0)
            {
                RenderSettings.skybox = daysky;

                snow.SetActive(false);
                rain.Stop();
                RenderSettings.fog = false;

            }
            if (atmosphere == 1)
            {
                RenderSettings.skybox = daysky;

                rain.Play();
                snow.SetActive(false);
                RenderSettings.fog = false;

            }
            if (atmosphere == 2)
            {
                RenderSettings.skybox = daysky;
                snow.SetActive(false);
                RenderSettings.fog = true;

                rain.Stop();

            }
            if (atmosphere == 3)
            {
                RenderSettings.skybox = daysnowsky;
                // Snow swaps the material on eleven named ground and hill objects; GameObject.Find
                // returns null for a missing name, and the material assignment below would then
                // throw.
                GameObject c = GameObject.Find("floor");
                GameObject floor1 = GameObject.Find("floor1");
                GameObject c2 = GameObject.Find("floor2");
                GameObject c3 = GameObject.Find("hil1");
                GameObject c4 = GameObject.Find("hil2");
                GameObject c5 = GameObject.Find("hil3");
                GameObject c6 = GameObject.Find("hil4");
                GameObject c7 = GameObject.Find("hil5");
                GameObject c8 = GameObject.Find("hil6");
                GameObject c9 = GameObject.Find("hil7");
                GameObject c10 = GameObject.Find("hil8");
                c.GetComponent<Renderer>().material = snowmaterial;
                floor1.GetComponent<Renderer>().material = snowmaterial;
                c2.GetComponent<Renderer>().material = snowmaterial;
                c3.GetComponent<Renderer>().material = snowmaterial;
                c4.GetComponent<Renderer>().material = snowmaterial;
                c5.GetComponent<Renderer>().material = snowmaterial;
                c6.GetComponent<Renderer>().material = snowmaterial;
                c7.GetComponent<Renderer>().material = snowmaterial;
                c8.GetComponent<Renderer>().material = snowmaterial;
                c9.GetComponent<Renderer>().material = snowmaterial;
                c10.GetComponent<Renderer>().material = snowmaterial;

                // A snowy day dims the sun from 0.6 to 0.4.
                sun.intensity = 0.4f;
                snow.SetActive(true);
                rain.Stop();
                RenderSettings.fog = false;

            }
        }
        if (atmosphere == 4 || atmosphere == 5 || atmosphere == 6 || atmosphere == 7)
        {

            // Night switches the sun light off and lights the scene with the night light at 0.4.
            sun.enabled = false;
            night.intensity = 0.4f;
            if (atmosphere == 4)
            {
                RenderSettings.skybox = nightsky;
                snow.SetActive(false);
                // Only the clear-night case deactivates the fog object; the other cases set
                // RenderSettings.fog alone.
                fog.SetActive(false);
                rain.Stop();
                RenderSettings.fog = false;
            }
            if (atmosphere == 5)
            {
                RenderSettings.skybox = nightrainsky;

                rain.Play();
                snow.SetActive(false);
                RenderSettings.fog = false;
            }
            if (atmosphere == 6)
            {
                RenderSettings.skybox = nightsky;
                snow.SetActive(false);
                rain.Stop();
                RenderSettings.fog = true;

            }
            if (atmosphere == 7)
            {
                // Night snow reuses nightsky and the same material swap as day snow, with no
                // change to light intensity.
                RenderSettings.skybox = nightsky;
                GameObject c = GameObject.Find("floor");
                GameObject floor1 = GameObject.Find("floor1");
                GameObject c2 = GameObject.Find("floor2");
                GameObject c3 = GameObject.Find("hil1");
                GameObject c4 = GameObject.Find("hil2");
                GameObject c5 = GameObject.Find("hil3");
                GameObject c6 = GameObject.Find("hil4");
                GameObject c7 = GameObject.Find("hil5");
                GameObject c8 = GameObject.Find("hil6");
                GameObject c9 = GameObject.Find("hil7");
                GameObject c10 = GameObject.Find("hil8");
                c.GetComponent<Renderer>().material = snowmaterial;
                floor1.GetComponent<Renderer>().material = snowmaterial;
                c2.GetComponent<Renderer>().material = snowmaterial;
                c3.GetComponent<Renderer>().material = snowmaterial;
                c4.GetComponent<Renderer>().material = snowmaterial;
                c5.GetComponent<Renderer>().material = snowmaterial;
                c6.GetComponent<Renderer>().material = snowmaterial;
                c7.GetComponent<Renderer>().material = snowmaterial;
                c8.GetComponent<Renderer>().material = snowmaterial;
                c9.GetComponent<Renderer>().material = snowmaterial;
                c10.GetComponent<Renderer>().material = snowmaterial;
                snow.SetActive(true);
                rain.Stop();
                RenderSettings.fog = false;
            }
        }
    }

    /// <summary>
    /// Fuel timer: each pass adds a tick, waits a second, subtracts value from health and resizes
    /// the bar. With the defaults, the 179th tick leaves health at 100 - 179 × 0.5 = 10.5 and bar
    /// size 0.105, and that is when the no-fuel canvas replaces the HUD.
    /// </summary>
    IEnumerator Energy1()
    {
        while (true)
        {
            // A zero wait yields until the next frame, so while oneTimeCall is false the loop does
            // not spin within a single frame.
            yield return new WaitForSeconds(0f);
            if (oneTimeCall)
            {
                i++;

                yield return new WaitForSeconds(1f);
                health -= value;

                EnergyBar.size = health / 100f;

                // Fuel ends after 179 ticks whatever value is, about three minutes of unpaused
                // play, since WaitForSeconds counts scaled time.
                if (i > 178)
                {
                    speedovisible = false;
                    Main.enabled = false;
                    noFuel.enabled = true;
                    timerOnOff = false;
                    oneTimeCall = false;

                    StopCoroutine("Energy1");
                }
            }
        }
    }
    /// <summary>
    /// Shows the game-over canvas in place of the HUD and no-fuel screen and hides the speedometer.
    /// </summary>
    public void gameovermenu()
    {
        gameover.enabled = true;
        noFuel.enabled = false;
        Main.enabled = false;
        speedovisible = false;

    }
    public void doubleclick()
    {
        StartCoroutine("checkInternetConnectionForTruck");
       
    }
    /// <summary>
    /// A request with no error counts as online and saves doublefuel as 1 in PlayerPrefs; any
    /// request error shows the no-internet canvas over the no-fuel one.
    /// </summary>
    IEnumerator checkInternetConnectionForTruck()
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error == null)
        {
            PlayerPrefs.SetInt("doublefuel", 1);
        }
        else
        {
            nointernet.enabled = true;
        }
    }
    /// <summary>
    /// Closes the no-internet message and returns to the no-fuel screen.
    /// </summary>
    public void nointernetclose()
    {
        nointernet.enabled = false;
        noFuel.enabled = true;
    }

    /// <summary>
    /// The dial is 300×150 at the bottom centre, and the needle rect is 300×300 with the same
    /// top-left, so its centre lands on the pivot at the middle of the bottom edge.
    /// RotateAroundPivot stays in GUI.matrix for the rest of this call, which is why the needle is
    /// drawn after the dial.
    /// </summary>
    void OnGUI()
    {
        if (speedovisible)
        {
            //dial
            GUI.DrawTexture(new Rect(Screen.width / 2 - 150, Screen.height - 150, 300, 150), speedometerdial);

            //Pivot Point
            pivotpoint = new Vector2(Screen.width / 2, Screen.height);

            //Calculate speed ratio
            float speedratio = speed / topSpeed;
            // Lerp clamps the ratio to 0..1, so the needle stays between 20 and 155 degrees.
            // Example: speed 25 with topSpeed 50 gives 0.5 and 87.5 degrees; any speed above
            // topSpeed pins it at 155.
            float angleratio = Mathf.Lerp(20, 155, speedratio);

            //Rotate Needle
            GUIUtility.RotateAroundPivot(angleratio, pivotpoint);

            //Needle
            GUI.DrawTexture(new Rect(Screen.width / 2 - 150, Screen.height - 150, 300, 300), speedometerpointer);

        }
    }

    // Update is called once per frame
    void Update()
    {

        // Shows the speed stored by the previous frame's movecar, truncated toward zero.
        speed_txt.text = "" + (int)speed;
        movecar();
      
    }


    /// <summary>
    /// Writes motor, brake and steer values every frame; WheelCollider values persist until
    /// overwritten, so branches that set only brakeTorque leave motorTorque at whatever an earlier
    /// frame set.
    /// </summary>
    public void movecar()
    {
        if (boosEnable)
        {
            // Times 3.6 turns metres per second into km/h, so 10 gives 36. Boost drives only the
            // rear wheels, plus a direct force along the body's local right axis.
            speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
            if (speed <= topSpeed)
            {
                RearLeftWheel.motorTorque = maxTroque;
                RearRightWheel.motorTorque = maxTroque;
                rb.AddForce(transform.right * maxTroque);
                RearLeftWheel.brakeTorque = -1f;
                RearRightWheel.brakeTorque = -1f;
            }
            else
            {
                RearLeftWheel.motorTorque = -1f;
                RearRightWheel.motorTorque = -1f;
                RearLeftWheel.brakeTorque = decellarationSpeed;
                RearRightWheel.brakeTorque = decellarationSpeed;
            }
        }
        else
        {
            // Forward pedal or up arrow; forward wins when both directions are held.
            if (forCheck || Input.GetKey("up"))
            {

                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                speedFactor = speedFactor * 3.2f;
                // Wheel speed comes from the rear-left wheel's radius and rpm, and only its sign
                // is used below. Example: radius 0.5 and rpm -20 give 6 × 0.5 × -20 × 60 / 1000 =
                // -3.6, rounded to -4, meaning the wheels still turn backward.
                currentSpeed = 6f * RearLeftWheel.radius * RearLeftWheel.rpm * 60 / 1000;
                currentSpeed = Mathf.Round(currentSpeed);
                speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
                if (speed <= topSpeed)
                {
                    // Pressing forward while the wheels roll backward brakes all four wheels
                    // instead of driving, so the car stops before it changes direction.
                    if (currentSpeed < 0f)
                    {
                        RearLeftWheel.brakeTorque = brakeTroque;
                        RearRightWheel.brakeTorque = brakeTroque;
                        FrontLeftWheel.brakeTorque = brakeTroque;
                        FrontRightWheel.brakeTorque = brakeTroque;
                    }
                    else
                    {
                        RearLeftWheel.brakeTorque = 0;
                        RearRightWheel.brakeTorque = 0;
                        FrontLeftWheel.brakeTorque = 0;
                        FrontRightWheel.brakeTorque = 0;
                        RearLeftWheel.motorTorque = maxTroque;
                        RearRightWheel.motorTorque = maxTroque;
                        FrontLeftWheel.motorTorque = maxTroque;
                        FrontRightWheel.motorTorque = maxTroque;
                        rb.AddForce(transform.right * maxTroque);
                    }
                }
                else
                {
                    // Above topSpeed, drive is cut and the decellarationSpeed brake (10 by
                    // default, against brakeTroque 100) slows the car back under the limit.
                    RearLeftWheel.motorTorque = 0;
                    RearRightWheel.motorTorque = 0;
                    FrontLeftWheel.motorTorque = 0;
                    FrontRightWheel.motorTorque = 0;
                    RearLeftWheel.brakeTorque = decellarationSpeed;
                    RearRightWheel.brakeTorque = decellarationSpeed;
                    FrontLeftWheel.brakeTorque = decellarationSpeed;
                    FrontRightWheel.brakeTorque = decellarationSpeed;
                }
            }
            else if (revCheck || Input.GetKey("down"))
            {
                // Reverse mirrors forward: while the wheels roll forward (positive currentSpeed)
                // it brakes; otherwise all four wheels get revMaxTroque negated.
                currentSpeed = 6f * RearLeftWheel.radius * RearLeftWheel.rpm * 60 / 1000;
                currentSpeed = Mathf.Round(currentSpeed);
                speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
                if (speed <= topSpeed)
                {
                    if (currentSpeed > 0f)
                    {
                        RearLeftWheel.brakeTorque = brakeTroque;
                        RearRightWheel.brakeTorque = brakeTroque;
                        FrontLeftWheel.brakeTorque = brakeTroque;
                        FrontRightWheel.brakeTorque = brakeTroque;
                    }
                    else
                    {
                        RearLeftWheel.brakeTorque = 0f;
                        RearRightWheel.brakeTorque = 0f;
                        FrontLeftWheel.brakeTorque = 0f;
                        FrontRightWheel.brakeTorque = 0f;
                        RearLeftWheel.motorTorque = revMaxTroque * -1f;
                        RearRightWheel.motorTorque = revMaxTroque * -1f;
                        FrontLeftWheel.motorTorque = revMaxTroque * -1f;
                        FrontRightWheel.motorTorque = revMaxTroque * -1f;
                        // Reverse push along the local right axis, the one used going forward.
                        rb.AddForce(transform.right * (revMaxTroque * -1f));
                    }
                }
                else
                {
                    RearLeftWheel.motorTorque = 0f;
                    RearRightWheel.motorTorque = 0f;
                    FrontLeftWheel.motorTorque = 0f;
                    FrontRightWheel.motorTorque = 0f;
                    RearLeftWheel.brakeTorque = decellarationSpeed;
                    RearRightWheel.brakeTorque = decellarationSpeed;
                    FrontLeftWheel.brakeTorque = decellarationSpeed;
                    FrontRightWheel.brakeTorque = decellarationSpeed;
                }
            }
            else
            {
                // No pedal: speed is still updated for the HUD, drive is removed and the
                // decellarationSpeed brake brings the car to rest.
                speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
                RearLeftWheel.motorTorque = 0f;
                RearRightWheel.motorTorque = 0f;
                FrontLeftWheel.motorTorque = 0f;
                FrontRightWheel.motorTorque = 0f;
                RearLeftWheel.brakeTorque = decellarationSpeed;
                RearRightWheel.brakeTorque = decellarationSpeed;
                FrontLeftWheel.brakeTorque = decellarationSpeed;
                FrontRightWheel.brakeTorque = decellarationSpeed;
            }
        }
        // leftCheck and rightCheck act the same and left wins when both are set; the direction
        // comes only from the sign of currentsteer.
        if (leftCheck)
        {
            speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
            currentsteer1 = currentsteer;
            FrontLeftWheel.steerAngle = currentsteer1;
            FrontRightWheel.steerAngle = currentsteer1;
        }
        else if (rightCheck)
        {
            speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
            currentsteer1 = currentsteer;
            FrontLeftWheel.steerAngle = currentsteer1;
            FrontRightWheel.steerAngle = currentsteer1;
        }
        else
        {
            // Releasing steering snaps both front wheels straight and clears currentsteer.
            FrontLeftWheel.steerAngle = 0f;
            FrontRightWheel.steerAngle = 0f;
            currentsteer = 0f;
        }
        // Applied last so the handbrake overrides the rear brake torque set by the branches above
        // this frame; the front wheels keep theirs.
        if (brake)
        {
            RearLeftWheel.brakeTorque = brakeTroque;
            RearRightWheel.brakeTorque = brakeTroque;
        }
    }
    /// <summary>
    /// Shows the two pedal-held objects and sets forCheck or revCheck, depending on the gear chosen
    /// with ReverseClick.
    /// </summary>
    public void touchDownForword()
    {
        dhuvadoleft.SetActive(true);
        dhuvadoright.SetActive(true);
        if (changeaccelerator)
        {
            forCheck = true;
        }
        else
            revCheck = true;
    }
    /// <summary>
    /// Clears both flags, so it ends reverse as well as forward, and also ends a forCheck set by
    /// BusterStart.
    /// </summary>
    public void touchUpForword()
    {
        dhuvadoleft.SetActive(false);
        dhuvadoright.SetActive(false);
        forCheck = false;
        revCheck = false;
    }
    /// <summary>
    /// The brake button holds the rear handbrake and lights both back lights until release.
    /// </summary>
    public void touchDownBack()
    {
        brake = true;
        backleft.enabled = true;
        backright.enabled = true;
    }
    public void touchUpBack()
    {
        brake = false;
        backleft.enabled = false;
        backright.enabled = false;
    }
    /// <summary>
    /// Toggles the gear and moves the gear image's pivot between two fixed values, which shifts
    /// where the image is drawn without changing its anchored position.
    /// </summary>
    public void ReverseClick()
    {
        if (changeaccelerator)
        {
            geer.rectTransform.pivot = new Vector2(0.5f, 1.15f);
            changeaccelerator = false;
        }
        else
        {
            geer.rectTransform.pivot = new Vector2(0.5f, -0.15f);
            changeaccelerator = true;
        }

    }
    void OnCollisionEnter(Collision other)
    {
        // Touching anything tagged quardd moves the car to a fixed world position without changing
        // its velocity or rotation.
        if (other.gameObject.tag == "quardd")
        {
            rb.transform.position = new Vector3(-33.3f, -5.011f, -15.7f);
        }
      
    }
    /// <summary>
    /// Sets the car upright near its current spot: a random offset of -3..3 on x and -1..2 on z,
    /// height fixed at -4, and rotation reduced to its yaw so pitch and roll become zero.
    /// </summary>
    public void reset1()
    {
        float x, y;
        x = Random.Range(-3f, 3f);
        y = Random.Range(-1f, 2f);
        transform.position = new Vector3(transform.position.x + x, -4f, transform.position.z + y);
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);

    }
    /// <summary>
    /// Time.timeScale is global and survives scene loads, so it is reset to 1 in case pauseclick
    /// set it to 0.
    /// </summary>
    public void restart()
    {
        Application.LoadLevel("playarea");
        Time.timeScale = 1;

    }
    IEnumerator loadChooseCar()
    {
        yield return new WaitForSeconds(0.2f);


        Application.LoadLevel("choosecar");
    }
    /// <summary>
    /// Loads choosecar after 0.2 seconds and disables the three overlay buttons for 6 seconds so
    /// they cannot be pressed again in the meantime.
    /// </summary>
    public void rateus()
    {
        StartCoroutine( loadChooseCar());
        rate.interactable = false;
        dclick.interactable = false;
        rfuel.interactable = false;
        StartCoroutine(buttondisable());
    }
    IEnumerator buttondisable()
    {
        yield return new WaitForSeconds(6f);
        rate.interactable = true;
        dclick.interactable = true;
        rfuel.interactable = true;
    }
    public void home()
    {

        Application.LoadLevel("splash");
        Time.timeScale = 1;

    }
    /// <summary>
    /// Does nothing once BUSTERPOWER reaches 0. A boost forces forward drive through forCheck with
    /// maxTroque 120 and topSpeed 115; ten seconds later BusterOff sets the fixed values 150 and
    /// 110 rather than the ones held before the boost.
    /// </summary>
    public void BusterStart()
    {
        if (BUSTERPOWER > 0)
        {
            BUSTERPOWER--;
            tt1.text = "" + BUSTERPOWER;
            maxTroque = 120;
            topSpeed = 115;
            forCheck = true;
            // Each press starts its own BusterOff, so a second boost within 10 seconds is ended by
            // the first press's timer.
            StartCoroutine("BusterOff");
            leftside.Play();
            rightside.Play();
        }
    }
    IEnumerator BusterOff()
    {
        yield return new WaitForSeconds(10f);
        forCheck = false;
        maxTroque = 150;
        topSpeed = 110;
        leftside.Stop();
        rightside.Stop();
    }


    /// <summary>
    /// Each blink coroutine flips its light every 0.1 seconds until it is stopped by name; stopping
    /// one can leave its light on, which is why the stop paths switch the light off.
    /// </summary>
    IEnumerator blinkright()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            indicatorright.enabled = !indicatorright.enabled;
        }
    }

    IEnumerator blinkleft()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            indicatorleft.enabled = !indicatorleft.enabled;
        }
    }

    IEnumerator brakeleft()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            backleft.enabled = !backleft.enabled;
        }
    }

    IEnumerator brakeright()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            backright.enabled = !backright.enabled;
        }
    }


    /// <summary>
    /// Switching left on sets sirenindex2 to 1 and calls rightindicator, whose off branch stops the
    /// right blink and resets its button, so turning one indicator on turns the other off.
    /// Switching it off only stops the blink and darkens the light.
    /// </summary>
    public void leftindicator()
    {
        if (sirenindex == 0)
        {
            sirenoff.texture = s1;
            sirenindex = 1;
            StartCoroutine("blinkleft");
            StopCoroutine("blinkright");
            sirenindex2 = 1;
            rightindicator();
        }
        else
        {
            sirenoff.texture = s2;
            sirenindex = 0;
            StopCoroutine("blinkleft");
            indicatorleft.enabled = false;
        }
    }

    /// <summary>
    /// Mirrors leftindicator; setting sirenindex to 1 before the call makes leftindicator take its
    /// off branch, so the mutual calls stop after one step.
    /// </summary>
    public void rightindicator()
    {
        if (sirenindex2 == 0)
        {
            rightindi.texture = r1;
            sirenindex2 = 1;
            StartCoroutine("blinkright");
            StopCoroutine("blinkleft");
            sirenindex = 1;
            leftindicator();
        }
        else
        {
            rightindi.texture = r2;
            sirenindex2 = 0;
            StopCoroutine("blinkright");
            indicatorright.enabled = false;
        }
    }

    /// <summary>
    /// Hazard mode starts all four blink coroutines, and the off path stops them and switches all
    /// four lights off; the indicator buttons' textures and indices stay as they were.
    /// </summary>
    public void parkinglight()
    {
        if (parkingindex == 0)
        {
            parking.texture = p1;
            parkingindex = 1;
            StartCoroutine("blinkright");
            StartCoroutine("blinkleft");

            StartCoroutine("brakeleft");
            StartCoroutine("brakeright");
        }
        else
        {
            parking.texture = p2;
            parkingindex = 0;
            StopCoroutine("blinkright");
            StopCoroutine("blinkleft");
            StopCoroutine("brakeleft");
            StopCoroutine("brakeright");
            indicatorright.enabled = false;
            indicatorleft.enabled = false;
            backleft.enabled = false;
            backright.enabled = false;
        }
    }
    /// <summary>
    /// Toggles both headlights between high (intensity 4, range 5) and low (intensity 2, range 2);
    /// index 0 means the next press goes high.
    /// </summary>
    public void headlightonoff()
    {
        if (headlightindex == 0)
        {
            headlight.texture = h1;
            headlightindex = 1;
            headleft.intensity = 4;
            headright.intensity = 4;
            headleft.range = 5;
            headright.range = 5;
        }
        else
        {
            headlight.texture = h2;
            headlightindex = 0;
            headleft.intensity = 2;
            headright.intensity = 2;
            headleft.range = 2;
            headright.range = 2;
        }
    }



    /// <summary>
    /// Time.timeScale 0 freezes physics and every scaled-time wait, the fuel timer included; resume
    /// sets it back to 1.
    /// </summary>
    public void pauseclick()
    {
        Main.enabled = false;
        pause1.enabled = true;
        speedovisible = false;
        Time.timeScale = 0;
    }
    public void resume()
    {
        Main.enabled = true;
        pause1.enabled = false;
        speedovisible = true;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Cycles the view on each press. With g at 0 or any other unknown value, the main camera gets
    /// an alternate offset and g becomes 1; at 1, cam2 takes over and g becomes 2; at 2, the main
    /// camera returns to Start's offset and g becomes 0. From a fresh start the order is alternate,
    /// cam2, then default.
    /// </summary>
    public void cameraSet()
    {
        int selectedvendor = PlayerPrefs.GetInt("selectedCar");
        GameObject cam1 = GameObject.Find("Main Camera");
        carcamcsharp c1 = cam1.GetComponent<carcamcsharp>();
        if (g == 1)
        {
            cam2.enabled = true;
            maincamera.enabled = false;
            g = 2;
            Debug.Log("g=1");
        }
        else if (g == 2)
        {
            cam2.enabled = false;
            maincamera.enabled = true;
            if (selectedvendor == 3)
            {
                c1.height = 0.7f;
                c1.distance = 2.3f;

            }

            else if (selectedvendor == 6 || selectedvendor == 7)
            {
                c1.height = 1f;
                c1.distance = 3.8f;
            }
            else
            {
                c1.height = 0.4f;
                c1.distance = 1.6f;
            }
            g = 0;
        }
        else
        {
            cam2.enabled = false;
            maincamera.enabled = true;
            if (selectedvendor == 3)
            {
                c1.distance = 2.5f;
                c1.height = 1f;

            }

            else if (selectedvendor == 6 || selectedvendor == 7)
            {
                c1.height = 0.8f;
                c1.distance = 4.5f;
            }
            else
            {
                c1.height = 0.8f;
                c1.distance = 1.7f;
            }
            g = 1;
        }
    }
    void OnCollisionStay(Collision other)
    {
    }
    void OnCollisionExit(Collision other)
    {
    }
}
