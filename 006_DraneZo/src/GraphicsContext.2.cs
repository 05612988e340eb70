/*
 * Holds the Graphics surface given at construction and returns it from GetSurface.
 */
using System.Drawing;

internal sealed class GraphicsContext : IOptionHost
{
	private Graphics graphics;

	public GraphicsContext(Graphics gs)
	{
		graphics = gs;
	}

	public Graphics GetSurface()
	{
		return graphics;
	}
}
