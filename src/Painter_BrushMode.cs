public enum Painter_BrushMode
{
	PAINT,
	DECAL,
	REPAINT,
	RENDER
}
