/*
 * A main menu that shows or hides itself and the start button, switches between scenes 0 and 1,
 * and on Start shows the title object that matches Localization.language.
 */
using UnityEngine;

public class GameMainMenu : MonoBehaviour
{
	[SerializeField]
	private GameObject startGameButton;

	[SerializeField]
	private GameObject gameName_cn;

	[SerializeField]
	private GameObject gameName_en;

	private void Start ()
	{
		SetGameName();
	}

	public void OpenMenu ()
	{
		gameObject.SetActive(true);
	}
	
	public void CloseMenu ()
	{
		gameObject.SetActive(false);
	}
	
	public void ChooseScene ()
	{
		if (Application.loadedLevel == 0)
		{
			Application.LoadLevel(1);
		}
		else
		{
			Application.LoadLevel(0);
		}
	}
	
	public void StartGameButtonOpen ()
	{
		startGameButton.SetActive(true);
	}
	
	public void StartGameButtonClose ()
	{
		startGameButton.SetActive(false);
	}
	
	public void SetGameName ()
	{
		gameName_cn.SetActive(false);
		gameName_en.SetActive(false);
		// Both titles are hidden first, so any language other than these two leaves no title
		// shown.
		switch (Localization.language)
		{
		case "简体中文":
			gameName_cn.SetActive(true);
			break;
		case "English":
			gameName_en.SetActive(true);
			break;
		}
	}
}
