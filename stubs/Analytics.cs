// Stand-in for the Google Analytics v4 plug-in: the tracker's settings are kept, and sessions,
// screens and events are written to the log instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode, IOSTrackingCode, otherTrackingCode, productName, bundleVersion, bundleIdentifier;

	public void StartSession () { Debug.Log ("GA session: " + otherTrackingCode + " " + productName + " " + bundleVersion); }

	public void LogScreen (string title) { Debug.Log ("GA screen: " + title); }

	public void LogEvent (EventHitBuilder builder) { Debug.Log ("GA event: " + builder.category + " / " + builder.action); }
}

public class EventHitBuilder
{
	internal string category, action;

	public EventHitBuilder SetEventCategory (string eventCategory)
	{
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction (string eventAction)
	{
		action = eventAction;
		return this;
	}
}
