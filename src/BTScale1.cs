/*
 * Every frame, resizes this object to realwidth by realheight times the parent's smaller scale
 * against a 1032 by 600 reference.
 */
using UnityEngine;
using UnityEngine.UI;
public class BTScale1 : MonoBehaviour {

	public RectTransform parentsize;
	public float realwidth;
	public float realheight;

	void Update () 
	{
		var canvasw=parentsize.rect.width/1032f;
		var canvash=parentsize.rect.height/600f;
		var sca=0f;
		// The smaller ratio wins so the element fits; a 2064 by 900 parent gives 2 and 1.5, so
		// 1.5.
		if (canvasw<canvash)
			sca = canvasw;
		else
			sca = canvash;
		this.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2(realwidth*sca ,realheight*sca);

	}
}
