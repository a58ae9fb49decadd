// The start: does Unity's part. It creates the scripts through Evledex4Unity.Instance,
// then makes the game's call that each line of standard input names.
using System;
using UnityEngine;
using UnityEngine.UI;

Evledex4Unity game = Evledex4Unity.Instance;
string line;
while ((line = Console.ReadLine()) != null) {
	// Splitting into at most two parts keeps the argument whole: "toast Hello world" gives "toast"
	// and "Hello world", and a line with no space gets an empty argument.
	string[] words = line.Split(' ', 2);
	string arg = words.Length > 1 ? words[1] : "";
	switch (words[0]) {
	case "banner":
		game.ShowBanner(arg);
		break;
	case "closebanner":
		game.CloseBanner();
		break;
	case "fullscreen":
		game.ShowFullScreenAd(arg);
		break;
	case "delayed":
		AdVedioCallBack.Instance.ShowDelayFullScreen(arg);
		break;
	case "video":
		// The callback goes in before the call, since the video's result arrives while ShowVideoAd
		// is still running.
		AdVedioCallBack.Instance.SetCallback(done => Debug.Log("video reward: " + done));
		game.ShowVideoAd(arg);
		break;
	case "reward":
		game.ShowVideoRewardDlg(int.Parse(arg));
		break;
	case "toast":
		game.Toast(arg);
		break;
	case "exit":
		game.ExitGame();
		break;
	case "moregame":
		game.MoreGame();
		break;
	case "pay":
		// Set before Pay for the same reason: the pay answer comes back during Pay.
		AdPayCallback.Instance.SetCallback(() => AdPayCallback.Instance.PayCallback(arg));
		game.Pay(arg);
		Debug.Log("coins: " + PlayerPrefs.GetInt("Money", 0));
		break;
	case "prices":
		// The texts start as "?", so a product that ChangeText doesn't know prints "?" as its
		// price.
		Text amount = new Text { text = "?" }, cost = new Text { text = "?" }, carPrice = new Text { text = "?" };
		game.ChangeText(arg, amount, cost);
		game.ChangeText2(carPrice);
		Debug.Log("price: " + cost.text + ", car: " + carPrice.text);
		break;
	default:
		Debug.Log("unknown call: " + line);
		break;
	}
}
