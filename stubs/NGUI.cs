// Stand-in for the NGUI user interface library: a label's text, the position and scale tweens, and
// the chosen language. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

/// <summary>
/// Moves a value from `from` to `to` over duration seconds once played.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public Vector3 from;

	public Vector3 to;

	public float duration = 1f;

	private float factor;

	public void ResetToBeginning ()
	{
		factor = 0f;
		Apply(from);
	}

	public void Play ()
	{
		enabled = true;
	}

	protected void Update ()
	{
		factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
		Apply(Vector3.Lerp(from, to, factor));
		enabled = factor < 1f;
	}

	protected abstract void Apply (Vector3 value);
}

public class TweenPosition : UITweener
{
	protected override void Apply (Vector3 value)
	{
		transform.localPosition = value;
	}
}

public class TweenScale : UITweener
{
	protected override void Apply (Vector3 value)
	{
		transform.localScale = value;
	}
}

public static class Localization
{
	public static string language = "English";
}
