using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void SplashSignsInAndOpensTheMenuAfterThreeSeconds() {
		// At 2.9 seconds the splash is the only thing drawn and sign-in has already happened, yet
		// no menu exists; the next 0.2 seconds cross the three-second mark.
		Run("wait 2.9");
		Assert.Equal("splash", GUI.drawn.Single().name);
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Null(Find<MainMenu>());
		Run("wait 0.2");
		Assert.NotNull(Find<MainMenu>());
		Assert.NotNull(Find<Gamecenter>());
	}

	[Fact]
	public void FirstLaunchSeedsTheSettingsAndRequestsTheAdsOnce() {
		MainMenu menu = Menu();
		// Select(PlayerPrefs.GetInt) reads the keys in order, so the expected array means car 0,
		// sound on, music on, and zero best and coins.
		Assert.Equal(new[] { 0, 1, 1, 0, 0 }, new[] { "car_color", "sound", "music", "best", "coins" }.Select(PlayerPrefs.GetInt));
		Assert.Equal("Player", menu.player_name.text);
		Assert.True(menu.music_on.activeSelf && menu.sound_on.activeSelf && menu.selected[0].activeSelf);
		Assert.False(menu.music_off.activeSelf || menu.sound_off.activeSelf || menu.unselected[0].activeSelf);
		Assert.Equal(1, menu.GetComponent<AudioSource>().volume);
		Assert.Empty(GUI.drawn);
		// Going to the game and back loads the menu a second time, yet the banner's load line must
		// appear exactly once; the interstitial loads and the banner show are only checked to be
		// present.
		Run("call startpressed", "wait 0.1", "call menu", "wait 0.1");
		string said = Said();
		Assert.Single(said.Split('\n'), line => line == "banner menu-banner loaded");
		Assert.Contains("interstitial menu-interstitial loaded", said);
		Assert.Contains("interstitial game-over-interstitial loaded", said);
		Assert.Contains("banner menu-banner shown", said);
	}

	[Fact]
	public void MenuFollowsTheSavedSettings() {
		// These are set before Menu() runs its 3.1-second wait, so the menu's first load reads
		// them.
		PlayerPrefs.SetInt("music", 0);
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.SetInt("car_color", 1);
		PlayerPrefs.SetString("name", "Ann");
		MainMenu menu = Menu();
		Assert.True(menu.music_off.activeSelf && menu.sound_off.activeSelf && menu.selected[1].activeSelf);
		Assert.False(menu.music_on.activeSelf || menu.sound_on.activeSelf || menu.selected[0].activeSelf);
		Assert.Equal(0, menu.GetComponent<AudioSource>().volume);
		Assert.Equal("Ann", menu.player_name.text);
	}

	[Fact]
	public void PanelsOpenAndCloseAndEscapeStepsBack() {
		MainMenu menu = Menu();
		Run("call settingpressed");
		Assert.True(menu.setting.activeSelf && !menu.menu.activeSelf && !menu.logo.activeSelf);
		Run("call carselectionpressed");
		Assert.True(menu.carselection.activeSelf && !menu.setting.activeSelf);
		Run("call backselection", "call helppressed");
		Assert.True(menu.help.activeSelf && !menu.setting.activeSelf);
		Run("call Okpressed", "call backsetting", "call exitpressed");
		Assert.True(menu.exit.activeSelf && !menu.menu.activeSelf && !menu.help.activeSelf && !menu.setting.activeSelf);
		// Escape steps back one level: from help or car selection to settings, from settings to
		// the main menu, and from the main menu it opens the exit panel.
		Run("call nopressed", "call settingpressed", "call helppressed", "key Escape");
		Assert.True(menu.setting.activeSelf && !menu.help.activeSelf);
		Run("call carselectionpressed", "key Escape");
		Assert.True(menu.setting.activeSelf && !menu.carselection.activeSelf);
		Run("key Escape");
		Assert.True(menu.menu.activeSelf && menu.logo.activeSelf && !menu.setting.activeSelf);
		Run("key Escape");
		Assert.True(menu.exit.activeSelf && !menu.menu.activeSelf);
		// The test expects Program.Command to return false for yespressed while the exit panel is
		// open.
		Assert.False(Program.Command("call yespressed"));
	}

	[Fact]
	public void MusicSwitchSetsTheIconTheSettingAndTheMusicOfBothScenes() {
		MainMenu menu = Menu();
		Run("call settingpressed", "call musicpressed");
		Assert.True(menu.music_off.activeSelf && !menu.music_on.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, menu.GetComponent<AudioSource>().volume);
		// With music off, the game scene's Handler AudioSource must not be playing; after
		// switching music back on in the menu, it must be.
		Run("call startpressed", "wait 0.1");
		Assert.False(Find<Handler>().GetComponent<AudioSource>().isPlaying);
		Run("call menu", "wait 0.1", "call musicpressed");
		// Reloading the menu creates a new MainMenu, so the reference is looked up again before
		// asserting.
		menu = Find<MainMenu>();
		Assert.True(menu.music_on.activeSelf && !menu.music_off.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, menu.GetComponent<AudioSource>().volume);
		Run("call startpressed", "wait 0.1");
		Assert.True(Find<Handler>().GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SoundOffMutesTheCarAndSkipsTheEntranceSound() {
		MainMenu menu = Menu();
		Run("call settingpressed", "call soundpressed");
		Assert.True(menu.sound_off.activeSelf && !menu.sound_on.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Run("call startpressed", "wait 0.1");
		Handler handler = Find<Handler>();
		// Calm disables every enemy car but total_cars[0], so nothing else collides before the
		// touch below.
		Calm(handler);
		Assert.Equal(0, handler.total_cars[0].GetComponent<AudioSource>().volume);
		// At(21) runs frames until the level time reaches 21 seconds, and Said() then discards the
		// output so far, so the later check sees only what the touch printed.
		At(21);
		Said();
		// Placing total_cars[1] on the handler's object activates cars[0]; with sound off, no
		// printed line may contain "entrance".
		Touch(handler.total_cars[1], handler.gameObject);
		Assert.True(handler.cars[0].activeSelf);
		Assert.DoesNotContain("entrance", Said());
		Run("call menu", "wait 0.1", "call soundpressed");
		Assert.True(Find<MainMenu>().sound_on.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void PlayerNameIsSavedAndShownAndAnEmptyOneSavesPlayer() {
		MainMenu menu = Menu();
		Run("call settingpressed", "type Ann", "call playername", "call backsetting", "call settingpressed");
		Assert.Equal("Ann", menu.player_name.text);
		Run("call startpressed", "wait 0.1");
		Assert.Equal("Ann", Find<Handler>().player_name.text);
		// "type" with no text enters an empty name, and saving it stores "Player".
		Run("call menu", "wait 0.1", "call settingpressed", "type", "call playername");
		Assert.Equal("Player", PlayerPrefs.GetString("name"));
	}

	[Fact]
	public void CarColourMovesTheMarksAndDressesTheGameCar() {
		MainMenu menu = Menu();
		Run("call settingpressed", "call carselectionpressed", "call carpressed 2");
		Assert.True(menu.selected[2].activeSelf && menu.unselected[0].activeSelf);
		Assert.False(menu.unselected[2].activeSelf || menu.selected[0].activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("car_color"));
		Run("call startpressed", "wait 0.1");
		Carselection car = Find<Carselection>();
		// Assert.Same compares references, so the game car's texture must be the very object held
		// in car_color[2].
		Assert.Same(car.car_color[2], car.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheStorePages() {
		Menu();
		// Clears the splash and menu output, so lines[0] and lines[1] are the two store openings
		// in press order.
		Said();
		Run("call rateuspressed", "call morepressed");
		string[] lines = Said().Split('\n');
		Assert.StartsWith("open https://play.google.com/store/apps/details?id=", lines[0]);
		Assert.StartsWith("open https://play.google.com/store/apps/developer?id=", lines[1]);
	}

	[Fact]
	public void LeaderboardSubmitsANewBestAndShowsAfterTheSubmission() {
		Menu();
		// A best of 7 set after the menu loads, with no last_leader_score saved, is submitted
		// first, then the board is shown, and last_leader_score becomes 7.
		PlayerPrefs.SetInt("best", 7);
		Said();
		Run("call leaderboardpressed", "wait 0.1");
		Assert.Equal("score 7 submitted to YOUR_LEADERBOARD_ID\nreport Score Finished Event \nleaderboards shown\nleaderboard YOUR_LEADERBOARD_ID: 7\n", Said());
		Assert.Equal(7, PlayerPrefs.GetInt("last_leader_score"));
	}

	[Fact]
	public void LeaderboardSignsInWhenNeededAndShowsAtOnceWithoutANewBest() {
		// With sign-in failing, pressing leaderboard shows nothing. Once sign-in works, it
		// authenticates and then shows. With best equal to last_leader_score, only the show line
		// is printed.
		PlayGameServices.signInWorks = false;
		Menu();
		Run("call leaderboardpressed", "wait 0.1");
		Assert.DoesNotContain("leaderboards shown", Said());
		PlayGameServices.signInWorks = true;
		Run("call leaderboardpressed", "wait 0.1");
		Assert.EndsWith("player Authenticated Successfully\nleaderboards shown\n", Said());
		PlayerPrefs.SetInt("best", 3);
		PlayerPrefs.SetInt("last_leader_score", 3);
		Run("call leaderboardpressed", "wait 0.1");
		Assert.Equal("leaderboards shown\n", Said());
	}

	[Fact]
	public void MenuInterstitialShowsAfterLeavingAGameFromThePausePanel() {
		// Returning to the menu straight from a game shows no menu interstitial, while leaving
		// through pausepressed does.
		Game();
		Said();
		Run("call menu", "wait 0.1");
		Assert.DoesNotContain("interstitial menu-interstitial shown", Said());
		Run("call startpressed", "wait 0.1", "call pausepressed", "call menu", "wait 0.1");
		Assert.Contains("interstitial menu-interstitial shown", Said());
	}
}
