using UnityEngine;
using System.Collections;

/// <summary>
/// Talks to the game's server, at newIDUrl.
/// </summary>
public class GameNetwork : MonoBehaviour
{
	[SerializeField]
	private string newIDUrl;

	/// <summary>
	/// Asks the server for a new player ID and stores it; on an error nothing is stored.
	/// </summary>
	private IEnumerator GetNewID ()
	{
		WWW www = new WWW(newIDUrl);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			PlayerInformation.SetPlayerNetworkID(www.text);
		}
	}
}
