// Stand-ins for the Flurry analytics SDK (namespace Analytics), the OneSignal push SDK and the
// platform's billing service: nothing leaves the machine. Each keeps what it was given and prints
// what it did. The billing service answers unpaid and restores nothing, unless a test's own call
// has marked a product paid.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics {
	public enum LogLevel { None, All }

	public interface IAnalytics {
		void SetLogLevel (LogLevel level);

		void StartSession (string iOSApiKey, string androidApiKey);

		void LogEvent (string eventName);
	}

	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>, new() {
		public static readonly T Instance = new T ();
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics {
		public string androidApiKey;
		public readonly List<string> loggedEvents = new List<string> ();

		public void SetLogLevel (LogLevel level) { }

		public void StartSession (string iOSApiKey, string androidApiKey) {
			this.androidApiKey = androidApiKey;
			Debug.Log ("Flurry: session started");
		}

		public void LogEvent (string eventName) {
			loggedEvents.Add (eventName);
			Debug.Log ("Flurry: " + eventName);
		}
	}
}

public class OSNotificationOpenedResult { }

public class OneSignal {
	public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

	public delegate void NotificationOpened (OSNotificationOpenedResult result);

	public static OSInFocusDisplayOption inFocusDisplayType;
	public static string appId;
	public static NotificationOpened notificationOpened;

	public static UnityBuilder StartInit (string appId) {
		OneSignal.appId = appId;
		return new UnityBuilder ();
	}

	public class UnityBuilder {
		public UnityBuilder HandleNotificationOpened (NotificationOpened handler) {
			notificationOpened = handler;
			return this;
		}

		public void EndInit () { Debug.Log ("OneSignal: initialized"); }
	}
}

public static class BillingService {
	/// <summary>
	/// The products paid for: only a test's own call adds one.
	/// </summary>
	public static readonly HashSet<string> paid = new HashSet<string> ();

	public static bool purchase (string productId) {
		Debug.Log ("Store: " + productId + (paid.Contains (productId) ? " paid" : " not paid"));
		return paid.Contains (productId);
	}

	public static string[] restore () {
		Debug.Log ("Store: " + paid.Count + " owned");
		return new List<string> (paid).ToArray ();
	}
}
