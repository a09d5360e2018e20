/*
 * Exercises the Menu component in the main menu scene (Open(0)) and the map scene (Open(1)): ad
 * setup, the coin label, paid map unlocking kept in PlayerPrefs, launching a level, saving
 * settings, rewarded coins and quitting. Each test seeds PlayerPrefs before Open, because the
 * checks rely on the opened scene reading saved values. It then calls Menu methods directly and
 * advances time with Host.Frame so deferred work such as scene loads and ad callbacks can run.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {

	/// <summary>
	/// Expression-bodied, so it searches again on every access instead of caching one instance.
	/// </summary>
	static Menu Menu => Find<Menu> ("Menu");

	[Fact]
	public void MainMenuInitializesAdsAndShowsTheSavedCoinsEveryFrame () {
		PlayerPrefs.SetInt ("Coins", 55);
		Open (0);
		Assert.True (Appodeal.isLoaded (1) && Appodeal.isLoaded (128));
		Assert.Equal ("55", Find<Text> ("Coins").text);
		// The pref is changed without touching the menu, so the label can only update if it
		// re-reads the value each frame.
		PlayerPrefs.SetInt ("Coins", 60);
		Host.Frame (FrameTime);
		Assert.Equal ("60", Find<Text> ("Coins").text);
	}

	[Fact]
	public void PlayShowsTheLoadingImageAndAnAdThenLoadsTheMap () {
		Open (0);
		Menu.Play ();
		Assert.True (Menu.FonLoad.enabled);
		Host.Frame (FrameTime);
		// Order matters: the interstitial is shown after the menu scene's event and before the map
		// scene loads.
		Assert.Equal (new[] { "scene 0 loaded", "ad shown: interstitial", "scene 1 loaded" }, Host.events);
		Assert.NotNull (Host.Find ("Map1"));
	}

	[Fact]
	public void MapOneIsBoughtOnceForFortyCoinsThenSelectedFree () {
		PlayerPrefs.SetInt ("Coins", 55);
		Open (1);
		// 55 saved coins minus the 40-coin price leaves 15, and the purchase is stored as Level1 =
		// 1.
		Menu.ButOpenLevel (1);
		Assert.Equal (15, Coins);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level1"));
		Assert.Equal (1, Menu.ModeLevel);
		Assert.Equal (Menu.SpriteMap1, Menu.MapOpen1.sprite);
		Assert.Equal (Menu.SpriteFonMap1, Menu.FonMap.sprite);
		Menu.ButOpenLevel (0);
		Assert.Equal (0, Menu.ModeLevel);
		Assert.Equal (Menu.SpriteFonMap0, Menu.FonMap.sprite);
		// Reselecting the bought map must not charge again, so coins stay at 15.
		Menu.ButOpenLevel (1);
		Assert.Equal (15, Coins);
		Assert.Equal (1, Menu.ModeLevel);
	}

	[Fact]
	public void MapOneWithTooFewCoinsNeitherChargesNorSelects () {
		PlayerPrefs.SetInt ("Coins", 39);
		Open (1);
		// Map 2 is selected first so the check can show a failed purchase keeps that selection; 39
		// coins is one short of 40.
		Menu.ButOpenLevel (2);
		Menu.ButOpenLevel (1);
		Assert.Equal (39, Coins);
		Assert.Equal (2, Menu.ModeLevel);
		Assert.Equal (Menu.SpriteFonMap2, Menu.FonMap.sprite);
		Assert.NotEqual (Menu.SpriteMap1, Menu.MapOpen1.sprite);
	}

	[Fact]
	public void BoughtMapOneShowsUnlockedAndIsFreeInANewMapScene () {
		// The saved flag alone, with no coins, is enough for a fresh scene to show map 1 unlocked
		// and select it free.
		PlayerPrefs.SetInt ("Level1", 1);
		Open (1);
		Assert.Equal (Menu.SpriteMap1, Menu.MapOpen1.sprite);
		Menu.ButOpenLevel (1);
		Assert.Equal (1, Menu.ModeLevel);
		Assert.Equal (0, Coins);
	}

	[Fact]
	public void PlayGameLoadsTheLevelOfTheChosenMap () {
		Open (1);
		Menu.ButOpenLevel (2);
		Menu.PlayGame ();
		Assert.True (Menu.FonLoad.enabled);
		Host.Frame (FrameTime);
		Assert.Equal (1, Ads);
		// Map 2 leads to scene 4, with one ad counted before that load.
		Assert.Equal (4, Scene);
		Assert.NotNull (Player);
	}

	[Fact]
	public void SettingsShowAndSaveTheAimSliderWithoutTheAdSdk () {
		PlayerPrefs.SetFloat ("AimSlider", 2.5f);
		Open (0);
		// The SDK is initialised again here so the check below can show settings open and save
		// with no ad loaded.
		Appodeal.initialize ("", 0);
		Menu.OnSettings ();
		Host.Frame (FrameTime);
		Host.Frame (FrameTime);
		Assert.False (Appodeal.isLoaded (129));
		Slider slider = Find<Slider> ("AimSlider");
		Assert.Equal (2.5f, slider.value);
		slider.value = 4;
		// Leaving settings stores the slider's 4 and returns to scene 0.
		Menu.BackMenu ();
		Host.Frame (FrameTime);
		Assert.Equal (4f, PlayerPrefs.GetFloat ("AimSlider"));
		Assert.Equal (0, Scene);
	}

	[Fact]
	public void RewardedVideoPaysFifteenCoinsThroughTheMenusCallback () {
		PlayerPrefs.SetInt ("Coins", 5);
		Open (0);
		// With one at 2 the call shows no ad; at 0 it does, and after a frame 5 + 15 = 20 coins
		// are shown.
		Menu.one = 2;
		Menu.VideoNagrad ();
		Assert.DoesNotContain ("ad shown: rewarded video", Host.events);
		Menu.one = 0;
		Menu.VideoNagrad ();
		Host.Frame (FrameTime);
		Assert.Contains ("ad shown: rewarded video", Host.events);
		Assert.Equal ("20", Find<Text> ("Coins").text);
	}

	[Fact]
	public void ExitGameQuits () {
		Open (0);
		Menu.ExitGame ();
		Assert.Contains ("application quit", Host.events);
	}
}
