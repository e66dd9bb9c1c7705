/*
 * Coin prices: a player gym upgrade by level (value / 10), and unlocking versus opponents 1 to 8.
 */
public class itemsPriceMenu
{
	public static int[] playerGymUpgradeLevel = { 50, 75, 100, 150, 200, 300, 400, 500, 650, 800, 1000 };
	public static int[] unlockEnemyPrice = { 0, 100, 150, 200, 250, 300, 400, 500, 600 };
}
