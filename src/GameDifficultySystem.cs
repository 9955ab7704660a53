/*
 * Holds one global difficulty value. The step methods keep it within -100 to 100, but
 * SetDifficulty stores any value as given.
 */
using UnityEngine;

public class GameDifficultySystem : MonoBehaviour
{
	public static int difficulty;

	public static void Reset ()
	{
		difficulty = 0;
	}
	
	public static void DifficultyIncrease ()
	{
		difficulty = ((difficulty + 1 > 100) ? 100 : difficulty + 1);
	}
	
	public static void DifficultyReduce ()
	{
		difficulty = ((difficulty - 1 < -100) ? (-100) : difficulty - 1);
	}

	public static void SetDifficulty (int _difficulty)
	{
		difficulty = _difficulty;
	}
}
