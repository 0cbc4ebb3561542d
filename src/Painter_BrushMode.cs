/// <summary>
/// Four brush modes numbered 0 to 3 in declaration order.
/// </summary>
public enum Painter_BrushMode
{
	PAINTING,
	DECAL,
	REPAINT,
	RENDER
}
