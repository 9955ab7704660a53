/*
 * Each handler sets the static option, saves it to PlayerPrefs, then applies it to the music
 * player or to the quality settings.
 */
using UnityEngine;

/// <summary>
/// Turns music and shadows on or off and saves the choice.
/// </summary>
public class GameOptionsMenu : MonoBehaviour
{
	[SerializeField]
	private GameBGM gameBGM;

	public void OpenBGM ()
	{
		GameOptions.BGM = 1;
		// Saved under the same key that GameOptions.Initialize reads, so the choice holds at the
		// next start.
		PlayerPrefs.SetInt("BGM", GameOptions.BGM);
		gameBGM.PlayMenuBGM();
	}

	public void CloseBGM ()
	{
		GameOptions.BGM = 0;
		PlayerPrefs.SetInt("BGM", GameOptions.BGM);
		gameBGM.Stop();
	}

	public void OpenCloseFitShadows ()
	{
		GameOptions.Shadow = 1;
		PlayerPrefs.SetInt("Shadow", GameOptions.Shadow);
		QualitySettings.shadowProjection = ShadowProjection.CloseFit;
		QualitySettings.shadows = ShadowQuality.All;
	}

	public void CloseShadows ()
	{
		GameOptions.Shadow = 0;
		PlayerPrefs.SetInt("Shadow", GameOptions.Shadow);
		QualitySettings.shadows = ShadowQuality.Disable;
	}
}
