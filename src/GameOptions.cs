using UnityEngine;

/// <summary>
/// Music and shadow options, 1 on and 0 off.
/// </summary>
public class GameOptions
{
	public static int BGM = 1;

	public static int Shadow = 1;

	/// <summary>
	/// Loads the saved options; both are on until saved otherwise.
	/// </summary>
	public static void Initialize ()
	{
		BGM = PlayerPrefs.GetInt("BGM", 1);
		Shadow = PlayerPrefs.GetInt("Shadow", 1);
	}
}
