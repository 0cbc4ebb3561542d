/*
 * One mission of the list built by InitMissions: its number, the spot where it starts, its type,
 * the star thresholds, its name, three type-specific options, the coin reward and whether the
 * traffic cars stay on during it.
 */
public class OneMission
{
	public int Id;
	public int spotId;
	public int Type;
	public float star1;
	public float star2;
	public float star3;
	public string line1;
	public float opt1;
	public float opt2;
	public float opt3;
	public float coin;
	public bool traffic = true;
}
