/*
 * At startup, requests a network ID if none is stored, loads saved data and options, and applies
 * the saved BGM and shadow settings to the options menu. It then polls once a second until the
 * free gift timer has a fetched time, which it passes to PlayerInformation.
 */
using UnityEngine;

public class GameInitialize : MonoBehaviour
{
	[SerializeField]
	private GameOptionsMenu gameOptionsMenu;

	[SerializeField]
	private FreeGiftTimer freeGiftTimer;

	private void Awake ()
	{
		if (PlayerInformation.GetPlayerNetworkID() == string.Empty)
		{
			GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().StartCoroutine("GetNewID");
		}
		PlayerInformation.LoadGameDatas();
		GameOptions.Initialize();
		if (GameOptions.BGM == 0)
		{
			gameOptionsMenu.CloseBGM();
		}
		else
		{
			gameOptionsMenu.OpenBGM();
		}
		if (GameOptions.Shadow == 0)
		{
			gameOptionsMenu.CloseShadows();
		}
		else
		{
			gameOptionsMenu.OpenCloseFitShadows();
		}
		InvokeRepeating("SetLastMondayDateTime", 1f, 1f);
	}
	
	private void SetLastMondayDateTime ()
	{
		if (freeGiftTimer.getNetworkTimeCompleted)
		{
			PlayerInformation.SetLastMondayDateTime(freeGiftTimer.lastGotDateTime);
			// Polling stops after the first completed fetch, so later refetches do not update this
			// value.
			CancelInvoke("SetLastMondayDateTime");
		}
	}
}
