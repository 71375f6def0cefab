/*
 * The tests boot the main scene for a given store name and check coin packs, adverts and store
 * links through gold, PlayerPrefs, panels and the captured log, where adverts and opened addresses
 * appear as printed lines.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 to 11: coin packs, ads, store links and quit, on the start's main scene.</summary>
public class StoreTests : SceneTest
{
	UI_Script ui => Get<UI_Script>("UI_Script");
	Storefront store => Get<Storefront>("Storefront");

	/// <summary>
	/// Paying alone adds nothing. The first PayPending credits 3000 on google and nothing on the
	/// other stores, and a second PayPending credits nothing more.
	/// </summary>
	[Theory]
	[InlineData("google", 3000)]
	[InlineData("amazon", 0)]
	[InlineData("ios", 0)]
	public void ACoinPackAddsNothingUnpaidAndItsCoinsOnceWhenPaidOnGoogle(string appstore, int coins)
	{
		Boot(appstore);
		int gold = ui.gold;
		store.PayTwoDollar();
		Assert.Equal(gold, ui.gold);

		GoogleIAB.PayPending();
		Assert.Equal(gold + coins, ui.gold);
		Assert.Equal(gold + coins, PlayerPrefs.GetInt("Gold"));
		GoogleIAB.PayPending();
		Assert.Equal(gold + coins, ui.gold);
	}

	[Fact]
	public void TheRewardedVideoShowsWhenCachedElseTheStoreMessage()
	{
		// Right after start the video is not ready, so the store message shows. One second later
		// the same call shows the video.
		store.watch_Ad_Now();
		Assert.True(store.storeMessage.activeSelf);
		Assert.DoesNotContain("rewarded video shown", log.ToString());
		Type("wait 1");
		store.watch_Ad_Now();
		Assert.Contains("Chartboost: rewarded video shown", log.ToString());
	}

	[Fact]
	public void AnInterstitialShowsOnRequestAndAfterAResult()
	{
		Type("Storefront show_Ad_Now");
		Assert.Contains("Chartboost: interstitial shown", log.ToString());
		log.GetStringBuilder().Clear();
		Type("Gambler BetOn_1", "Thrower CompareScore");
		Assert.Contains("Chartboost: interstitial shown", log.ToString());
	}

	/// <summary>
	/// The test clears the static shown flag wherever a new run begins. NoAdverts blocks the
	/// interstitial on the next Boot. The last part loads level 1 directly so that inEditor can be
	/// set before the first frame.
	/// </summary>
	[Fact]
	public void TheStartUpInterstitialShowsOncePerRunAndNotWithNoAdverts()
	{
		Assert.Contains("AppLovin: interstitial shown", log.ToString());
		log.GetStringBuilder().Clear();
		Type("Stages LoadMainMenu", "wait 1");
		Assert.DoesNotContain("AppLovin", log.ToString());
		Assert.Null(GameObject.Find("AppLovingSettings"));

		PlayerPrefs.SetInt("NoAdverts", 1);
		Boot("google");
		Assert.DoesNotContain("AppLovin", log.ToString());

		PlayerPrefs.SetInt("NoAdverts", 0);
		Engine.Reset();
		AppLovingSettings.shown = false;
		Application.LoadLevel(1);
		Get<AppLovingSettings>("AppLovingSettings").inEditor = true;
		Engine.Frame();
		Assert.Contains("IN EDITOR MODE", log.ToString());
		Assert.DoesNotContain("AppLovin: interstitial shown", log.ToString());
	}

	[Theory]
	[InlineData("google", "AndroidButton", "market://search?q=pub:", "market://details?id=")]
	[InlineData("amazon", "AndroidButton", "amzn://apps/android?p=com.example.moreapps", "amzn://apps/android?p=com.example.throwgame")]
	[InlineData("ios", "IosButton", "/sample-developer/", "/other-developer/")]
	[InlineData("", null, null, null)]
	public void StoreLinksOpenTheStoresAddressAndQuitEnds(string appstore, string button, string moreGames, string rate)
	{
		Boot(appstore);
		// With an empty store name, AndroidButton must be off and no address may open. Every row
		// ends with Quit setting Engine.quit.
		Assert.Equal(button != null, Get(button ?? "AndroidButton").activeSelf);
		Type("UI_Script MoreGames", "UI_Script RateGame");
		if (appstore == "")
			Assert.DoesNotContain("Opening", log.ToString());
		else
		{
			Assert.Contains(moreGames, log.ToString());
			Assert.Contains(rate, log.ToString());
		}
		Type("UI_Script Quit");
		Assert.True(Engine.quit);
	}
}
