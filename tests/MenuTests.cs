/*
 * Plays the three menu scenes through the Play helpers: the main menu's sound toggle, control
 * modes, links, splash and banners; the paint screen with its prices, locks, purchases and saved
 * choice; and the level select with stored unlocks, the loading panel and interstitials. Each test
 * opens its scene with fresh prefs and cleared public static bools. Admob's interstitial count is
 * not reset, so it is read before each action and compared after.
 */
using admob;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The main menu, the paint shop and the level select.</summary>
public class MenuTests
{
	/// <summary>
	/// Opening Main shows unmute with audio playing, one StartApp splash and the mainAd banner.
	/// </summary>
	[Fact]
	public void MenuOpensWithSoundStateControlModeSplashAndBanner()
	{
		int splashes = StartApp.StartAppWrapper.splashesShown;
		Open("Main");
		Assert.True(Shown("unmute") && !Shown("mute") && !AudioListener.pause);
		Assert.Equal(splashes + 1, StartApp.StartAppWrapper.splashesShown);
		Assert.True(Banner("mainAd"));
		Main.soundOff = true;
		Main.tilt = true;
		// Game.Start skips Open, so soundOff and tilt set above survive: the menu starts muted
		// with audio paused, and the control mode comes back as button with tilt cleared.
		Game.Start("Main");
		Assert.True(Shown("mute") && !Shown("unmute") && AudioListener.pause);
		Assert.True(Main.button && !Main.tilt && !Main.steer);
	}

	/// <summary>
	/// Back from the paint screen lands on Main behind Loading, with ads in place of mainAd and one
	/// interstitial; taps go nowhere for five seconds, then the panel and ads banner go with no
	/// second interstitial.
	/// </summary>
	[Fact]
	public void BackFromBusScreenShowsLoadingAndInterstitialForFiveSeconds()
	{
		Open("BusSelection");
		int shown = Admob.Instance().interstitialsShown;
		Do("Back");
		Assert.Equal("Main", Host.scene);
		Assert.True(Shown("Loading") && Banner("ads") && !Banner("mainAd"));
		Assert.Equal(shown + 1, Admob.Instance().interstitialsShown);
		Assert.Contains("nothing to tap", Do("Play"));
		Do("wait 5");
		Assert.True(!Shown("Loading") && !Banner("ads") && Banner("mainAd"));
		Assert.Equal(shown + 1, Admob.Instance().interstitialsShown);
	}

	[Fact]
	public void PlayOpensBusSelection()
	{
		Open("Main");
		Do("Play");
		Assert.Equal("BusSelection", Host.scene);
	}

	/// <summary>
	/// Each control button picks one of three modes and clears the others, then closes Setting and
	/// swaps setAds back for mainAd.
	/// </summary>
	[Fact]
	public void ControlsSetOneModeAndClose()
	{
		Open("Main");
		Do("Controls");
		Assert.True(Shown("Setting") && Banner("setAds") && !Banner("mainAd"));
		Do("Tilt");
		Assert.True(Main.tilt && !Main.button && !Main.steer);
		Assert.True(!Shown("Setting") && !Banner("setAds") && Banner("mainAd"));
		Do("Controls", "Steering");
		Assert.True(Main.steer && !Main.tilt);
		Do("Controls", "Button");
		Assert.True(Main.button && !Main.steer);
	}

	/// <summary>
	/// Muting pauses the audio listener and shows mute, and both hold after a trip to the paint
	/// screen and back.
	/// </summary>
	[Fact]
	public void SoundPausesAndComesBackAcrossScenes()
	{
		Open("Main");
		Do("unmute");
		Assert.True(AudioListener.pause && Shown("mute"));
		Do("Play", "Back", "wait 5");
		Assert.True(AudioListener.pause && Shown("mute") && !Shown("unmute"));
		Do("mute");
		Assert.True(!AudioListener.pause && Shown("unmute"));
	}

	/// <summary>
	/// Each button opens an address containing the fragment checked, read back from
	/// Application.lastOpened.
	/// </summary>
	[Fact]
	public void RateMoreAndPrivacyOpenTheirAddresses()
	{
		Open("Main");
		Do("RateUs");
		Assert.Contains("details?id=", Application.lastOpened);
		Do("MoreGame");
		Assert.Contains("developer?id=", Application.lastOpened);
		Do("Privacy");
		Assert.Contains("privacy-policy", Application.lastOpened);
	}

	/// <summary>
	/// Next wraps from paints[2] to paints[0]; Prev at 0 stays at 0. Both save the index under bus.
	/// </summary>
	[Fact]
	public void NextWrapsPrevStopsAtZeroAndBothSave()
	{
		Open("BusSelection");
		Do("Next");
		Assert.Same(Scenes.paints[1], Scenes.busPaint.mainTexture);
		Assert.Equal(1, PlayerPrefs.GetInt("bus"));
		Do("Next", "Next");
		Assert.Same(Scenes.paints[0], Scenes.busPaint.mainTexture);
		Do("Prev");
		Assert.Same(Scenes.paints[0], Scenes.busPaint.mainTexture);
		Assert.Equal(0, PlayerPrefs.GetInt("bus"));
	}

