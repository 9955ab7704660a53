using System.Collections.Generic;

/// <summary>
/// Keeps what is in play, so that a new round can clear it.
/// </summary>
public class GameResetSystem
{
	public static readonly List<GameItem> gameItems = new List<GameItem>();

	public static void AddNewGameItem (GameItem gameItem)
	{
		gameItems.Add(gameItem);
	}
}
