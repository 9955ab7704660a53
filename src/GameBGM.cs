/*
 * Plays looping menu or game music on one AudioSource, with fades. Switching tracks while music
 * plays runs VolumeDown, which fades to zero, stops the source and then calls the given delegate.
 * PlayMenuBGM and PlayGameBGM pass themselves as that delegate, so the second call finds the
 * source stopped, sets the new clip and fades it in with VolumeUp. Each fade stops the other by
 * name, and the two flags let an overtaken fade end early. Nothing plays unless GameOptions.BGM is
 * 1.
 */
using UnityEngine;
using System.Collections;

public class GameBGM : MonoBehaviour
{
	public delegate void DelegatePlay();

	[SerializeField]
	private AudioClip menuBGM;

	[SerializeField]
	private AudioClip gameBGM;
	
	[SerializeField]
	private AudioSource myAudioSource;

	private float volume;
	
	[SerializeField]
	private bool isVolumeUping;

	[SerializeField]
	private bool isVolumeDowning;

	[SerializeField]
	[Range(0f, 1f)]
	private float maxVolume = 1f;
	
	public void Play ()
	{
		if (GameOptions.BGM == 1)
		{
			if (myAudioSource.volume == 0f)
			{
				StartCoroutine("VolumeUp", maxVolume);
			}
			else
			{
				// Syncing the tracked volume with the source lets a later fade start from the
				// current level instead of a stale value.
				volume = myAudioSource.volume;
			}
			myAudioSource.loop = true;
			myAudioSource.Play();
		}
	}
	
	private void Pause ()
	{
		myAudioSource.Pause();
	}
	
	public void Stop ()
	{
		myAudioSource.Stop();
	}
	
	public void SwitchBGM (DelegatePlay delegatePlay)
	{
		StartCoroutine("VolumeDown", delegatePlay);
	}
	
	public void PlayMenuBGM ()
	{
		if (GameOptions.BGM == 1)
		{
			if (myAudioSource.isPlaying)
			{
				SwitchBGM(delegate
				          {
					PlayMenuBGM();
				});
			}
			else
			{
				maxVolume = 0.5f;
				StartCoroutine("VolumeUp", maxVolume);
				myAudioSource.clip = menuBGM;
				myAudioSource.loop = true;
				myAudioSource.Play();
			}
		}
	}

	public void PlayGameBGM ()
	{
		if (GameOptions.BGM == 1)
		{
			if (myAudioSource.isPlaying)
			{
				SwitchBGM(delegate
				          {
					PlayGameBGM();
				});
			}
			else
			{
				maxVolume = 0.25f;
				StartCoroutine("VolumeUp", maxVolume);
				myAudioSource.clip = gameBGM;
				myAudioSource.loop = true;
				myAudioSource.Play();
			}
		}
	}

	private IEnumerator VolumeUp (float _maxVolume)
	{
		if (isVolumeDowning)
		{
			isVolumeDowning = false;
			StopCoroutine("VolumeDown");
		}
		isVolumeUping = true;
		// volume rises by deltaTime each frame, so a fade from 0 to 0.5 takes about half a second.
		while (volume < _maxVolume)
		{
			volume += Time.deltaTime;
			volume = (volume > _maxVolume) ? _maxVolume : volume;
			myAudioSource.volume = volume;
			yield return null;
			if (isVolumeDowning)
			{
				break;
			}
		}
		isVolumeUping = false;
	}

	private IEnumerator VolumeDown (DelegatePlay delegatePlay)
	{
		if (isVolumeUping)
		{
			isVolumeUping = false;
			StopCoroutine("VolumeUp");
		}
		isVolumeDowning = true;
		while (volume > 0f)
		{
			volume -= Time.deltaTime;
			volume = (volume < 0f) ? 0f : volume;
			myAudioSource.volume = volume;
			yield return null;
			if (isVolumeUping)
			{
				break;
			}
		}
		isVolumeDowning = false;
		if (!isVolumeUping)
		{
			Stop();
			delegatePlay();
		}
	}
}
