/*
 * Cycles a RawImage through imageArray every two seconds, and click asks the ForAdd object for
 * more games.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class change : MonoBehaviour {

    public Texture[] imageArray;
    public int currentImage;
    public RawImage first;
    // Use this for initialization
    void Start()
    {
        currentImage = 0;
        StartCoroutine(cycleImages());
    }

    IEnumerator cycleImages()
    {
        yield return new WaitForSeconds(2f);

        currentImage++;
        // Wraps past the last index, so with three images the order after Start is 1, 2, 0, 1.
        if (currentImage > imageArray.Length - 1)
        {
            currentImage = 0;
        }
        first.texture = imageArray[currentImage];
        StartCoroutine(cycleImages());
    }
	public void click(){
		GameObject go = GameObject.Find ("ForAdd");
		GoogleMobileAdsDemoScript g = go.GetComponent<GoogleMobileAdsDemoScript>();
		g.moregames ();
	}
}
