/// <summary>
/// Bike prices, indexed by rider; rider 0 is owned from the start.
/// </summary>
public class PlayerSelection {
	public static int[] iBikePrice = {0, 5000, 15000};
}