	/// <summary>
	/// With 50 cash, paint 1 is locked with its shop button and first price, and paint 2 counts as
	/// bought because UnlockBus2 holds 2; holding 1, it stays locked with the second price.
	/// </summary>
	[Fact]
	public void EachPaintShowsSelectOrLockShopAndPrice()
	{
		Open("BusSelection", ("UnlockBus2", 2), ("Cash", 50));
		Assert.Contains("cashText=50", Game.Screen());
		Do("Next");
		Assert.True(Shown("Lock") && Shown("b_shop") && Shown("text1") && !Shown("text2") && !Shown("b_select"));
		Do("Next");
		Assert.True(Shown("b_select") && !Shown("Lock") && !Shown("b_shop") && !Shown("text2"));
		Open("BusSelection", ("UnlockBus2", 1));
		Do("Next", "Next");
		Assert.True(Shown("Lock") && Shown("text2"));
	}

	/// <summary>
	/// Paint 1 costs 1000, taking 2500 to 1500 and storing 1 under UnlockBus1; paint 2 costs more
	/// than 1500, so neither its unlock nor the cash changes.
	/// </summary>
	[Fact]
	public void ShopBuysPaintsForTheirPriceAndNothingWithTooLittleCash()
	{
		Open("BusSelection", ("Cash", 2500));
		Do("Next", "b_shop");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockBus1"));
		Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));
		Assert.True(Shown("b_select") && !Shown("Lock"));
		Do("Next", "b_shop");
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockBus2"));
		Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));
		Assert.True(Shown("Lock") && Shown("b_shop"));
	}

	/// <summary>
	/// b_select opens the level select; Back returns to Main with the ads banner and no busAd.
	/// </summary>
	[Fact]
	public void SelectOpensLevelsAndBackReturnsToMenu()
	{
		Open("BusSelection");
		Do("b_select");
		Assert.Equal("Levels", Host.scene);
		Open("BusSelection");
		Do("Back");
		Assert.Equal("Main", Host.scene);
		Assert.True(Banner("ads") && !Banner("busAd"));
	}

	/// <summary>
	/// Leaving the paint screen on locked paint 1 still starts Gameplay with paints[0]; the
	/// four-second wait covers the level button's load delay.
	/// </summary>
	[Fact]
	public void LeavingOnALockedPaintDrivesTheDefaultPaint()
	{
		Open("BusSelection");
		Do("Next", "Back", "wait 5", "Play", "b_select", "Level1", "wait 4");
		Assert.Equal("Gameplay", Host.scene);
		Assert.Same(Scenes.paints[0], Scenes.busPaint.mainTexture);
	}

	/// <summary>
	/// UnlockN holding N hides lock N + 1: Unlock1 and Unlock3 lift lock2 and lock4, while 8 in
	/// Unlock9 leaves lock10. A locked button can't be tapped, and Level2 stores LevelStart 1.
	/// </summary>
	[Fact]
	public void LocksHideByStoredUnlocksAndCoverTheirLevels()
	{
		Open("Levels", ("Unlock1", 1), ("Unlock3", 3), ("Unlock9", 8));
		Assert.True(!Shown("lock2") && Shown("lock3") && !Shown("lock4") && Shown("lock10"));
		Assert.Contains("nothing to tap", Do("Level3"));
		Do("Level2");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelStart"));
	}

	/// <summary>
	/// Level1 stores LevelStart 0, shows Loading with ads instead of levelAd and one interstitial,
	/// and loads Gameplay between 3.8 and 3.9 seconds, where the ads banner is gone.
	/// </summary>
	[Fact]
	public void LevelButtonSavesLevelShowsLoadingAndAdThenLoadsGameplay()
	{
		Open("Levels");
		int shown = Admob.Instance().interstitialsShown;
		Do("Level1");
		Assert.Equal(0, PlayerPrefs.GetInt("LevelStart"));
		Assert.True(Shown("Loading") && Banner("ads") && !Banner("levelAd"));
		Assert.Equal(shown + 1, Admob.Instance().interstitialsShown);
		Do("wait 3.8");
		Assert.Equal("Levels", Host.scene);
		Do("wait 0.1");
		Assert.Equal("Gameplay", Host.scene);
		Assert.False(Banner("ads"));
	}

	/// <summary>
	/// With ADSUNLOCK stored the ads banner still shows, but no interstitial.
	/// </summary>
	[Fact]
	public void AdsUnlockSkipsTheLevelInterstitial()
	{
		Open("Levels", ("Unlock1", 1), ("ADSUNLOCK", 1));
		int shown = Admob.Instance().interstitialsShown;
		Do("Level2");
		Assert.True(Banner("ads"));
		Assert.Equal(shown, Admob.Instance().interstitialsShown);
	}

	/// <summary>
	/// Back from the level select goes to the paint screen.
	/// </summary>
	[Fact]
	public void BackFromLevelsOpensBusSelection()
	{
		Open("Levels");
		Do("Back");
		Assert.Equal("BusSelection", Host.scene);
	}
}
