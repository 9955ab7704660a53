/*
 * Shows the gift reward screen. GetGift hides the big coin, picks a random reward, animates the
 * amount label and sends each small coin to a random point. It then adds the reward to
 * PlayerInformation.Money, shows the updated total after half a second and shows the back button
 * after one second. CloseMenu returns every element to its pre-claim state, so the next opening
 * starts fresh.
 */
using UnityEngine;

public class GameGiftMenu : MonoBehaviour
{
	[SerializeField]
	private UILabel gameMoney_UILabel;

	[SerializeField]
	private GameObject bigMoney;

	[SerializeField]
	private UILabel getMoneyCount_UILabel;

	[SerializeField]
	private TweenScale getMoneyCount_TweenScale;

	[SerializeField]
	private TweenPosition[] smallMoney_TweenPositions;

	[SerializeField]
	private GameObject backButton;

	[SerializeField]
	private GameManager gameManager;

	private int getMoneyCount;

	public void OpenMenu ()
	{
		gameObject.SetActive(true);
	}
	
	public void CloseMenu ()
	{
		gameObject.SetActive(false);
		ResetSmallMoneys();
		bigMoney.SetActive(true);
		getMoneyCount_UILabel.gameObject.SetActive(false);
		backButton.SetActive(false);
		gameMoney_UILabel.gameObject.SetActive(false);
	}
	
	public void GetGift ()
	{
		bigMoney.SetActive(false);
		getMoneyCount_UILabel.gameObject.SetActive(true);
		// Integer Random.Range excludes the upper bound, so the reward is between 150 and 399.
		getMoneyCount = Random.Range(150, 400);
		getMoneyCount_UILabel.text = "+" + getMoneyCount;
		getMoneyCount_TweenScale.ResetToBeginning();
		getMoneyCount_TweenScale.Play();
		for (int i = 0; i < smallMoney_TweenPositions.Length; i++)
		{
			smallMoney_TweenPositions[i].gameObject.SetActive(true);
			// The targets span -380 to 380 horizontally and -270 to 270 vertically, because the
			// integer upper bounds are exclusive.
			smallMoney_TweenPositions[i].to = new Vector3(Random.Range(-380, 381), Random.Range(-270, 271), 0f);
			smallMoney_TweenPositions[i].ResetToBeginning();
			smallMoney_TweenPositions[i].Play();
		}
		PlayerInformation.Money += getMoneyCount;
		Invoke("ShowPlayerMoney", 0.5f);
		Invoke("OpenBackButton", 1f);
	}
	
	private void ResetSmallMoneys ()
	{
		for (int i = 0; i < smallMoney_TweenPositions.Length; i++)
		{
			smallMoney_TweenPositions[i].transform.localPosition = Vector3.zero;
			smallMoney_TweenPositions[i].gameObject.SetActive(false);
		}
	}

	private void OpenBackButton ()
	{
		backButton.SetActive(true);
	}
	
	private void ShowPlayerMoney ()
	{
		gameManager.PlayGetMoneySound();
		gameMoney_UILabel.gameObject.SetActive(true);
		TweenScale gameMoney_TweenScale = gameMoney_UILabel.GetComponent<TweenScale>();
		gameMoney_TweenScale.ResetToBeginning();
		gameMoney_TweenScale.Play();
		gameMoney_UILabel.text = PlayerInformation.Money.ToString();
	}
}
