/*
 * Receives video-ad results from native code and calls a one-shot bool callback when playback
 * finished. It also schedules delayed full-screen ads. Evledex4Unity.Init creates it on a
 * GameObject named "AdVedioCallBack", the name handed to the Java side. Awake keeps it as a
 * persistent singleton.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdVedioCallBack : MonoBehaviour {
	private Action<bool> callback_Bool;

	private static AdVedioCallBack mInstance;
	
	public static AdVedioCallBack Instance {
		get {
			return mInstance;
		}
	}
	
	private void Awake() {
		Debug.Log ("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Only the VIDEO_PLAY_FINISH code fires and clears the callback. Other codes leave it
	/// registered, so a later finish still delivers true.
	/// </summary>
	public void handleResult(String result) {
		Debug.Log ("+++AdVedioCallBack handleResult: " + result);

		if (!string.IsNullOrEmpty(result)) {
			if(int.Parse(result) == (int)AdVedioPlayResult.VIDEO_PLAY_FINISH){
				Debug.Log("+++AdVedioCallBack");
				if(callback_Bool == null)
					Debug.Log("demo1");
				if(callback_Bool != null){
					callback_Bool(true);
					callback_Bool = null;
				}
			}
		}
	}

	public void SetCallback(Action<bool> action){
		callback_Bool = action;
	}

	/// <summary>
	/// Uses realtimeSinceStartup, so the wait is unaffected by Time.timeScale (for example, a
	/// paused game). Ad number "11" waits 5 seconds and any other waits 0.3 seconds, checked once
	/// per frame.
	/// </summary>
	private IEnumerator IEShowDelay(string adNumber) {
		float delayTime = 0;
		if (adNumber == "11")
			delayTime = 5f;
		else
			delayTime = 0.3f;
		Debug.Log ("+++ IEnumerator IEShowDelay()");
		float t = Time.realtimeSinceStartup + delayTime;
		while (Time.realtimeSinceStartup < t){
			yield return 0;
		}
		Debug.Log("+++ Show Delay Ad after " + delayTime + " seconds");
		Evledex4Unity.Instance.ShowFullScreenAd(adNumber);
	}
	
	public void ShowDelayFullScreen(string adNumber) {
		CancelPauseAd ();

		Debug.Log ("+++ void ShowDelayFullScreen(string adNumber)");
		// Each call starts its own coroutine, so two quick calls show two ads.
		StartCoroutine("IEShowDelay",adNumber);
	}
	
	public void CancelPauseAd() {
		Debug.Log ("+++ void CancelPauseAd()");
	}
}
