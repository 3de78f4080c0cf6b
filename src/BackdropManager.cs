/// <summary>
/// The stage's backdrop, kept across scenes; the five backdrops repeat, so the sixth stage is Moscow
/// again.
/// </summary>
public static class BackdropManager {
	public static int backdrop = 0;
	
	public static bool isMoscow() { return backdrop % 5 == 0; }
	public static bool isCairo() { return backdrop % 5 == 1; }
	public static bool isCalcutta() { return backdrop % 5 == 2; }
	public static bool isOdawara() { return backdrop % 5 == 3; }
	public static bool isSpaceStation() { return backdrop % 5 == 4; }
}
