/*
 * Clones itself, checks CanRender, and renders into RectangleF bounds to give a LayoutBase2.
 */
using System.Drawing;

internal interface IRenderable8

{

	public abstract IRenderable8 Clone();

	public abstract LayoutBase2 Render(RectangleF bounds, RenderContext6 context, bool flag);

	public abstract bool CanRender();
}
