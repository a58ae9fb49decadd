/*
 * Receives purchase results from the native payment side as comma-separated text, sets the ad-free
 * flag for one product and runs a one-shot callback set by the caller. Awake makes the component a
 * persistent singleton. Callers register a callback before starting a purchase, and handleResult
 * clears both callback slots on every call. PayCallback maps store product strings to coin amounts
 * passed to Profile.MoneyCheat.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour {
	private Action callback;
	private Action<String> callback_Str;

	private static AdPayCallback mInstance;

	public static AdPayCallback Instance {
		get {
			return mInstance;
		}
	}

	private void Awake() {
		Debug.Log ("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Expects "status,payId,payStr". For example "1,7,abc" parses pay id 7, checks it for ad-free,
	/// then hands "abc" to a string callback. Any status other than "1" skips this branch.
	/// </summary>
	public void handleResult(String result) {
		Debug.Log ("+++AdPayCallback handleResult: " + result);

		if (!string.IsNullOrEmpty(result)) {
			string[] infos = result.Split(',');
			if (infos[0].Equals("1")) {
				Debug.Log ("+++AdPayCallback payid : " + infos[1]);
				Debug.Log ("+++AdPayCallback payStr : " + infos[2]);

				CheckADFree(int.Parse(infos[1]));
				// At most one callback runs. The parameterless one wins if both are set.
				if(callback != null){
					callback();
					callback = null;
				}
				else if(callback_Str != null){
					callback_Str(infos[2]);
					callback_Str = null;
				}
			}
		}
		// Clearing here also covers failed or empty results, so each registration serves one
		// purchase attempt.
		callback = null;
		callback_Str = null;
	}

	public void SetCallback(Action<String> action){
		callback_Str = action;
	}

	public void SetCallback(Action action){
		callback = action;
	}

	/// <summary>
	/// The "NoAds" flag is read by Evledex4Unity's ShowBanner and ShowFullScreenAd.
	/// </summary>
	public void CheckADFree(int payID) {
		if (payID == (int)EvleDexPayID.ProductOffRoadCar) {
			PlayerPrefs.SetInt("NoAds", 1);
		}
	}

	public void PayCallback(String payStr)
	{
		switch (payStr) {
		case "com.fennoren.invictus.ptr.coin.pack.1a":
			Profile.MoneyCheat(40);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.2":
			Profile.MoneyCheat(240);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.3":
			Profile.MoneyCheat(1200);
			break;
		case "com.fennoren.invictus.ptr.coin.pack.4":
			Profile.MoneyCheat(4000);
			break;
		}
	}
}
