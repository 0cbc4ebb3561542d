/// <summary>
/// Three axis choices, X, Y and XY, numbered 0 to 2.
/// </summary>
public enum Axis
{
	X,
	Y,
	XY
}
