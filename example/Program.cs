// The start: does Unity's part for the menu scene. It starts the time and game server stand-ins on
// this machine, points the game at them, loads the scene, runs its frames and prints what it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

public class Program
{
	public static void Main ()
	{
		TimeTools.nistHost = "127.0.0.1";
		TimeTools.nistPort = TimeServer.Start();
		MenuScene scene = new MenuScene(GameServer.Start());
		// The network time and the player ID come back on other threads while frames run.
		while (!scene.freeGiftTimer.getNetworkTimeCompleted || PlayerInformation.GetPlayerNetworkID() == string.Empty)
		{
			Host.RunFrame();
			Thread.Sleep(1);
		}
		Host.Run(2f);
		Console.WriteLine("player ID: " + PlayerInformation.GetPlayerNetworkID());
		Console.WriteLine("network time: " + scene.freeGiftTimer.lastGotDateTime);
		Console.WriteLine("free gift in: " + scene.freeGiftTimer.leftSecond + " s, can get it: " + scene.freeGiftTimer.canGetGift);
		Console.WriteLine("last Monday: " + PlayerInformation.lastMondayDateTime);
		Console.WriteLine("music: " + scene.bgmSource.clip.name + ", playing: " + scene.bgmSource.isPlaying + ", volume: " + scene.bgmSource.volume);
		Console.WriteLine("frame rate: " + Application.targetFrameRate);
	}
}

/// <summary>
/// The menu scene, built as a scene load builds it: each object inactive, its serialized fields set,
/// then the shown ones activated, GameInitialize last.
/// </summary>
public class MenuScene
{
	/// <summary>
	/// Every object of the scene, by name; an object set to a serialized field is named after it.
	/// </summary>
	public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	public readonly FreeGiftTimer freeGiftTimer;

	public readonly AudioSource bgmSource;

	public readonly AudioClip menuBGM = new AudioClip { name = "menu music" };

	public readonly AudioClip gameBGM = new AudioClip { name = "game music" };

	public readonly GameBGM bgm;

	public readonly GameMainMenu mainMenu;

	public readonly GameGiftMenu giftMenu;

	public readonly GameLeaderboardMenu leaderboardMenu;

	private readonly List<GameObject> shown = new List<GameObject>();

	public MenuScene (string gameServerAddress)
	{
		Host.Set(Add<GameNetwork>("GameNetwork", true), "newIDUrl", gameServerAddress);
		objects["GameNetwork"].tag = "GameNetwork";
		bgm = Add<GameBGM>("GameBGM", true);
		bgmSource = Add<AudioSource>("GameBGM", true);
		Host.Set(bgm, "myAudioSource", bgmSource);
		Host.Set(bgm, "menuBGM", menuBGM);
		Host.Set(bgm, "gameBGM", gameBGM);
		mainMenu = Add<GameMainMenu>("GameMainMenu", true);
		Child<Transform>(mainMenu, "startGameButton", true);
		Child<Transform>(mainMenu, "gameName_cn", true);
		Child<Transform>(mainMenu, "gameName_en", true);
		giftMenu = Add<GameGiftMenu>("GameGiftMenu", false);
		Child<UILabel>(giftMenu, "gameMoney_UILabel", false).gameObject.AddComponent<TweenScale>();
		Child<Transform>(giftMenu, "bigMoney", true);
		Host.Set(giftMenu, "getMoneyCount_TweenScale", Child<UILabel>(giftMenu, "getMoneyCount_UILabel", false).gameObject.AddComponent<TweenScale>());
		Host.Set(giftMenu, "smallMoney_TweenPositions", Enumerable.Range(0, 8).Select(coin => Add<TweenPosition>("smallMoney" + coin, false)).ToArray());
		Child<Transform>(giftMenu, "backButton", false);
		Child<GameManager>(giftMenu, "gameManager", true);
		leaderboardMenu = Add<GameLeaderboardMenu>("GameLeaderboardMenu", false);
		foreach (string field in new[] { "theBestSurviveScore", "surviveQuantity", "totalKillsQuantity" })
		{
			Child<UILabel>(leaderboardMenu, field, false);
		}
		foreach (string field in new[] { "totalSurviveCount_Leaderboard", "weekSurviveCount_Leaderboard", "totalKilled_Leaderboard" })
		{
			Child<Leaderboard>(leaderboardMenu, field, false);
		}
		foreach (string field in new[] { "person", "board_Up01", "board_Up02", "board_Up03", "board_Up04" })
		{
			Child<Transform>(leaderboardMenu, field, false);
		}
		Add<GameFrameSetting>("GameFrameSetting", true);
		GameOptionsMenu gameOptionsMenu = Add<GameOptionsMenu>("GameInitialize", true);
		Host.Set(gameOptionsMenu, "gameBGM", bgm);
		freeGiftTimer = Add<FreeGiftTimer>("GameInitialize", true);
		GameInitialize gameInitialize = Add<GameInitialize>("GameInitialize", true);
		Host.Set(gameInitialize, "gameOptionsMenu", gameOptionsMenu);
		Host.Set(gameInitialize, "freeGiftTimer", freeGiftTimer);
		shown.ForEach(gameObject => gameObject.SetActive(true));
	}

	private T Add<T> (string name, bool show) where T : Component, new()
	{
		GameObject gameObject;
		if (!objects.TryGetValue(name, out gameObject))
		{
			gameObject = objects[name] = new GameObject(name);
			gameObject.SetActive(false);
			if (show)
			{
				shown.Add(gameObject);
			}
		}
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Sets owner's field to a new object named after the field: the object itself for a GameObject
	/// field, else its T.
	/// </summary>
	private T Child<T> (Component owner, string field, bool show) where T : Component, new()
	{
		T component = Add<T>(field, show);
		Host.Set(owner, field, component is Transform ? (object)component.gameObject : component);
		return component;
	}
}
