/*
 * Plays the coin sound from a serialized clip at this object's position.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	[SerializeField]
	private AudioClip getMoneySound;

	public void PlayGetMoneySound ()
	{
		AudioSource.PlayClipAtPoint(getMoneySound, transform.position);
	}
}
