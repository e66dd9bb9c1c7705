/*
 * Challenge level data for the world map, built by CoreLevels.
 */
public class LevelManager
{
	/// <summary>
	/// Holds a challenge's goal, its isHalf flag, its statement text, its challenge type and
	/// whether it is unlocked; the constructor sets each one once, and all of them stay public.
	/// </summary>
	public class Level
	{
		public int matchGoal;
		public int isHalf;
		public string statement;
		public string challengeType;
		public bool levelUnlocked;

		public Level(float reward, int opponentLevel, int playerLevel, bool available, int matchGoal, int isHalf, string statement, string challengeType, bool levelUnlocked)
		{
			this.matchGoal = matchGoal;
			this.isHalf = isHalf;
			this.statement = statement;
			this.challengeType = challengeType;
			this.levelUnlocked = levelUnlocked;
		}
	}
}
