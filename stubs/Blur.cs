// Stand-in for the camera's blur image effect: there is no renderer, so it only keeps its settings.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public float blurSize;
}
