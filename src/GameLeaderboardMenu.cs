/*
 * A leaderboard screen with four views: total survive count, weekly survive count, total kills and
 * personal stats. Every view opener first calls CloseAll, which closes all three Leaderboard
 * panels and hides the personal panel and all four board_Up objects. The opener then turns on its
 * own board_Up object and panel, so only one view shows at a time. Opening the menu always starts
 * on the total survive count view. The personal view refills its three labels from
 * PlayerInformation each time it opens, so they show the values current at that moment.
 */
using UnityEngine;

public class GameLeaderboardMenu : MonoBehaviour
{
	[SerializeField]
	private UILabel theBestSurviveScore;

	[SerializeField]
	private UILabel surviveQuantity;

	[SerializeField]
	private UILabel totalKillsQuantity;

	[SerializeField]
	private Leaderboard totalSurviveCount_Leaderboard;

	[SerializeField]
	private Leaderboard weekSurviveCount_Leaderboard;

	[SerializeField]
	private Leaderboard totalKilled_Leaderboard;

	[SerializeField]
	private GameObject person;

	[SerializeField]
	private GameObject board_Up01;

	[SerializeField]
	private GameObject board_Up02;

	[SerializeField]
	private GameObject board_Up03;

	[SerializeField]
	private GameObject board_Up04;

	public void OpenMenu ()
	{
		gameObject.SetActive(true);
		OpenTotalSurviveCount();
	}
	
	public void CloseMenu ()
	{
		gameObject.SetActive(false);
	}
	
	public void CloseAll()
	{
		totalSurviveCount_Leaderboard.Close();
		weekSurviveCount_Leaderboard.Close();
		totalKilled_Leaderboard.Close();
		person.SetActive(false);
		board_Up01.SetActive(false);
		board_Up02.SetActive(false);
		board_Up03.SetActive(false);
		board_Up04.SetActive(false);
	}

	public void OpenTotalSurviveCount ()
	{
		CloseAll();
		board_Up01.SetActive(true);
		totalSurviveCount_Leaderboard.Open();
	}
	
	public void OpenWeekSurviveCount ()
	{
		CloseAll();
		board_Up02.SetActive(true);
		weekSurviveCount_Leaderboard.Open();
	}
	
	public void OpenTotalKilled ()
	{
		CloseAll();
		board_Up03.SetActive(true);
		totalKilled_Leaderboard.Open();
	}
	
	public void OpenPerson ()
	{
		CloseAll();
		board_Up04.SetActive(true);
		SetTheBestSurviveScore();
		SetSurviveQuantity();
		SetTotalKillsQuantity();
		person.SetActive(true);
	}

	private void SetTheBestSurviveScore ()
	{
		theBestSurviveScore.text = PlayerInformation.theBestSurviveScore.ToString();
	}

	private void SetSurviveQuantity ()
	{
		surviveQuantity.text = PlayerInformation.surviveQuantity.ToString();
	}

	private void SetTotalKillsQuantity ()
	{
		totalKillsQuantity.text = PlayerInformation.totalKillsQuantity.ToString();
	}
}
