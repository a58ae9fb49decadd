using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using com.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the singletons, PlayerPrefs and the paid switch, run one at a time.
public class JobsTest {
	static readonly string StartLog;
	/// <summary>
	/// Charges pay id 3 with the pay string nsrc0003.
	/// </summary>
	const string Pack2 = "com.fennoren.invictus.ptr.coin.pack.2";

	// Runs before the first test, whichever it is.
	static JobsTest() {
		// The singleton is made inside Log, so its start-up output is captured only here and is
		// kept for the first test, whichever test touches Instance first.
		StartLog = Log(() => _ = Evledex4Unity.Instance);
	}

	static Evledex4Unity Game => Evledex4Unity.Instance;
	static int Coins => PlayerPrefs.GetInt("Money", 0);

	static string Log(Action call) {
		StringWriter log = new StringWriter();
		// The writer is not put back, so later output also goes here until the next Log; each
		// result holds only what was written during its own call.
		Console.SetOut(log);
		call();
		return log.ToString();
	}

	static void PayPaid(string product) {
		PaySdk.paid = true;
		try {
			Game.Pay(product);
		} finally {
			// Reset even when Pay throws, so later charges are answered unpaid again.
			PaySdk.paid = false;
		}
	}

	[Fact]
	public void StartReadsItsClassNamesAndNamesTheHandlersToBothSdks() {
		Assert.Contains("com.sdk.AdSdk_com.sdk.PaySdk", StartLog);
		Assert.Contains("ad sdk: init", StartLog);
		Assert.Contains("pay sdk: onCreate", StartLog);
		Assert.Contains("ad sdk: handler AdVedioCallBack", StartLog);
		Assert.Contains("pay sdk: handler PayCallback", StartLog);
	}

	[Fact]
	public void BannerAndMoreGamesOnlyLog() {
		string log = Log(() => { Game.ShowBanner("top"); Game.CloseBanner(); Game.MoreGame(); });
		Assert.Equal("+++ ShowBanner: top\n+++ CloseBanner: \n+++ MoreGame: \n", log);
	}

	[Fact]
	public void FullScreenAdShowsAtOnceAndAfterItsDelay() {
		Assert.Contains("ad sdk: full-screen ad 2", Log(() => Game.ShowFullScreenAd("2")));
		Stopwatch watch = Stopwatch.StartNew();
		string log = Log(() => AdVedioCallBack.Instance.ShowDelayFullScreen("3"));
		Assert.InRange(watch.Elapsed.TotalSeconds, 0.3, 4);
		Assert.Contains("ad sdk: full-screen ad 3", log);
	}

	[Fact]
	public void FinishedVideoRewards() {
		bool rewarded = false;
		AdVedioCallBack.Instance.SetCallback(done => rewarded = done);
		Game.ShowVideoAd("1");
		Assert.True(rewarded);
	}

	[Fact]
	public void ExitAsksFirst() {
		Assert.Contains("ad sdk: exit dialog Are you sure exit game?", Log(Game.ExitGame));
	}

	[Fact]
	public void ToastAndDoubledRewardShowAnAlert() {
		string log = Log(() => { Game.Toast("Hello"); Game.ShowVideoRewardDlg(50); });
		Assert.Contains("ad sdk: alert Hello", log);
		// The dialog shows the amount doubled: 50 becomes 100.
		Assert.Contains("ad sdk: alert Congratulations! Get a double rewards, Gold: 100", log);
	}

	[Fact]
	public void UnpaidPurchaseRunsNoCallbackAndAddsNoCoins() {
		int coins = Coins;
		bool called = false;
		AdPayCallback.Instance.SetCallback(() => called = true);
		Assert.Contains("pay sdk: charge 3 nsrc0003 unpaid", Log(() => Game.Pay(Pack2)));
		Assert.False(called);
		Assert.Equal(coins, Coins);
	}

	[Fact]
	public void PaidCoinPacksAddTheirCoins() {
		int coins = Coins;
		foreach (string pack in new[] { "1a", "2", "3", "4" }) {
			string product = "com.fennoren.invictus.ptr.coin.pack." + pack;
			AdPayCallback.Instance.SetCallback(() => AdPayCallback.Instance.PayCallback(product));
			PayPaid(product);
		}
		// The four packs add 40 + 240 + 1200 + 4000 = 5480 coins.
		Assert.Equal(coins + 40 + 240 + 1200 + 4000, Coins);
	}

	[Fact]
	public void StorePricesAreSet() {
		Text amount = new Text { text = "1" }, cost = new Text(), carPrice = new Text { text = "" };
		Game.ChangeText("com.fennoren.invictus.ptr.coin.pack.3", amount, cost);
		Game.ChangeText2(carPrice);
		Assert.Equal("US$19.99", cost.text);
		Assert.Equal("US$6.49", carPrice.text);
	}

	[Fact]
	public void OnlyPaidOffRoadCarRemovesFullScreenAdsButNotVideos() {
		try {
			PayPaid("com.fennoren.invictus.ptr.policecruiser");
			Assert.Contains("full-screen ad", Log(() => Game.ShowFullScreenAd("2")));
			// The police cruiser left full-screen ads on; only the off-road car sets NoAds.
			PayPaid("com.fennoren.invictus.ptr.offroadcar");
			string log = Log(() => { Game.ShowBanner("top"); Game.ShowFullScreenAd("2"); Game.ShowVideoAd("1"); });
			Assert.DoesNotContain("ShowBanner", log);
			Assert.DoesNotContain("full-screen ad", log);
			Assert.Contains("ad sdk: video 1", log);
		} finally {
			// Cleared so that the other tests, which share PlayerPrefs, still get ads.
			PlayerPrefs.SetInt("NoAds", 0);
		}
	}

	[Fact]
	public void OtherOrEmptyVideoResultGivesNoReward() {
		bool rewarded = false;
		AdVedioCallBack.Instance.SetCallback(done => rewarded = done);
		AdVedioCallBack.Instance.handleResult("0");
		AdVedioCallBack.Instance.handleResult("");
		Assert.False(rewarded);
	}

	[Fact]
	public void AnyPurchaseAnswerClearsBothCallbacks() {
		List<string> got = new List<string>();
		AdPayCallback.Instance.SetCallback(() => got.Add("action"));
		AdPayCallback.Instance.SetCallback(s => got.Add(s));
		// The unpaid charge clears both callbacks without running them, so the next paid charge
		// runs nothing; the new string callback gets nsrc0003 once and is then cleared by its own
		// answer.
		Game.Pay(Pack2);
		PayPaid(Pack2);
		AdPayCallback.Instance.SetCallback(s => got.Add(s));
		PayPaid(Pack2);
		PayPaid(Pack2);
		Assert.Equal(new[] { "nsrc0003" }, got);
	}

	[Fact]
	public void ActionCallbackRunsInsteadOfTheStringOne() {
		List<string> got = new List<string>();
		AdPayCallback.Instance.SetCallback(s => got.Add(s));
		AdPayCallback.Instance.SetCallback(() => got.Add("action"));
		PayPaid(Pack2);
		Assert.Equal(new[] { "action" }, got);
	}

	[Fact]
	public void UnknownProductChargesNothingAndKeepsItsPrice() {
		Text amount = new Text { text = "1" }, cost = new Text { text = "?" };
		string log = Log(() => { Game.Pay("unknown"); Game.ChangeText("unknown", amount, cost); });
		Assert.DoesNotContain("pay sdk", log);
		Assert.Equal("?", cost.text);
	}
}
