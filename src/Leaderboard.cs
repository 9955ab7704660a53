/*
 * A board that shows or hides itself by activating its own object.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour
{
	public void Open ()
	{
		gameObject.SetActive(true);
	}

	public void Close ()
	{
		gameObject.SetActive(false);
	}
}
