/*
 * A bus-stop character turns each frame to face the object tagged "Player" and loops between its
 * Idle and Walving clips. When an object tagged "Bus" hits it, it plays Deth, freezes the bus's
 * eye animation, stops the PlayArea timer and calls game over 5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BusStopBoyAnimation : MonoBehaviour
{
    GameObject bus;
    bool changeAmin;
    bool AnimOnOff;

    BGSound SoundObject;

    // Use this for initialization
    void Start()
    {
        lateCall();
    }

    public void lateCall()
    {
        AnimOnOff = true;
        GameObject go = GameObject.Find("ForSound");
        SoundObject = go.GetComponent<BGSound>();
        changeAmin = true;
        GetComponent<Animation>().Play("Idle");
        StartCoroutine("changeAnimation");
    }

    // Update is called once per frame
    void Update()
    {
        bus = GameObject.FindWithTag("Player");
        // Once a wave clip has finished, it goes back to Idle and clears the flag so this runs
        // once per wave.
        if (changeAmin && !GetComponent<Animation>().IsPlaying("Walving"))
        {
            changeAmin = false;
            GetComponent<Animation>().Stop("Walving");
            GetComponent<Animation>().Play("Idle");
        }
        transform.LookAt(bus.transform);
    }


    IEnumerator changeAnimation()
    {
        yield return new WaitForSeconds(0f);
        while (true)
        {
            // The int overload of Range excludes its upper bound, so temp is always 2 and each
            // cycle lasts 3.5 seconds.
            int temp = Random.Range(2, 3);
            GetComponent<Animation>().Stop("Idle");
            GetComponent<Animation>().Play("Walving");
            yield return new WaitForSeconds(temp);
            yield return new WaitForSeconds(1.5f);
            changeAmin = true;
        }


    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Bus")
        {
            StopCoroutine("changeAnimation");
            AnimOnOff = false;
            changeAmin = false;
            GetComponent<Animation>().Stop("Idle");
            GetComponent<Animation>().Stop("Walving");
            GetComponent<Animation>().Play("Deth");
            BusDrive.enableCameraFrontSide = true;
            // Setting the shared static flags holds the bus's crash eyes and stops the PlayArea
            // timer while the death plays.
            PlayArea.forTimer = false;
            StartCoroutine("dethCall");
        }
    }

    IEnumerator dethCall()
    {
        yield return new WaitForSeconds(5f);
        GameObject go = GameObject.Find("Main Camera");
        PlayArea PA = go.GetComponent<PlayArea>();
        PA.GameOverCall();
    }


}
