/*
 * Asks Unity to target 60 frames per second once this component starts.
 */
using UnityEngine;

public class GameFrameSetting : MonoBehaviour
{
	private void Start ()
	{
		Application.targetFrameRate = 60;
	}
}
