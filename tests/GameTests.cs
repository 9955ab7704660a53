/*
 * Runs the game's scripts against the UnityEngine classes and two local servers. Each test starts
 * from a cleared scene and empty PlayerPrefs, builds a MenuScene or single objects, drives frames
 * through Host, and asserts on fields and saved values. The servers start once for the class. The
 * time server's address and port are written back into TimeTools before every test, because one
 * test points it elsewhere. Network answers arrive on other threads, so tests wait with RunUntil
 * or SpinWait before they assert.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job through the game's scripts, joined as the menu scene or a game scene joins them.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Static, so the listener thread starts once, when the class is first used, and every test
	/// shares it.
	/// </summary>
	private static readonly int timeServerPort = TimeServer.Start();

	private static readonly string gameServerAddress = GameServer.Start();

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one: it destroys the
	/// last scene's objects, wipes saved values, restores the frame step that one test sets to 1 s,
	/// and points TimeTools back at the local time server, which the watchdog test replaces.
	/// </summary>
	public GameTests ()
	{
		Host.Clear();
		PlayerPrefs.DeleteAll();
		// A step of 1/64 s lets Host.Run land on whole seconds exactly; for example, Run(1f) is 64
		// frames.
		Time.deltaTime = 1f / 64f;
		TimeTools.nistHost = "127.0.0.1";
		TimeTools.nistPort = timeServerPort;
	}

	/// <summary>
	/// Runs frames until the condition holds, giving the other threads time.
	/// </summary>
	private static void RunUntil (Func<bool> condition)
	{
		for (int frame = 0; !condition(); frame++)
		{
			// Fails after 3000 frames, about 47 s of game time, instead of looping forever when an
			// answer never comes.
			Assert.True(frame < 3000);
			Host.RunFrame();
			Thread.Sleep(1);
		}
	}

	[Fact]
	public void StartUpAsksForAnIDLoadsSavedDataPlaysMenuMusicAndRecordsLastMonday ()
	{
		// Money is checked before any frame runs, so the saved data must be loaded while the scene
		// is built and activated.
		PlayerPrefs.SetInt("Money", 50);
		MenuScene scene = new MenuScene(gameServerAddress);
		Assert.Equal(50, PlayerInformation.Money);
		Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
		// Both the ID request and the time fetch finish on other threads; the Monday and the music
		// are checked only after both are done.
		RunUntil(() => PlayerInformation.GetPlayerNetworkID() != string.Empty && scene.freeGiftTimer.getNetworkTimeCompleted);
		Host.Run(1f);
		DateTime monday = PlayerInformation.lastMondayDateTime;
		Assert.Equal(DayOfWeek.Monday, monday.DayOfWeek);
		Assert.Equal(monday.Date, monday);
		// The Monday must lie within the seven days before the fetched time; for example, a
		// Wednesday 15:00 fetch gives (3 + 6) % 7 = 2 days back, so Monday 00:00 is 2 days 15 h
		// earlier.
		Assert.InRange(scene.freeGiftTimer.lastGotDateTime - monday, TimeSpan.Zero, TimeSpan.FromDays(7));
		Assert.Same(scene.menuBGM, scene.bgmSource.clip);
		// After a second of frames, the menu music is expected at half volume.
		Assert.Equal(0.5f, scene.bgmSource.volume);
	}

	[Fact]
	public void StartUpWithAnIDStoredAsksForNoneAndWithOptionsOffPlaysNothing ()
	{
		// With an ID already stored, none should be fetched; GameServer answers each request with
		// a different GUID, so a fetch would change the ID.
		PlayerInformation.SetPlayerNetworkID("stored");
		// Both options are saved off before start, so the options that load are 0.
		PlayerPrefs.SetInt("BGM", 0);
		PlayerPrefs.SetInt("Shadow", 0);
		MenuScene scene = new MenuScene(gameServerAddress);
		RunUntil(() => scene.freeGiftTimer.getNetworkTimeCompleted);
		// Waits in real time, so that an ID request, had one been sent, would have had time to be
		// answered and stored.
		Thread.Sleep(200);
		Host.Run(1f);
		// Even asking for game music must not start playback while music is off.
		scene.bgm.PlayGameBGM();
		Assert.Equal("stored", PlayerInformation.GetPlayerNetworkID());
		Assert.False(scene.bgmSource.isPlaying);
		Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
	}

	[Fact]
	public void CountdownFromAStoredClaimTicksOnceASecondAndAPauseFetchesTheTimeAgain ()
	{
		// This claim was 4000 s ago by the UTC clock; with 10800 s between gifts, 6800 s should
		// remain.
		PlayerInformation.SetFreeGiftTime(DateTime.UtcNow.AddSeconds(-4000).ToString());
		FreeGiftTimer timer = new MenuScene(gameServerAddress).freeGiftTimer;
		// One frame runs the scripts' Start, which begins the fetch on another thread; SpinWait
		// waits in real time for the result.
		Host.RunFrame();
		Assert.True(SpinWait.SpinUntil(() => timer.leftSecond != 0, 5000));
		// The time server's clock may have turned a second since the claim was stored.
		Assert.InRange(timer.leftSecond, 6799, 6800);
		int leftSecond = timer.leftSecond;
		Host.Run(3f);
		// Three seconds are 192 frames of 1/64 s and should take exactly three whole seconds off.
		Assert.Equal(leftSecond - 3, timer.leftSecond);
		Assert.False(timer.canGetGift);
		// Moves the stored claim to 5000 s before the fetched time; after the pause triggers a new
		// fetch, about 10800 - 5000 = 5800 s should remain.
		PlayerInformation.SetFreeGiftTime(timer.lastGotDateTime.AddSeconds(-5000).ToString());
		// SendMessage with true reaches every script on the timer's object that has an
		// OnApplicationPause method.
		timer.gameObject.SendMessage("OnApplicationPause", true);
		Host.RunFrame();
		Assert.True(SpinWait.SpinUntil(() => timer.leftSecond < 6000, 5000));
		Assert.InRange(timer.leftSecond, 5799, 5800);
	}

	[Fact]
	public void WithNoClaimTheGiftIsReadyAndClaimingRestartsAt10800 ()
	{
		// No claim is stored, so LoadGameDatas falls back to DateTime.MinValue, and the elapsed
		// seconds are capped at int.MaxValue, far past 10800.
		FreeGiftTimer timer = new MenuScene(gameServerAddress).freeGiftTimer;
		RunUntil(() => timer.canGetGift);
		// Clamped to 0, then one tick.
		Assert.Equal(-1, timer.leftSecond);
		// Claiming restarts the countdown at the full 10800 s.
		timer.CalculateTheLastGotFreeGiftDateTime();
		Assert.Equal(10800, timer.leftSecond);
		PlayerInformation.LoadGameDatas();
		// The saved claim is expected one second after lastGotDateTime; for example, a fetch at
		// 12:00:00 saves 12:00:01.
		Assert.Equal(timer.lastGotDateTime.AddSeconds(1).ToString(), PlayerInformation.theLastGotFreeGiftDateTime);
		Host.Run(1f);
		Assert.False(timer.canGetGift);
		// A second claim, 10800 s after the first, with no new fetch.
		string firstClaim = PlayerInformation.theLastGotFreeGiftDateTime;
		// One-second frames make 10799 seconds take 10799 frames instead of about 691,000.
		Time.deltaTime = 1f;
		// With the 1 s already run since the claim, 10799 more makes 10800, so the gift is ready
		// again.
		Host.Run(10799f);
		Assert.True(timer.canGetGift);
		timer.CalculateTheLastGotFreeGiftDateTime();
		Assert.Equal(DateTime.Parse(firstClaim).AddSeconds(10800).ToString(), PlayerInformation.theLastGotFreeGiftDateTime);
	}

	[Fact]
	public void WatchdogAsksATimeServerThatDoesNotAnswerAgainAfter60Seconds ()
	{
		// A listener that accepts connections but never writes, so the time fetch stays blocked in
		// Receive.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		TimeTools.nistPort = ((IPEndPoint)silent.LocalEndpoint).Port;
		FreeGiftTimer timer = new MenuScene(gameServerAddress).freeGiftTimer;
		Host.RunFrame();
		// Pending turns true once the fetch's connection attempt arrives.
		Assert.True(SpinWait.SpinUntil(silent.Pending, 5000));
		// Accepting clears Pending so that the next attempt can be seen; the client stays open, so
		// the first read never ends.
		silent.AcceptTcpClient();
		Host.Run(59f);
		// At 59 s no second attempt may have been made.
		Assert.False(SpinWait.SpinUntil(silent.Pending, 200));
		// The 60th second should trigger the watchdog's retry.
		Host.Run(1f);
		Assert.True(SpinWait.SpinUntil(silent.Pending, 5000));
		// Points the next retry at the answering server; 60 more seconds let the watchdog fire
		// again and that fetch succeed.
		TimeTools.nistPort = timeServerPort;
		Host.Run(60f);
		Assert.True(SpinWait.SpinUntil(() => timer.getNetworkTimeCompleted, 5000));
		// Stops the silent listener and frees its port.
		silent.Stop();
	}

	[Fact]
	public void GiftCreditsCoinsShowsTheBalanceAfterHalfASecondTheBackButtonAfterOneAndClosingResets ()
	{
		MenuScene scene = new MenuScene(gameServerAddress);
		GameObject balance = scene.objects["gameMoney_UILabel"];
		GameObject backButton = scene.objects["backButton"];
		scene.giftMenu.OpenMenu();
		scene.giftMenu.GetGift();
		// Money starts at 0 after DeleteAll, so it equals the credited amount, expected between
		// 150 and 399.
		Assert.InRange(PlayerInformation.Money, 150, 399);
		Assert.Equal("+" + PlayerInformation.Money, scene.objects["getMoneyCount_UILabel"].GetComponent<UILabel>().text);
		// At 31 frames, one short of half a second, the balance is still hidden; the 32nd frame
		// shows it.
		Host.Run(0.5f - Time.deltaTime);
		Assert.False(balance.activeSelf);
		Host.RunFrame();
		Assert.Equal(PlayerInformation.Money.ToString(), balance.GetComponent<UILabel>().text);
		Assert.False(backButton.activeSelf);
		// By 64 frames, 1 s in all, both the balance and the back button are shown.
		Host.Run(0.5f);
		Assert.True(balance.activeSelf && backButton.activeSelf);
		scene.giftMenu.CloseMenu();
		Assert.False(backButton.activeSelf || balance.activeSelf || scene.objects["smallMoney0"].activeSelf);
		// Vector3.zero is each coin tween's unset from value, which ResetToBeginning applies.
		Assert.Equal(Vector3.zero, scene.objects["smallMoney0"].transform.localPosition);
		Assert.True(scene.objects["bigMoney"].activeSelf);
	}

	[Fact]
	public void GameMusicFadesInToAQuarterAfterTheMenuMusicFadesOut ()
	{
		MenuScene scene = new MenuScene(gameServerAddress);
		Host.Run(1f);
		scene.bgm.PlayGameBGM();
		// A quarter second into the change, the menu clip is still fading out from 0.5, so the
		// volume is expected between 0.1 and 0.4.
		Host.Run(0.25f);
		Assert.Same(scene.menuBGM, scene.bgmSource.clip);
		Assert.InRange(scene.bgmSource.volume, 0.1f, 0.4f);
		// A second later, the game clip has replaced it and rests at 0.25.
		Host.Run(1f);
		Assert.Same(scene.gameBGM, scene.bgmSource.clip);
		Assert.Equal(0.25f, scene.bgmSource.volume);
		Assert.True(scene.bgmSource.isPlaying);
	}

	[Fact]
	public void CameraFindsThePlayerFollowsAheadOfItWidensWithSpeedAndBlurs ()
	{
		// Built by hand without MenuScene; the camera's serialized fields are set with Host.Set,
		// as a scene load would set them.
		GameCamera gameCamera = new GameObject("Camera").AddComponent<GameCamera>();
		Camera camera = gameCamera.gameObject.AddComponent<Camera>();
		Blur blur = gameCamera.gameObject.AddComponent<Blur>();
		// Blur starts off, so the asserts below show that OpenBlur turns it on.
		blur.enabled = false;
		Host.Set(gameCamera, "myCamera", camera);
		Host.Set(gameCamera, "blur", blur);
		Host.Set(gameCamera, "audioListener", new GameObject("AudioListener").transform);
		// Tagged Player because the camera is expected to find its target by tag.
		Transform player = new GameObject("Player") { tag = "Player" }.transform;
		gameCamera.Active();
		// 640 frames are 10 s; at 10 units a second along forward, which is +z under the identity
		// rotation, the player ends about 100 units out.
		for (int frame = 0; frame < 640; frame++)
		{
			player.position += player.forward * 10f * Time.deltaTime;
			Host.RunFrame();
		}
		Assert.True(gameCamera.transform.position.z > player.position.z);
		// The orthographic size is expected to grow from its default of 5 to above 18 while the
		// player moves.
		Assert.True(camera.orthographicSize > 18f);
		gameCamera.OpenBlur();
		// One frame runs before the blur size is checked.
		Host.RunFrame();
		Assert.True(blur.enabled && blur.blurSize > 0f);
		gameCamera.CloseBlur();
		Assert.False(blur.enabled);
	}

	[Fact]
	public void DifficultyStepsClampAt100AndMinus100ButSetDifficultyDoesNot ()
	{
		// Difficulty is static and the constructor does not reset it, so each step first sets a
		// known value.
		GameDifficultySystem.SetDifficulty(100);
		GameDifficultySystem.DifficultyIncrease();
		Assert.Equal(100, GameDifficultySystem.difficulty);
		GameDifficultySystem.SetDifficulty(-100);
		GameDifficultySystem.DifficultyReduce();
		Assert.Equal(-100, GameDifficultySystem.difficulty);
		GameDifficultySystem.SetDifficulty(150);
		Assert.Equal(150, GameDifficultySystem.difficulty);
	}

	[Fact]
	public void FrameRateIs60 ()
	{
		// Reset to the engine default first, since the static value survives from earlier tests
		// that built a GameFrameSetting.
		Application.targetFrameRate = -1;
		new GameObject("GameFrameSetting").AddComponent<GameFrameSetting>();
		Host.RunFrame();
		Assert.Equal(60, Application.targetFrameRate);
	}

	/// <summary>
	/// The type and a Missile weapon are set before any frame, so Start sees them.
	/// </summary>
	private static GameItem NewItem (GameItemType gameItemType)
	{
		GameItem item = new GameObject("Item").AddComponent<GameItem>();
		Host.Set(item, "gameItemType", gameItemType);
		Host.Set(item, "weaponType", WeaponType.Missile);
		return item;
	}

	private static Collider NewCarBody ()
	{
		// Tagged CarBody, with a Rigidbody so that the collider's attachedRigidbody finds it, and
		// a Car whose heart and weapon the items change.
		GameObject car = new GameObject("Car") { tag = "CarBody" };
		car.AddComponent<Rigidbody>();
		car.AddComponent<Car>();
		return car.AddComponent<Collider>();
	}

	[Fact]
	public void ALiveCarTakesTheHeartOrWeaponAndTheItemGoesWithItsMarker ()
	{
		Collider body = NewCarBody();
		GameItem heart = NewItem(GameItemType.Heart);
		GameItem weapon = NewItem(GameItemType.Weapon);
		// The first frame runs each item's Start, which is expected to raise its Flag and register
		// the item with GameResetSystem.
		Host.RunFrame();
		Flag flag = heart.GetComponent<Flag>();
		Assert.Contains(flag, Flag.flags);
		Assert.Contains(heart, GameResetSystem.gameItems);
		// SendMessage passes the collider to OnTriggerEnter, as a car touching the item would.
		heart.gameObject.SendMessage("OnTriggerEnter", body);
		weapon.gameObject.SendMessage("OnTriggerEnter", body);
		Assert.Equal(1, body.GetComponent<Car>().heart);
		Assert.Equal(WeaponType.Missile, body.GetComponent<Car>().weaponType);
		// An Object converts to false once destroyed, so this checks that both items are gone.
		Assert.False(heart.gameObject || weapon.gameObject);
		Assert.DoesNotContain(flag, Flag.flags);
	}

	[Fact]
	public void ADestroyedCarTakesNothingAndTheItemGoesWithItsMarkerAfter60Seconds ()
	{
		Collider body = NewCarBody();
		// Marked destroyed before the touch, so the car must take nothing.
		body.GetComponent<Car>().beDestroy = true;
		GameItem heart = NewItem(GameItemType.Heart);
		Host.RunFrame();
		Flag flag = heart.GetComponent<Flag>();
		heart.gameObject.SendMessage("OnTriggerEnter", body);
		Assert.Equal(0, body.GetComponent<Car>().heart);
		// At 3839 frames, one short of 60 s, the item still exists; the next frame reaches 60 s
		// and destroys it.
		Host.Run(60f - Time.deltaTime);
		Assert.True(heart.gameObject);
		Host.RunFrame();
		Assert.False(heart.gameObject);
		Assert.DoesNotContain(flag, Flag.flags);
	}

	[Fact]
	public void PickupRotatesAndFloats ()
	{
		GameItemEffect effect = new GameObject("Pickup").AddComponent<GameItemEffect>();
		// An int is given; Host.Set converts it with Enum.ToObject when the field is an enum.
		Host.Set(effect, "effect", 2);
		Host.Set(effect, "rotateSpeed", 90f);
		Host.Set(effect, "tweenPosition", effect.gameObject.AddComponent<TweenPosition>());
		Host.Run(1f);
		// At 90 degrees a second, one second turns forward from +z to +x, so x is about 1.
		Assert.Equal(1f, effect.transform.forward.x, 3);
		Assert.Equal(0.3f, effect.transform.localPosition.y, 3);
	}

	[Fact]
	public void LeaderboardsOpenOnTheTotalBoardShowOneAtATimeAndThePersonPageShowsTheSavedStats ()
	{
		// Saved before the scene loads its data, so the person page should show 12 and 40.
		PlayerPrefs.SetInt("theBestSurviveScore", 12);
		PlayerPrefs.SetInt("totalKillsQuantity", 40);
		MenuScene scene = new MenuScene(gameServerAddress);
		string[] parts = { "totalSurviveCount_Leaderboard", "weekSurviveCount_Leaderboard", "totalKilled_Leaderboard", "person", "board_Up01", "board_Up02", "board_Up03", "board_Up04" };
		// Lists which of the parts are active, in the order above; each page pairs a board with
		// one board_Up tab.
		Func<string[]> shown = () => parts.Where(part => scene.objects[part].activeSelf).ToArray();
		scene.leaderboardMenu.OpenMenu();
		// Opening starts on the total board with the first tab.
		Assert.Equal(new[] { "totalSurviveCount_Leaderboard", "board_Up01" }, shown());
		scene.leaderboardMenu.OpenWeekSurviveCount();
		Assert.Equal(new[] { "weekSurviveCount_Leaderboard", "board_Up02" }, shown());
		scene.leaderboardMenu.OpenPerson();
		Assert.Equal(new[] { "person", "board_Up04" }, shown());
		Assert.Equal("12", scene.objects["theBestSurviveScore"].GetComponent<UILabel>().text);
		Assert.Equal("40", scene.objects["totalKillsQuantity"].GetComponent<UILabel>().text);
	}

	[Fact]
	public void MainMenuShowsTheTitleOfTheLanguageTogglesTheStartButtonAndTheScene ()
	{
		// Set before the scene is built, so the first frame picks the Chinese title.
		Localization.language = "简体中文";
		MenuScene scene = new MenuScene(gameServerAddress);
		Host.RunFrame();
		Assert.True(scene.objects["gameName_cn"].activeSelf);
		Assert.False(scene.objects["gameName_en"].activeSelf);
		Localization.language = "English";
		// Called again after switching, to show that the title follows the language each time it
		// runs.
		scene.mainMenu.SetGameName();
		Assert.False(scene.objects["gameName_cn"].activeSelf);
		Assert.True(scene.objects["gameName_en"].activeSelf);
		scene.mainMenu.StartGameButtonClose();
		Assert.False(scene.objects["startGameButton"].activeSelf);
		// loadedLevel is static and may hold a value from another test, so it is set to 0 first;
		// ChooseScene then goes from 0 to 1 and back.
		Application.loadedLevel = 0;
		scene.mainMenu.ChooseScene();
		Assert.Equal(1, Application.loadedLevel);
		scene.mainMenu.ChooseScene();
		Assert.Equal(0, Application.loadedLevel);
	}
}
