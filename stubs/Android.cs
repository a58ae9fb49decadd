// Stand-ins for the Java side of the device, reached by class name through AndroidJavaClass:
// Unity's player, the ad SDK and the pay SDK. No ad, dialog or charge is real: each is logged.
using UnityEngine;

namespace com.unity3d.player {
	public static class UnityPlayer {
		public static AndroidJavaObject currentActivity = new AndroidJavaObject();

		// Calls the method on each script of the object with that name, as Unity's message does.
		public static void UnitySendMessage(string objectName, string methodName, string message) {
			foreach (GameObject o in GameObject.all.ToArray())
				if (o.name == objectName)
					foreach (MonoBehaviour c in o.components)
						c.Call(methodName, message);
		}
	}
}

namespace com.sdk {
	public static class AdSdk {
		const string VIDEO_PLAY_FINISH = "1";
		static string handleName;

		public static void init(AndroidJavaObject activity) {
			Debug.Log("ad sdk: init");
		}

		public static void setHandleName(AndroidJavaObject activity, string name) {
			Debug.Log("ad sdk: handler " + name);
			handleName = name;
		}

		public static void showFullAd(AndroidJavaObject activity, string type) {
			Debug.Log("ad sdk: full-screen ad " + type);
		}

		// The video plays to its end.
		public static void showVideo(AndroidJavaObject activity, string type) {
			Debug.Log("ad sdk: video " + type);
			com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", VIDEO_PLAY_FINISH);
		}

		public static void showExitDialog(AndroidJavaObject activity, string message) {
			Debug.Log("ad sdk: exit dialog " + message);
		}

		public static void showAlertDialog(string message) {
			Debug.Log("ad sdk: alert " + message);
		}
	}

	public static class PaySdk {
		// Every charge is answered unpaid; only a test's own call sets this.
		public static bool paid;
		static string handleName;

		public static void onCreate(AndroidJavaObject activity) {
			Debug.Log("pay sdk: onCreate");
		}

		public static void setHandleName(string name) {
			Debug.Log("pay sdk: handler " + name);
			handleName = name;
		}

		public static void doCharge(int payid, string payStr) {
			Debug.Log("pay sdk: charge " + payid + " " + payStr + (paid ? " paid" : " unpaid"));
			com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
		}
	}
}
