using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen steering wheel of control mode 3. A finger turns it by its angle around the
/// wheel's centre, up to maximumSteeringAngle either way; let go, it turns back to the centre.
/// </summary>
public class SteeringWheel : MonoBehaviour
{
	public RawImage wheel;
	public EventTrigger wheelEvents;
	public float maximumSteeringAngle = 200f;
	public float wheelReleasedSpeed = 350f;
	public bool getStarted;
	public BusDrive bus;
	public p_cardrive car;

	public float wheelAngle;
	float wheelPrevAngle;
	bool wheelBeingHeld;

	/// <summary>
	/// Takes the active bus as the vehicle to steer and hooks the wheel's press, drag and release.
	/// </summary>
	public void assignEvent ()
	{
		bus = GameObject.FindWithTag ("Bus").GetComponent<BusDrive> ();
		hook (EventTriggerType.PointerDown, PressEvent);
		hook (EventTriggerType.Drag, DragEvent);
		hook (EventTriggerType.PointerUp, ReleaseEvent);
	}

	void hook (EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> call)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry ();
		entry.eventID = type;
		entry.callback.AddListener (call);
		wheelEvents.triggers.Add (entry);
	}

	// The finger's angle around the wheel's centre, clockwise from straight up.
	float fingerAngle (BaseEventData eventData)
	{
		Vector2 d = ((PointerEventData)eventData).position - (Vector2)wheel.rectTransform.position;
		return Mathf.Atan2 (d.x, d.y) * Mathf.Rad2Deg;
	}

	public void PressEvent (BaseEventData eventData)
	{
		wheelBeingHeld = true;
		wheelPrevAngle = fingerAngle (eventData);
	}

	public void DragEvent (BaseEventData eventData)
	{
		float angle = fingerAngle (eventData);
		wheelAngle = Mathf.Clamp (wheelAngle + Mathf.DeltaAngle (wheelPrevAngle, angle), -maximumSteeringAngle, maximumSteeringAngle);
		wheelPrevAngle = angle;
	}

	public void ReleaseEvent (BaseEventData eventData)
	{
		DragEvent (eventData);
		wheelBeingHeld = false;
	}

	void Update ()
	{
		if (!wheelBeingHeld)
			wheelAngle = Mathf.MoveTowards (wheelAngle, 0f, wheelReleasedSpeed * Time.deltaTime);
		wheel.rectTransform.eulerAngles = new Vector3 (0f, 0f, -wheelAngle);
		if (!getStarted)
			return;

		// A full turn gives the largest steer, 30; left is negative.
		float steer = wheelAngle / maximumSteeringAngle * 30f;
		if (bus && PlayerPrefs.GetInt ("Control") == 3) {
			bus.currentsteer = steer;
			bus.leftCheck = steer < 0;
			bus.rightCheck = steer > 0;
		}
		// The car scene has no control choice: the wheel is its only steering.
		if (car) {
			car.currentsteer = steer;
			car.leftCheck = steer < 0;
			car.rightCheck = steer > 0;
		}
	}
}
