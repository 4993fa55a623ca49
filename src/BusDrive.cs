/*
 * Drives a four-wheeled bus with WheelColliders from keys, UI button flags, device tilt or an
 * on-screen stick, chosen by the "Control" PlayerPrefs value. It also reacts to crashes with
 * sounds, particles and damage, and signals stops and the finish to the PlayArea component on
 * "Main Camera". Update runs moveCar, then animationCheck, then checkFinish, but only once
 * getStarted is true. moveCar writes speed and the four animation flags, which the collision,
 * sound, parking and finish code later read. The static enableCameraFrontSide is shared with
 * BusStopBoyAnimation: while it is true, animationCheck leaves the eye state alone, so a crash
 * pose stays on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BusDrive : MonoBehaviour
{
    /// <summary>
    /// Looked up in Start on the object named "ForSound". Every sound call in this class goes
    /// through it, so that object must exist before Start runs.
    /// </summary>
    BGSound SoundObject;

    /// <summary>
    /// Compared against speed in km/h, but also used as the divisor for speedFactor with velocity
    /// in m/s. At 10 m/s the bus is doing 36 km/h, which is under the default 50, so it keeps
    /// driving, and speedFactor is 10/50 = 0.2.
    /// </summary>
    public int topSpeed = 50;
    /// <summary>
    /// The reverse speed cap in km/h. Reverse torque is applied only while speed is at or below
    /// this value.
    /// </summary>
    public int RevtopSpeed = 10;

    /// <summary>
    /// Filled by GetGroundHit in checkFinish, where each wheel's ground collider is tested for the
    /// finish tag.
    /// </summary>
    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;

    public WheelCollider FLWheelCollider;
    public WheelCollider FRWheelCollider;
    public WheelCollider RLWheelCollider;
    public WheelCollider RRWheelCollider;

    /// <summary>
    /// Used twice each frame while accelerating: as motor torque on all four wheels and as a force
    /// pushed along transform.right.
    /// </summary>
    public float maxTroque = 100.0f;
    public float revMaxTroque = 50.0f;
    /// <summary>
    /// Despite its name, this value is applied as brake torque when the bus coasts or goes over a
    /// speed cap.
    /// </summary>
    public float decellarationSpeed = 10.0f;
    public float brakeTroque = 100.0f;

    public Rigidbody rb;
    public Vector3 centerofmass;
    /// <summary>
    /// Rigidbody speed in km/h, which is velocity magnitude times 3.6. The cheer loop, the
    /// collision damage checks, gethited and checkFinish all read it.
    /// </summary>
    public float speed;

    float lowspeedSteer = 30.0f;
    float highspeedsteer = 15.0f;
    public bool boosEnable;
    /// <summary>
    /// In tilt and stick modes moveCar computes this itself. In control mode 3 it is never computed
    /// here, so it has to be set from outside.
    /// </summary>
    public float currentsteer;
    public float speedFactor;
    public float tiltangle = 50.0f;

    /// <summary>
    /// Signed wheel road speed from the rear-left wheel's rpm. A negative value means the wheel is
    /// rolling backward.
    /// </summary>
    public float currentSpeed;

    /// <summary>
    /// forCheck and revCheck are set by the button handlers below. leftCheck and rightCheck are set
    /// by the tilt and stick modes, and they choose the reverse animation.
    /// </summary>
    public bool forCheck, revCheck, leftCheck, rightCheck;
    public bool leftCheckB, rightCheckB, brake;

    public GameObject leaves, water, fire, cocrates, spark;

    public Animator busAnimator;

    /// <summary>
    /// At most one of these flags is set at a time by moveCar and the reverse handlers.
    /// animationCheck turns them into animator bools, checking them in declaration order.
    /// </summary>
    bool forwordAnimation, backwordLeftAnimation, backwordRightAnimation, hitAnimation;
    public static bool enableCameraFrontSide = false;
    public ParticleSystem smokeEffect;

    /// <summary>
    /// Arms the parking notice so that it fires once for each stop. Start sets it true, and
    /// gethited clears it or sets it again.
    /// </summary>
    public bool hited;
    /// <summary>
    /// Gates all driving, animation and finish checks in Update. Start clears it, so something
    /// outside this class must set it.
    /// </summary>
    public bool getStarted = false;

    public Scrollbar lifeScroll;

    /// <summary>
    /// Stick offset, copied from stick.localPosition.x in Update while the control mode is 4.
    /// </summary>
    float x;

    public Transform stick;

    public ParticleSystem dhumadaEffect;



    // Use this for initialization
    void Start()
    {
        dhumadaEffect.enableEmission = false;
        GameObject go = GameObject.Find("ForSound");
        SoundObject = go.GetComponent<BGSound>();  

        getStarted = false;
        hited = true;
        smokeEffect.enableEmission = false;
        // Static fields keep their value for the whole run, so a crash state left over from an
        // earlier bus or scene is cleared here.
        enableCameraFrontSide = false;
        // Overrides the Rigidbody's computed centre of mass with the inspector value.
        rb.centerOfMass = centerofmass;

        forwordAnimation = false;
        backwordLeftAnimation = false;
        backwordRightAnimation = false;
        hitAnimation = false;
    }

    // Hiding the bus, as the chooser does, ends its coroutines, so the cheer loop starts each
    // time the bus is shown.
    void OnEnable()
    {
        StartCoroutine("wohooSound");
    }

    IEnumerator wohooSound()
    {
        while (true)
        {
            // A zero wait still gives up the frame, so this endless loop polls speed once per
            // frame instead of spinning.
            yield return new WaitForSeconds(0);
            if (speed >= 15)
            {
                // Speed is not checked again after this wait. The cheer plays even if the bus
                // slowed down during the 5 seconds, and the next one comes at least 7 seconds
                // later.
                yield return new WaitForSeconds(5);
                SoundObject.wohoSound();
                yield return new WaitForSeconds(2);
            }
        }
    }

    public void setPosition()
    {
        // The saved level number picks the spawn pose. Levels 1, 5, 6, 9 and 10 share one pose,
        // and 2/8 and 4/7 share others. Any number not listed, such as 0, leaves the transform
        // unchanged.
        int opCheck = PlayerPrefs.GetInt("Level");
        if (opCheck == 1 || opCheck == 5 || opCheck == 6 || opCheck == 9 || opCheck == 10)
        {
            transform.position = new Vector3(-28f, 0.6f, 32.2f);
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else if (opCheck == 3)
        {
            transform.position = new Vector3(17f, 0.6f, -20f);
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else if (opCheck == 2 || opCheck == 8)
        {
            transform.position = new Vector3(28.4f, 0.6f, 29.5f);
            transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        }
        else if (opCheck == 4 || opCheck == 7)
        {
            transform.position = new Vector3(-29.6f, 0.6f, -20.3f);
            transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        }
    }
    // Update is called once per frame
    void Update()
    {

        if (getStarted)
        {
            moveCar();

            animationCheck();
            checkFinish();
        }

        // The stick is sampled even before getStarted, so x is already current on the first
        // driving frame.
        if ( PlayerPrefs.GetInt("Control") == 4)
        {
            x = stick.localPosition.x;
        }
    }

    public void moveCar()
    {
        if (forCheck || Input.GetKey("up"))
        {
            speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
            // Rounded wheel speed from radius and rpm. With a radius of 0.5 and 100 rpm: 2 × 1.5 ×
            // 100 × 60 / 1000 = 18.
            currentSpeed = 2 * (3 * RLWheelCollider.radius) * RLWheelCollider.rpm * 60 / 1000;
            currentSpeed = Mathf.Round(currentSpeed);
            speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

            // Forward is held but the wheels still roll backward faster than 2, so all wheels
            // brake fully with no drive until the backward roll stops.
            if (currentSpeed < -2)
            {
                FLWheelCollider.brakeTorque = brakeTroque;
                FRWheelCollider.brakeTorque = brakeTroque;
                RLWheelCollider.brakeTorque = brakeTroque;
                RRWheelCollider.brakeTorque = brakeTroque;
                RLWheelCollider.motorTorque = 0;
                RRWheelCollider.motorTorque = 0;
                FLWheelCollider.motorTorque = 0;
                FRWheelCollider.motorTorque = 0;
            }

            else if (speed <= topSpeed)
            {

                // Brake torque stays on a WheelCollider until it is overwritten, so it has to be
                // cleared here or braking from an earlier frame would fight the motor.
                FLWheelCollider.brakeTorque = 0;
                FRWheelCollider.brakeTorque = 0;
                RLWheelCollider.brakeTorque = 0;
                RRWheelCollider.brakeTorque = 0;

                FLWheelCollider.motorTorque = maxTroque;
                FRWheelCollider.motorTorque = maxTroque;
                RLWheelCollider.motorTorque = maxTroque;
                RRWheelCollider.motorTorque = maxTroque;
                rb.AddForce(transform.right * maxTroque);
            }
            else
            {
                // Above topSpeed the drive is cut and a light brake pulls the speed back under the
                // cap.
                FLWheelCollider.brakeTorque = decellarationSpeed;
                FRWheelCollider.brakeTorque = decellarationSpeed;
                RLWheelCollider.brakeTorque = decellarationSpeed;
                RRWheelCollider.brakeTorque = decellarationSpeed;
                FLWheelCollider.motorTorque = 0;
                FRWheelCollider.motorTorque = 0;
                RLWheelCollider.motorTorque = 0;
                RRWheelCollider.motorTorque = 0;
            }
        }
        else if (revCheck || Input.GetKey("down"))
        {
            speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
            currentSpeed = 2 * (3 * RLWheelCollider.radius) * RLWheelCollider.rpm * 60 / 1000;
            currentSpeed = Mathf.Round(currentSpeed);
            speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

            // The reverse pose follows the tilt or stick side. Button steering sets leftCheckB and
            // rightCheckB, which this does not read, so that mode shows the plain reverse pose.
            if (leftCheck)
            {
                forwordAnimation = false;
                backwordLeftAnimation = true;
                backwordRightAnimation = false;
                hitAnimation = false;
            }
            else if (rightCheck)
            {
                forwordAnimation = false;
                backwordLeftAnimation = false;
                backwordRightAnimation = true;
                hitAnimation = false;
            }
            else
            {
                forwordAnimation = true;
                backwordLeftAnimation = false;
                backwordRightAnimation = false;
                hitAnimation = false;
            }

            // Reverse is held while the wheels still roll forward faster than 2. Only brake torque
            // is set here, so the motor torque keeps whatever value it had before.
            if (currentSpeed > 2)
            {
                FLWheelCollider.brakeTorque = brakeTroque;
                FRWheelCollider.brakeTorque = brakeTroque;
                RLWheelCollider.brakeTorque = brakeTroque;
                RRWheelCollider.brakeTorque = brakeTroque;
            }

            else if (speed <= RevtopSpeed)
            {

                RLWheelCollider.brakeTorque = 0;
                RRWheelCollider.brakeTorque = 0;
                FLWheelCollider.brakeTorque = 0;
                FRWheelCollider.brakeTorque = 0;

                // Negative motor torque turns the wheels backward. The matching force is pushed
                // along -transform.right.
                RLWheelCollider.motorTorque = -revMaxTroque;
                RRWheelCollider.motorTorque = -revMaxTroque;
                FLWheelCollider.motorTorque = -revMaxTroque;
                FRWheelCollider.motorTorque = -revMaxTroque;
                rb.AddForce(transform.right * (-revMaxTroque));
            }
            else
            {
                // Above RevtopSpeed the reverse drive is cut and the light brake slows the bus.
                FLWheelCollider.motorTorque = 0;
                FRWheelCollider.motorTorque = 0;
                RLWheelCollider.motorTorque = 0;
                RRWheelCollider.motorTorque = 0;
                RLWheelCollider.brakeTorque = decellarationSpeed;
                RRWheelCollider.brakeTorque = decellarationSpeed;
                FLWheelCollider.brakeTorque = decellarationSpeed;
                FRWheelCollider.brakeTorque = decellarationSpeed;
            }
        }
        else
        {
            // With no drive input the bus coasts under the light brake, and every animation flag
            // clears so the eyes go back to the default state.
            speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

            RLWheelCollider.motorTorque = 0;
            RRWheelCollider.motorTorque = 0;
            FLWheelCollider.motorTorque = 0;
            FRWheelCollider.motorTorque = 0;
            RLWheelCollider.brakeTorque = decellarationSpeed;
            RRWheelCollider.brakeTorque = decellarationSpeed;
            FLWheelCollider.brakeTorque = decellarationSpeed;
            FRWheelCollider.brakeTorque = decellarationSpeed;

            forwordAnimation = false;
            backwordLeftAnimation = false;
            backwordRightAnimation = false;
            hitAnimation = false;
        }

        // Steering is a separate step from drive, so throttle and steering are read on the same
        // frame. Any other value of "Control" leaves the steer angle at its last value.
        if (PlayerPrefs.GetInt("Control") == 2)
        {
            if (leftCheckB || Input.GetKey("left"))
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                // Scaling by 2.8 makes the steer angle reach its minimum early. With topSpeed 50
                // at 10 m/s, speedFactor is 0.2 × 2.8 = 0.56.
                speedFactor = speedFactor * 2.8f;
                // Lerp clamps t to 0..1. For 0.56: 30 + (15 − 30) × 0.56 = 21.6°. From about 17.9
                // m/s upward the angle stays at 15°.
                currentsteer = Mathf.Lerp(lowspeedSteer, highspeedsteer, speedFactor);
                // Left is a negative steer angle and right is a positive one.
                FLWheelCollider.steerAngle = -currentsteer;
                FRWheelCollider.steerAngle = -currentsteer;
            }
            else if (rightCheckB || Input.GetKey("right"))
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                speedFactor = speedFactor * 2.8f;
                currentsteer = Mathf.Lerp(lowspeedSteer, highspeedsteer, speedFactor);
                FLWheelCollider.steerAngle = currentsteer;
                FRWheelCollider.steerAngle = currentsteer;
            }

            else
            {
                FLWheelCollider.steerAngle = 0;
                FRWheelCollider.steerAngle = 0;
                currentsteer = 0;
            }
        }

        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            // Sideways device acceleration times tiltangle gives the angle. A tilt of 0.3 with the
            // default 50 gives 15°.
            float tilt = Input.acceleration.x;
            // The wheels are set before currentsteer is updated, so they take the value from the
            // previous frame.
            FLWheelCollider.steerAngle = currentsteer;
            FRWheelCollider.steerAngle = currentsteer;
            currentsteer = tilt * tiltangle;
            // A ±1° dead zone. Inside it neither side flag is set, so the reverse animation stays
            // centred.
            if (currentsteer >= 1)
            {
                leftCheck = true;
                rightCheck = false;
            }
            else if (currentsteer <= -1)
            {
                leftCheck = false;
                rightCheck = true;
            }
            else
            {
                leftCheck = false;
                rightCheck = false;
            }

        }
        else if (PlayerPrefs.GetInt("Control") == 3)
        {
            // Both branches apply the currentsteer set from outside. With neither flag set, the
            // wheels straighten and currentsteer is reset to 0.
            if (leftCheck)
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                FLWheelCollider.steerAngle = currentsteer;
                FRWheelCollider.steerAngle = currentsteer;
            }
            else if (rightCheck)
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                FLWheelCollider.steerAngle = currentsteer;
                FRWheelCollider.steerAngle = currentsteer;
            }
            else
            {
                FLWheelCollider.steerAngle = 0;
                FRWheelCollider.steerAngle = 0;
                currentsteer = 0;
            }
        }

        else if (PlayerPrefs.GetInt("Control") == 4)
        {
            FLWheelCollider.steerAngle = currentsteer;
            FRWheelCollider.steerAngle = currentsteer;
            // Stick offset times 25 gives the angle, with the same one-frame delay and ±1° dead
            // zone as tilt mode.
            currentsteer = x * 25;
            print(currentsteer);
            if (currentsteer >= 1)
            {
                leftCheck = true;
                rightCheck = false;
            }
            else if (currentsteer <= -1)
            {
                leftCheck = false;
                rightCheck = true;
            }
            else
            {
                leftCheck = false;
                rightCheck = false;
            }

        }
    }


    /// <summary>
    /// Press and release pairs for the UI drive buttons. They set the flags moveCar reads and
    /// switch the exhaust smoke on and off.
    /// </summary>
    public void forCheckDown()
    {
        forCheck = true;
        smokeEffect.enableEmission = true;
    }

    public void forCheckUp()
    {
        forCheck = false;
        smokeEffect.enableEmission = false;

    }

    /// <summary>
    /// Sets the reverse pose right away, using the same rule as moveCar, so the eyes change even
    /// before the next driving frame.
    /// </summary>
    public void revCheckDown()
    {
        revCheck = true;
        smokeEffect.enableEmission = true;

        if (leftCheck)
        {
            forwordAnimation = false;
            backwordLeftAnimation = true;
            backwordRightAnimation = false;
            hitAnimation = false;
        }
        else if (rightCheck)
        {
            forwordAnimation = false;
            backwordLeftAnimation = false;
            backwordRightAnimation = true;
            hitAnimation = false;
        }
        else
        {
            forwordAnimation = true;
            backwordLeftAnimation = false;
            backwordRightAnimation = false;
            hitAnimation = false;
        }
    }

    public void revCheckUp()
    {
        revCheck = false;
        smokeEffect.enableEmission = false;
        forwordAnimation = false;
        backwordLeftAnimation = false;
        backwordRightAnimation = false;
        hitAnimation = false;
    }

    /// <summary>
    /// Flags for button steering, read only when the "Control" value is 2.
    /// </summary>
    public void leftCheckDown()
    {
        leftCheckB = true;
    }

    public void leftCheckUp()
    {
        leftCheckB = false;
    }

    public void rightCheckDown()
    {
        rightCheckB = true;
    }

    public void rightCheckUp()
    {
        rightCheckB = false;
    }
    /// <summary>
    /// Lifts the bus 1 unit and moves it up to 0.5 units at random along x and z. Rolling it
    /// upright by zeroing z rotation keeps its heading and pitch.
    /// </summary>
    public void reSet()
    {
        float temp1 = UnityEngine.Random.Range(-.5f, .5f);
        float temp2 = UnityEngine.Random.Range(-.5f, .5f);
        transform.position = new Vector3(transform.position.x + temp1, transform.position.y + 1.0f, transform.position.z + temp2);
        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, 0f);
    }

    /// <summary>
    /// After 7 seconds, lets animationCheck drive the eyes again.
    /// </summary>
    IEnumerator unlockAnimation()
    {
        yield return new WaitForSeconds(7.0f);
        enableCameraFrontSide = false;
    }

    private void OnCollisionEnter(Collision other)
    {
        // A hit above 20 km/h plays the ouch sound and holds round eyes for 7 seconds, whatever
        // was struck.
        if (speed > 20)
        {
            SoundObject.OuchSound();
            enableCameraFrontSide = true;
            busAnimator.SetBool("isEyeBlinking", false);
            busAnimator.SetBool("isEyeLeft", false);
            busAnimator.SetBool("isEyeRight", false);
            busAnimator.SetBool("isEyeRound", true);
            StartCoroutine(unlockAnimation());
        }
        // The tagged props below are checked in order. Each match except House and a slow
        // EntryGate hit costs life, turns the prop into a falling body of the given mass, and
        // retags it so it matches no branch later.
        if (other.gameObject.tag == "House")
        {
            SoundObject.LightSound();
        }
        else if (other.gameObject.tag == "Tree")
        {
            setLifeBar();
            setRigidBody(other, 18f);
            // contacts[0] is the first contact point. The effect is spawned there, then moved to
            // the prop's own position.
            ContactPoint contact = other.contacts[0];
            GameObject ExsT = Instantiate(leaves, contact.point, Quaternion.identity) as GameObject;
            ExsT.transform.position = other.gameObject.transform.position;
            // Parenting makes the leaves follow the tree once it starts falling.
            ExsT.transform.parent = other.gameObject.transform;
            StartCoroutine(destroyLeavePartical());
        }
        else if (other.gameObject.tag == "EntryGate")
        {
            setLifeBar();
            // Below 20 km/h the gate still costs life but keeps its tag, so each slow bump costs
            // life again.
            if (speed >= 20)
            {
                setRigidBody(other, 200f);
                ContactPoint contact = other.contacts[0];
                GameObject ExsP = Instantiate(spark, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
                ExsP.transform.position = other.gameObject.transform.position;
                StartCoroutine(destroySparkPartical());
            }
        }
        else if (other.gameObject.tag == "StreetLight")
        {
            setLifeBar();
            SoundObject.LightSound();
            setRigidBody(other, 35f);
            ContactPoint contact = other.contacts[0];
            GameObject ExsP = Instantiate(spark, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsP.transform.position = other.gameObject.transform.position;
            StartCoroutine(destroySparkPartical());
        }
        else if (other.gameObject.tag == "WaterPoint")
        {
            setLifeBar();
            setRigidBody(other, 25f);
            SoundObject.WaterSoundOn();
            ContactPoint contact = other.contacts[0];
            GameObject ExsW = Instantiate(water, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsW.transform.position = other.gameObject.transform.position;
            StartCoroutine(destroyWaterPartical());
        }
        else if (other.gameObject.tag == "Bucket")
        {
            setLifeBar();
            setRigidBody(other, 10f);
        }
        else if (other.gameObject.tag == "Bricks")
        {
            setLifeBar();
            setRigidBody(other, 15f);
            ContactPoint contact = other.contacts[0];
            GameObject ExsF = Instantiate(cocrates, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsF.transform.position = other.gameObject.transform.position;
        }
        else if (other.gameObject.tag == "Gril")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 12f);
        }
        else if (other.gameObject.tag == "Pipe")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 75f);
            ContactPoint contact = other.contacts[0];
            GameObject ExsP = Instantiate(spark, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsP.transform.position = other.gameObject.transform.position;
            StartCoroutine(destroySparkPartical());
        }
        else if (other.gameObject.tag == "Matel")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 32f);
            ContactPoint contact = other.contacts[0];
            GameObject ExsP = Instantiate(spark, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsP.transform.position = other.gameObject.transform.position;
            StartCoroutine(destroySparkPartical());
        }
        else if (other.gameObject.tag == "Container")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 250f);
            ContactPoint contact = other.contacts[0];
            GameObject ExsP = Instantiate(spark, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsP.transform.position = other.gameObject.transform.position;
            StartCoroutine(destroySparkPartical());
        }
        else if (other.gameObject.tag == "Box")
        {
            setLifeBar();
            setRigidBody(other, 15f);
        }
        else if (other.gameObject.tag == "BusStop")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 550f);
            ContactPoint contact = other.contacts[0];
            GameObject ExsP = Instantiate(spark, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsP.transform.position = other.gameObject.transform.position;
            StartCoroutine(destroySparkPartical());
        }
        else if (other.gameObject.tag == "Baral")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 28f);
            ContactPoint contact = other.contacts[0];
            GameObject ExsP = Instantiate(spark, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsP.transform.position = other.gameObject.transform.position;
            StartCoroutine(destroySparkPartical());
        }
        else if (other.gameObject.tag == "GasTank")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 265f);
            ContactPoint contact = other.contacts[0];
            // The fire is parented to the tank so that it moves with the tank as it falls.
            GameObject ExsF = Instantiate(fire, contact.point, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            ExsF.transform.position = other.gameObject.transform.position;
            ExsF.transform.parent = other.gameObject.transform;
            StartCoroutine(destroyFirePartical());
        }
        else if (other.gameObject.tag == "Board")
        {
            setLifeBar();
            setRigidBody(other, 17f);
        }
        else if (other.gameObject.tag == "Tire")
        {
            setLifeBar();
            setRigidBody(other, 5f);
        }

        else if (other.gameObject.tag == "PostBox")
        {
            setLifeBar();
            setRigidBody(other, 5f);
        }
        else if (other.gameObject.tag == "Umbrella")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 25f);
        }
        else if (other.gameObject.tag == "Banch")
        {
            SoundObject.LightSound();
            setLifeBar();
            setRigidBody(other, 40f);
        }

        // This is a separate check after the prop chain. Car hits cost life but never get a
        // Rigidbody or a new tag, so each hit counts.
        if (other.gameObject.tag == "AIcar")
        {
            setLifeBar();
        }
    }

    public void setLifeBar()
    {
        // Unity keeps Scrollbar.size in 0..1. From full: 0.78, 0.56, 0.34 and 0.12, then the fifth
        // hit reaches 0 and starts the game-over sequence.
        lifeScroll.size -= .22f;

        if (lifeScroll.size <= 0)
        {
            enableCameraFrontSide = true;
            busAnimator.SetBool("isEyeBlinking", false);
            busAnimator.SetBool("isEyeLeft", false);
            busAnimator.SetBool("isEyeRight", false);
            busAnimator.SetBool("isEyeRound", true);
            dhumadaEffect.enableEmission = true;
            // Round eyes and smoke appear at once, and game over is called 5 seconds later.
            StartCoroutine("gameOverEnable");
        }
    }

    IEnumerator gameOverEnable()
    {
        yield return new WaitForSeconds(5f);
        GameObject go = GameObject.Find("Main Camera");
        PlayArea PA = go.GetComponent<PlayArea>();
        PA.GameOverCall();
    }

    /// <summary>
    /// Adds a Rigidbody so physics takes over the prop, sets its mass, and tags it "Unused" so
    /// OnCollisionEnter no longer matches it.
    /// </summary>
    public void setRigidBody(Collision Other, float Mass)
    {
        Other.gameObject.AddComponent<Rigidbody>();
        Other.gameObject.GetComponent<Rigidbody>().mass = Mass;
        Other.gameObject.tag = "Unused";
    }

    /// <summary>
    /// Each of these coroutines waits, then removes the first object it finds with the effect's
    /// tag. That object is not necessarily the one the same collision spawned.
    /// </summary>
    IEnumerator destroyFirePartical()
    {
        yield return new WaitForSeconds(10f);
        GameObject go = GameObject.FindWithTag("firePartical");
        Destroy(go);
    }
    IEnumerator destroyWaterPartical()
    {
        yield return new WaitForSeconds(10f);
        // The water sound started in the WaterPoint branch is switched off when the water effect
        // is removed.
        SoundObject.WaterSoundOff();
        GameObject go = GameObject.FindWithTag("waterPartical");
        Destroy(go);
    }
    IEnumerator destroyLeavePartical()
    {
        yield return new WaitForSeconds(3f);
        GameObject go = GameObject.FindWithTag("leavePartical");
        Destroy(go);
    }

    IEnumerator destroySparkPartical()
    {
        yield return new WaitForSeconds(0.7f);
        GameObject go = GameObject.FindWithTag("sparkPartical");
        Destroy(go);
    }
    void animationCheck()
    {
        // Skipped while the crash or death pose is held, so the round eyes set elsewhere are not
        // overwritten each frame.
        if (!enableCameraFrontSide)
        {

            if (forwordAnimation)
            {
                busAnimator.SetBool("isEyeBlinking", true);
                busAnimator.SetBool("isEyeLeft", false);
                busAnimator.SetBool("isEyeRight", false);
                busAnimator.SetBool("isEyeRound", false);
            }
            else if (backwordLeftAnimation)
            {
                busAnimator.SetBool("isEyeBlinking", false);
                busAnimator.SetBool("isEyeLeft", true);
                busAnimator.SetBool("isEyeRight", false);
                busAnimator.SetBool("isEyeRound", false);
            }
            else if (backwordRightAnimation)
            {
                busAnimator.SetBool("isEyeBlinking", false);
                busAnimator.SetBool("isEyeLeft", false);
                busAnimator.SetBool("isEyeRight", true);
                busAnimator.SetBool("isEyeRound", false);
            }
            else if (hitAnimation)
            {
                busAnimator.SetBool("isEyeBlinking", false);
                busAnimator.SetBool("isEyeLeft", false);
                busAnimator.SetBool("isEyeRight", false);
                busAnimator.SetBool("isEyeRound", true);
            }
            else
            {
                busAnimator.SetBool("isEyeBlinking", false);
                busAnimator.SetBool("isEyeLeft", false);
                busAnimator.SetBool("isEyeRight", false);
                busAnimator.SetBool("isEyeRound", false);
            }
        }
    }

    /// <summary>
    /// Called every physics step while the bus is inside a pickup or drop trigger. It turns
    /// stopping into a parking state on PlayArea.
    /// </summary>
    void gethited()
    {

        // Casting to int cuts off the fraction, so anything under 1 km/h counts as stopped.
        if ((int)speed == 0)
        {
            // Clearing hited makes the notice fire on the first stopped step only.
            if (hited)
            {
                GameObject go = GameObject.Find("Main Camera");
                PlayArea PA = go.GetComponent<PlayArea>();
                PA.park = true;
                PA.parkingbarshow.SetActive(true);
                hited = false;
            }
        }
        else
        {

            // Any movement cancels parking: it hides the bar, zeroes PA.health and PA.b, stops the
            // "ptimer" coroutine, and arms hited for the next stop.
            GameObject go = GameObject.Find("Main Camera");
            PlayArea PA = go.GetComponent<PlayArea>();
            PA.park = false;
            PA.parkingbarshow.SetActive(false);
            PA.health = 0;
            PA.b = 0;
            hited = true;
            PA.StopCoroutine("ptimer");
        }
    }

    /// <summary>
    /// This runs each physics step while the bus overlaps a trigger. The pickup and drop branches
    /// check for "Main Camera" and PlayArea before using them, but the finish and checkpoint
    /// branches do not.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "CharacterPoint")
        {

            GameObject go = GameObject.Find("Main Camera");

            if (go)
            {
                PlayArea PA = go.GetComponent<PlayArea>();
                if (PA)
                {
                    // The flag tells PlayArea whether this stop is a pickup (true) or a drop
                    // (false).
                    PA.pickUpDropBool = true;
                    gethited();
                }
            }
        }

        else if (other.gameObject.tag == "CharcterDrop")
        {
            GameObject go = GameObject.Find("Main Camera");

            if (go)
            {
                PlayArea PA = go.GetComponent<PlayArea>();
                if (PA)
                {
                    PA.pickUpDropBool = false;
                    gethited();
                }
            }

        }

        else if (other.gameObject.tag == "FinishPoint")
        {
            GameObject go = GameObject.Find("Main Camera");
            PlayArea PA = go.GetComponent<PlayArea>();
            // Called again on every step while the bus stays inside the trigger.
            PA.CTT();
        }
        else if (other.gameObject.tag == "CheckPoint")
        {
            GameObject go = GameObject.Find("Main Camera");
            PlayArea PA = go.GetComponent<PlayArea>();
            PA.CTT();

        }
    }


    void checkFinish()
    {
        // Level completion needs the bus to be stopped with all four wheels on colliders tagged
        // "FinishPoint".
        if ((int)speed == 0)
        {
            // The && chain stops at the first wheel off the ground, so any wheel in the air skips
            // the check for that frame.
            if (RLWheelCollider.GetGroundHit(out WheelHitRL) && RRWheelCollider.GetGroundHit(out WheelHitRR) && FLWheelCollider.GetGroundHit(out WheelHitFL) && FRWheelCollider.GetGroundHit(out WheelHitFR))
            {
                if (WheelHitFL.collider.gameObject.tag == "FinishPoint" && WheelHitFR.collider.gameObject.tag == "FinishPoint" && WheelHitRL.collider.gameObject.tag == "FinishPoint" && WheelHitRR.collider.gameObject.tag == "FinishPoint")
                {
                    GameObject go = GameObject.Find("Main Camera");
                    PlayArea PA = go.GetComponent<PlayArea>();
                    // This runs every frame while the conditions hold. The two one-time flags are
                    // cleared after each call.
                    PA.gameComplete();

                    PA.oneTimeComplete = false;
                    PA.oneTimeGameover = false;
                }
            }
        }
    }
}
