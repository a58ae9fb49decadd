/*
 * Bridges game code to two Android Java classes, one for ads and one for payments, whose names are
 * read at startup from a streaming asset. Awake starts loading that file. ILoad splits the file
 * into the two class names, and Init then binds the classes and the current activity and
 * initializes both. Init also creates the two callback GameObjects whose names the Java side
 * receives for replies. Most public calls check that the Java classes exist, so they do nothing
 * until Init has run. Pay(string) maps store product ids to numeric pay ids and codes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class Evledex4Unity : MonoBehaviour {
	private static Evledex4Unity mInstance;

	private AndroidJavaClass mAndroidAdClass = null;
	private AndroidJavaClass mAndroidPayClass = null;

	private AndroidJavaObject mAndroidGameObj;
	private AndroidJavaObject mActivity = null;
	private String AndroidAdClassName;
	readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
	private String AndroidPayClassName;
	private bool isShowVideoIcon;

	/// <summary>
	/// With no instance, this adds a new component. Its Awake assigns mInstance and starts Load, so
	/// the returned object is still loading its class names.
	/// </summary>
	public static Evledex4Unity Instance{
		get{
			if (mInstance == null) {
				mInstance = new GameObject().AddComponent<Evledex4Unity>();
			}
			return mInstance;
		}
	}

	public void Load()
	{
		string filepath = Application.streamingAssetsPath + "/0.dat";
		StartCoroutine(ILoad(filepath));

	}

	/// <summary>
	/// Streaming assets on Android sit inside the APK, hence WWW instead of file IO. A text such as
	/// "a.Ads_b.Pay" yields ad class "a.Ads" and pay class "b.Pay".
	/// </summary>
	private IEnumerator ILoad(string path)
	{
		WWW www = new WWW(path);
		yield return www;

		Debug.Log(www.text);
		string[] classNames = www.text.Split('_');
		AndroidAdClassName = classNames[0];
		AndroidPayClassName = classNames[1];
		Init ();
	}

	void Awake()
	{
		Debug.Log("Evledex4Unity Awake");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
		if (mInstance != null) {
			mInstance.Load ();
		}
	}

	/// <summary>
	/// Must run after ILoad has set both class names. The activity is fetched before the init calls
	/// because both need it.
	/// </summary>
	private void Init(){

		if (mAndroidAdClass == null) {
			mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
		}
		
		if (mAndroidPayClass == null) {
			mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
		}
		
		if(mActivity == null) {
			// The using block releases only the UnityPlayer class reference. The activity object
			// stays held in mActivity.
			using(AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName)) {
				mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
		if(mAndroidAdClass != null && mActivity != null)
			mAndroidAdClass.CallStatic("init", mActivity);

		if(mAndroidPayClass != null && mActivity != null)
			mAndroidPayClass.CallStatic("onCreate", mActivity);


		// This GameObject's name is passed to the ad class as its handle name before
		// AdVedioCallBack is added.
		GameObject advedioGameObj = new GameObject();
		advedioGameObj.name = "AdVedioCallBack";
		SetHandleName(advedioGameObj.name);
		advedioGameObj.AddComponent<AdVedioCallBack>();


		GameObject payHandlerGameObj = new GameObject();
		payHandlerGameObj.name = "PayCallback";
		if(mAndroidPayClass != null)
			mAndroidPayClass.CallStatic("setHandleName", payHandlerGameObj.name);
		payHandlerGameObj.AddComponent<AdPayCallback>();
	}

	
	/// <summary>
	/// No null check here; it is only called from Init after the ad class is created.
	/// </summary>
	private void SetHandleName(String name){
		mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
	}
	
	/// <summary>
	/// Banners are only logged, and only while "NoAds" is unset.
	/// </summary>
	public void ShowBanner(String position) {
		if(PlayerPrefs.GetInt("NoAds",0)==0){
			Debug.Log ("+++ ShowBanner: " + position);
		}
	}
	
	public void CloseBanner(){
		Debug.Log ("+++ CloseBanner: ");
	}

	public void ShowFullScreenAd(String type){
		if(PlayerPrefs.GetInt("NoAds",0)==0){
			Debug.Log ("+++ ShowFullScreenAd: " + type);
			if(mAndroidAdClass != null)
				mAndroidAdClass.CallStatic("showFullAd",mActivity,type);
		}
	}
	
	/// <summary>
	/// Unlike full-screen ads, videos ignore "NoAds", so rewarded videos still play after the
	/// ad-free purchase.
	/// </summary>
	public void ShowVideoAd(String type){
		Debug.Log ("+++ ShowVideoAd: " + type);
		if (mAndroidAdClass != null) {
			mAndroidAdClass.CallStatic ("showVideo", mActivity, type);
		}
	}

	public void MoreGame(){
		Debug.Log ("+++ MoreGame: ");
	}
	
	public void ExitGame(){
		if(mAndroidAdClass != null){
			Debug.Log ("+++ ExitGame: ");
			mAndroidAdClass.CallStatic("showExitDialog",mActivity, "Are you sure exit game?");
		}
	}
	
	public void Toast(String msg){
		Debug.Log ("+++ Show Toast:" + msg);
		if(mAndroidAdClass != null)
			mAndroidAdClass.CallStatic("showAlertDialog",msg);
	}



	public void Pay(int payid, String payStr){
		if (mAndroidPayClass != null) {
			Debug.Log("+++ pay id: " + payid);
			Debug.Log ("+++ pay Str: " + payStr);
			mAndroidPayClass.CallStatic ("doCharge", payid, payStr);
		}
	}

	/// <summary>
	/// Unknown product ids match no case, so no charge starts. For example, "coin.pack.2" becomes
	/// ProductCoinM with code "nsrc0003".
	/// </summary>
	public void Pay(String payStr)
	{
		switch (payStr) {
		case "com.fennoren.invictus.ptr.welcome.offer":
			Pay((int)EvleDexPayID.ProductAdsAndCoin, "nsrc0001");
			break;
		case "com.fennoren.invictus.ptr.coin.pack.1a":
			Pay((int)EvleDexPayID.ProductCoin, "nsrc0002");
			break;
		case "com.fennoren.invictus.ptr.coin.pack.2":
			Pay((int)EvleDexPayID.ProductCoinM, "nsrc0003");
			break;
		case "com.fennoren.invictus.ptr.coin.pack.3":
			Pay((int)EvleDexPayID.ProductCoinMM, "nsrc0004");
			break;
		case "com.fennoren.invictus.ptr.coin.pack.4":
			Pay((int)EvleDexPayID.ProductCoinMMM, "nsrc0005");
			break;
		case "com.fennoren.invictus.ptr.policecruiser":
			Pay((int)EvleDexPayID.ProductPoliceCruiser, "nsrc0006");
			break;
		case "com.fennoren.invictus.ptr.offroadcar":
			Pay((int)EvleDexPayID.ProductOffRoadCar, "nsrc0007");
			break;
		}
	}

	/// <summary>
	/// Only displays the doubled amount, for example gold 50 shows "Gold: 100". No gold is credited
	/// here.
	/// </summary>
	public void ShowVideoRewardDlg(int gold)
	{
		string msg = String.Format("Congratulations! Get a double rewards, Gold: {0}", gold * 2);
		Toast(msg);
	}

	/// <summary>
	/// Unknown ids leave costText unchanged. amountText is only logged.
	/// </summary>
	public void ChangeText(string id, Text amountText, Text costText){
		Debug.Log ("+++ id: " + id + " amount: " + amountText.text + " price: " + costText.text);

		switch (id) {
		case "com.fennoren.invictus.ptr.coin.pack.2":
			costText.text = "US$6.49";
			break;
		case "com.fennoren.invictus.ptr.coin.pack.3":
			costText.text = "US$19.99";
			break;
		case "com.fennoren.invictus.ptr.coin.pack.4":
			costText.text = "US$49.99";
			break;
		case "com.fennoren.invictus.ptr.coin.pack.1a":
			costText.text = "US$1.99";
			break;
		}
	}

	/// <summary>
	/// Overwrites any existing car price with a fixed label.
	/// </summary>
	public void ChangeText2(Text carPriceText)
	{
		Debug.Log ("+++ carPrice: " + carPriceText.text);
		carPriceText.text = "US$6.49";
	}
}
