/*
 * xUnit facts, on the Play base class, that build the menu or game scene with its helpers, move
 * play on with command strings in the form Program.Command reads and with At, then check active
 * flags, label text, saved PlayerPrefs and lines written to standard output. Times are checked a
 * few frames either side of each threshold, a frame being 1/30 s. Several facts read total_cars in
 * the order Program.Game gives it, player first, and reach coins, gifts and triggers by the tags
 * and ring positions set there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : Play {
	[Fact]
	public void PlayStartsAfterTheCountdownWithTheSavedBestAndCoins() {
		Menu();
		PlayerPrefs.SetInt("best", 4);
		PlayerPrefs.SetInt("coins", 30);
		Said();
		Run("call startpressed", "wait 0.1");
		Handler handler = Find<Handler>();
		string said = Said();
		Assert.Contains("banner menu-banner hidden", said);
		Assert.Contains("interstitial menu-interstitial loaded", said);
		Assert.Equal(new[] { "0", "4", "30" }, new[] { handler.score_text.text, handler.best_score.text, handler.total_coins.text });
		GameObject name = handler.player_name.transform.parent.gameObject;
		// The counts only grow, so countdown objects are not hidden one by one while it runs; all
		// four are up at 6.05 s and none at 6.15 s.
		foreach ((float second, int shown) in new[] { (0.45f, 0), (0.55f, 1), (1.95f, 2), (6.05f, 4) }) {
			At(second);
			Assert.Equal(shown, handler.uistart.Count(entry => entry.activeSelf));
		}
		Assert.False(Handler.start || name.activeSelf);
		At(6.15f);
		// Handler.start is static and is read through the class.
		Assert.True(Handler.start && name.activeSelf);
		Assert.DoesNotContain(handler.uistart, entry => entry.activeSelf);
		// The name panel stays up about 1.5 s after the start: still shown at 7.55 s, gone at 7.65
		// s.
		At(7.55f);
		Assert.True(name.activeSelf);
		At(7.65f);
		Assert.False(name.activeSelf);
	}

	[Fact]
	public void EnvironmentsFollowTheSavedCycleBackToTheFirst() {
		Game();
		List<int> shown = new List<int>();
		for (int game = 0; game < 7; game++) {
			// "wait 0" runs no frame (Math.Round(0 * 30) is 0), so the first pass reads the scene
			// already built; each later pass restarts, and wait 0.1, three frames, lets the reload
			// and the new scripts' Start happen.
			Run(game == 0 ? "wait 0" : "call restart", "wait 0.1");
			shown.Add(Array.FindIndex(Find<Environments>().mahol, environment => environment.activeSelf));
		}
		// Each environment is kept for two games, and the seventh game is back on the first.
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 0 }, shown);
	}

	[Fact]
	public void ThePlayerFollowsItsLaneInALoopAndATapOrZSwitchesLanes() {
		Handler handler = Game();
		Calm(handler);
		Transform car = handler.total_cars[0].transform;
		// Program.Game put the player at step 0 of radius 20, (20, 0, 0), and it has not moved
		// before the countdown ends near 6.1 s.
		At(6);
		Assert.Equal(20, car.position.x);
		// A lap of the inner lane takes about 36.7 s.
		At(44);
		// At 44 s the player has driven a little over one lap since the start (44 − 6.1 ≈ 37.9 s),
		// so it lies between waypoints 0 and 1: z is below step 1's 20·sin 22.5° ≈ 7.65, and the
		// magnitude may dip to the chord's middle, 20·cos 11.25° ≈ 19.6.
		Assert.InRange(car.position.magnitude, 19.5f, 20.01f);
		Assert.InRange(car.position.z, 0.1f, 7);
		Run("tap");
		At(47);
		// Above 23 means the outer lane of radius 24; below 21 afterwards means back on the inner
		// one.
		Assert.True(car.position.magnitude > 23);
		Run("key Z");
		At(50);
		Assert.True(car.position.magnitude < 21);
	}

	[Fact]
	public void EnemiesDriveTheOtherWayAndTryALaneSwapEvery4To6Seconds() {
		Handler handler = Game();
		At(3.9f);
		Assert.DoesNotContain("changing track", Said());
		At(6.1f);
		// Only enemies 1 and 2 are active, so two lines mean each tried once between 3.9 and 6.1
		// s.
		Assert.Equal(2, Said().Split('\n').Count(line => line == "changing track"));
		Transform enemy = handler.total_cars[1].transform;
		double before = Math.Atan2(enemy.position.z, enemy.position.x);
		At(7);
		// A falling angle is clockwise travel, the way given by way = -1 in Program.Game.
		Assert.True(Math.Atan2(enemy.position.z, enemy.position.x) < before);
		Assert.Equal(4.2f, enemy.GetComponent<NavMeshAgent>().speed);
	}

	[Fact]
	public void AnEnemySlowsBehindACarAndItsSwapIsCancelledByAProbeHitOrTheNearPlayer() {
		Handler handler = Game();
		At(6.5f);
		Car enemy = handler.total_cars[1].GetComponent<Car>();
		// Enemy 2 is put 5 units straight ahead of enemy 1, along its forward.
		handler.total_cars[2].transform.position = enemy.transform.position + enemy.transform.forward * 5;
		Engine.Frame();
		Assert.Equal(3.55f, enemy.GetComponent<NavMeshAgent>().speed);
		Transform player = handler.total_cars[0].transform;
		// The probes look along world +x and -x: (10, 0, 0) is on the +x probe's line, (0, 0, 5)
		// is off both lines but 5 away, and (10, 0, 10) is off both and about 14.1 away, the one
		// case expected to swap.
		foreach ((Vector3 offset, bool swaps) in new[] { (new Vector3(0, 0, 5), false), (new Vector3(10, 0, 0), false), (new Vector3(10, 0, 10), true) }) {
			bool lane = enemy.is_track1;
			player.position = enemy.transform.position + offset;
			enemy.SendMessage("chagetrack");
			Assert.Equal(swaps, lane != enemy.is_track1);
		}
	}

	[Fact]
	public void ScoreTriggersCountAndBestIsTheHighestScoreOfTwoGames() {
		Handler handler = Game();
		Calm(handler);
		// A 36.7 s lap is about 2.3 s a step, so from the start near 6.1 s the player passes the
		// step 1 trigger near 8.4 s and step 5 near 17.6 s: score 2 by 19 s, and only step 1,
		// score 1, by 12 s in the second game.
		At(19);
		Assert.Equal("2", handler.score_text.text);
		Crash(handler);
		Assert.Equal("Best: 2", handler.over_best.text);
		Run("call restart", "wait 0.1");
		handler = Find<Handler>();
		Calm(handler);
		At(12);
		Crash(handler);
		Assert.Equal("Score: 1", handler.over_score.text);
		Assert.Equal("Best: 2", handler.over_best.text);
		Assert.Equal("2", handler.best_score.text);
	}

	[Fact]
	public void ACoinAppearsAfterTenSecondsAndAPickupAddsFive() {
		Handler handler = Game();
		Calm(handler);
		GameObject[] coins = Find<Coins>().coin_objects;
		At(9.9f);
		Assert.DoesNotContain(coins, coin => coin.activeSelf);
		At(10.1f);
		GameObject shown = coins.Single(coin => coin.activeSelf);
		// A coin at radius 24 is on the outer lane, so a tap moves the player there; steps 2 and 3
		// are passed near 10.7 and 13 s, before the check at 15 s.
		if (shown.transform.position.magnitude > 22) {
			Run("tap");
		}
		At(15);
		Assert.False(shown.activeSelf);
		// One pick-up adds 5 to the game's coins, the shown total and the saved coins key.
		Assert.Equal(new[] { "5", "5" }, new[] { handler.coins_text.text, handler.total_coins.text });
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void NoNewCoinWhileOneIsShown() {
		Handler handler = Game();
		Calm(handler);
		// An inactive player's collider is not found, so nothing takes the coin and the same one
		// must still be the only coin at 20.1 s.
		handler.total_cars[0].SetActive(false);
		GameObject[] coins = Find<Coins>().coin_objects;
		At(10.1f);
		GameObject shown = coins.Single(coin => coin.activeSelf);
		At(20.1f);
		Assert.Same(shown, coins.Single(coin => coin.activeSelf));
	}

	[Fact]
	public void AGiftAppearsAfterAMinuteOnlyWhenMaholIsAMultipleOfThree() {
		Menu();
		PlayerPrefs.SetInt("mahol", 3);
		foreach (int gifts in new[] { 1, 0 }) {
			Run(gifts == 1 ? "call startpressed" : "call restart", "wait 0.1");
			Calm(Find<Handler>());
			At(59.9f);
			Assert.DoesNotContain(Find<Coins>().gifts, gift => gift.activeSelf);
			At(60.1f);
			Assert.Equal(gifts, Find<Coins>().gifts.Count(gift => gift.activeSelf));
		}
	}

	[Fact]
	public void AShieldStopsCrashesForThirtySeconds() {
		Handler handler = Game();
		Calm(handler);
		At(8);
		Car player = handler.total_cars[0].GetComponent<Car>();
		// gifts[0] is the one tagged sheild in Program.Game.
		Touch(Find<Coins>().gifts[0], player.gameObject);
		Assert.True(player.sheild.activeSelf && player.timer_obj.activeSelf);
		At(10);
		// Two seconds in, the timer reads 28, so the shield lasts 30 s and ends by 8 + 30 = 38 s;
		// 38.2 leaves six frames of margin.
		Assert.Equal("28", player.timer_text.text);
		Crash(handler);
		Assert.False(handler.gameover_panel.activeSelf);
		At(38.2f);
		Assert.False(player.sheild.activeSelf || player.timer_obj.activeSelf);
		Crash(handler);
		Assert.True(handler.gameover_panel.activeSelf);
	}

	[Fact]
	public void DoubleScoreStacksAndDoubleCoinsPaysTen() {
		Handler handler = Game();
		Calm(handler);
		At(7);
		GameObject player = handler.total_cars[0];
		GameObject[] gifts = Find<Coins>().gifts;
		// gifts[1] is tagged doubles: two touches then one score trigger give 1 × 2 × 2 = 4;
		// gifts[2] is doublec, and a coin then pays 5 × 2 = 10.
		Touch(gifts[1], player);
		Touch(gifts[1], player);
		Touch(Object.FindObjectsOfType<Collider>().First(trigger => trigger.tag == "score").gameObject, player);
		Assert.Equal("4", handler.score_text.text);
		Touch(gifts[2], player);
		Touch(Find<Coins>().coin_objects[0], player);
		Assert.Equal("10", handler.coins_text.text);
		Assert.True(handler.score_double.activeSelf && handler.coin_double.activeSelf);
	}

	[Fact]
	public void ACarPassingTheHandlerBetween20And30SecondsBringsInTheNextCar() {
		Handler handler = Game();
		Calm(handler);
		foreach ((float second, bool brought) in new[] { (19.5f, false), (21f, true), (30.5f, false) }) {
			At(second);
			// The handler's collider sits between the lanes at step 6; only the touch at 21 s,
			// inside the 20 to 30 s window, brings in handler.cars[0], which is enemy 3.
			Touch(handler.total_cars[1], handler.gameObject);
			Assert.Equal(brought, handler.cars[0].activeSelf);
			Assert.Equal(brought, Said().Contains("sound entrance at volume 1"));
			Calm(handler);
		}
		int score = int.Parse(handler.score_text.text);
		Touch(Object.FindObjectsOfType<Collider>().First(trigger => trigger.tag == "score").gameObject, handler.total_cars[0]);
		// With that car brought in, one score trigger counts 2.
		Assert.Equal(score + 2, int.Parse(handler.score_text.text));
	}

	[Fact]
	public void ACrashStopsEveryCarAndShowsTheGameOverPanelThenTheAdAndTheButtons() {
		Handler handler = Game();
		At(8);
		Said();
		Crash(handler);
		float over = Time.timeSinceLevelLoad;
		Assert.Contains("sound blast at volume 1", Said());
		Assert.True(handler.gameover_panel.activeSelf && !handler.score_panel.activeSelf);
		Assert.Equal(new[] { "Score: 1", "Best: 1", "Coins: 0" }, new[] { handler.over_score.text, handler.over_best.text, handler.over_coins.text });
		Vector3[] stopped = handler.total_cars.Select(car => car.transform.position).ToArray();
		// over is the level time of the crash; each check is 0.1 s, three frames, either side of 1
		// s for the ad and 4 s for the buttons.
		At(over + 0.9f);
		Assert.DoesNotContain("game-over-interstitial shown", Said());
		At(over + 1.1f);
		Assert.Contains("interstitial game-over-interstitial shown", Said());
		At(over + 3.9f);
		Assert.False(handler.buttons.activeSelf);
		At(over + 4.1f);
		Assert.True(handler.buttons.activeSelf);
		Assert.Equal(stopped, handler.total_cars.Select(car => car.transform.position));
	}

	[Fact]
	public void ContinuingCosts250CoinsResumesTheCarsAndSkipsTheAd() {
		Handler handler = Game();
		PlayerPrefs.SetInt("coins", 300);
		At(8);
		Crash(handler);
		Transform player = handler.total_cars[0].transform;
		Vector3 stopped = player.position;
		Run("call playmore");
		// 300 saved coins less 250 leaves 50; a second continue with only 50 shows the warning,
		// keeps the game over panel and takes nothing.
		Assert.Equal("50", handler.total_coins.text);
		Assert.True(handler.score_panel.activeSelf && !handler.gameover_panel.activeSelf);
		At(Time.timeSinceLevelLoad + 1.2f);
		Assert.NotEqual(stopped, player.position);
		Assert.DoesNotContain("game-over-interstitial shown", Said());
		Crash(handler);
		Run("call playmore");
		Assert.True(handler.warning.activeSelf && handler.gameover_panel.activeSelf);
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void PauseFreezesTheGameUntilResumeAndRestartAndMenuLoadTheirScenes() {
		Handler handler = Game();
		At(8);
		Transform player = handler.total_cars[0].transform;
		Vector3 paused = player.position;
		Run("call pausepressed", "wait 1");
		Assert.True(handler.pause_panel.activeSelf && !handler.score_panel.activeSelf);
		Assert.Equal(paused, player.position);
		Run("call resume", "wait 0.5");
		Assert.True(handler.score_panel.activeSelf && !handler.pause_panel.activeSelf);
		Assert.NotEqual(paused, player.position);
		Run("call restart", "wait 0.1");
		Assert.NotSame(handler, Find<Handler>());
		// Engine.Load sets the level time to 0 when it carries out the request at the end of a
		// frame, so at most two of the three frames in wait 0.1 count, about 0.067 s.
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
		Run("call menu", "wait 0.1");
		Assert.NotNull(Find<MainMenu>());
	}

	[Fact]
	public void KeyAPrintsTheDistanceToThePlayersCar() {
		Game();
		Said();
		Run("key A");
		// Program.Game leaves the test object at the origin and puts the player at (20, 0, 0), 20
		// apart.
		Assert.Equal("20", Said().Trim());
	}
}
