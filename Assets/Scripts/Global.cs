/// <summary>
/// Static game flags and counters, read and written directly across scripts and tests.
/// </summary>
public static class Global
{
	public static bool isPause, isSuccess, isGameOver, isBulletFired;
	public static int score, headShots, bodyshot, lungShot, totalKill, totalBulletShot;
}
