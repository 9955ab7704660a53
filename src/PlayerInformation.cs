using UnityEngine;
using System;

/// <summary>
/// The player's saved data, kept in PlayerPrefs.
/// </summary>
public class PlayerInformation
{
	public static int nextFreeGiftNeedSecond = 10800;

	public static string theLastGotFreeGiftDateTime;

	public static int theBestSurviveScore;

	public static int surviveQuantity;

	public static int totalKillsQuantity;

	public static DateTime lastMondayDateTime;

	private static int money;

	public static int Money
	{
		get
		{
			return money;
		}
		set
		{
			money = value;
			PlayerPrefs.SetInt("Money", money);
		}
	}

	public static void LoadGameDatas ()
	{
		money = PlayerPrefs.GetInt("Money");
		theBestSurviveScore = PlayerPrefs.GetInt("theBestSurviveScore");
		surviveQuantity = PlayerPrefs.GetInt("surviveQuantity");
		totalKillsQuantity = PlayerPrefs.GetInt("totalKillsQuantity");
		// With no claim stored, the earliest date makes the gift ready at once.
		theLastGotFreeGiftDateTime = PlayerPrefs.GetString("theLastGotFreeGiftDateTime", DateTime.MinValue.ToString());
	}

	public static void SetFreeGiftTime (string dateTime)
	{
		theLastGotFreeGiftDateTime = dateTime;
		PlayerPrefs.SetString("theLastGotFreeGiftDateTime", dateTime);
	}

	/// <summary>
	/// Read from PlayerPrefs directly, since it is asked before LoadGameDatas; empty when none is stored.
	/// </summary>
	public static string GetPlayerNetworkID ()
	{
		return PlayerPrefs.GetString("playerNetworkID", string.Empty);
	}

	public static void SetPlayerNetworkID (string playerNetworkID)
	{
		PlayerPrefs.SetString("playerNetworkID", playerNetworkID);
	}

	/// <summary>
	/// Stores 00:00 of the Monday of the week of dateTime.
	/// </summary>
	public static void SetLastMondayDateTime (DateTime dateTime)
	{
		// DayOfWeek counts from Sunday, which is six days after Monday.
		lastMondayDateTime = dateTime.Date.AddDays(-(((int)dateTime.DayOfWeek + 6) % 7));
		PlayerPrefs.SetString("lastMondayDateTime", lastMondayDateTime.ToString());
	}
}
