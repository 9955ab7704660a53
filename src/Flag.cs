using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The marker shown for an object while it is in play.
/// </summary>
public class Flag : MonoBehaviour
{
	/// <summary>
	/// Every marker that is up.
	/// </summary>
	public static readonly List<Flag> flags = new List<Flag>();

	public void Initialize (FlagType flagType, bool showInScreen, bool showOutOfScreen)
	{
		flags.Add(this);
	}

	public void RecycleFlagUI ()
	{
		flags.Remove(this);
	}
}
