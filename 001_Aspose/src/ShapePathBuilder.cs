/*
 * Renders a shape from a fixed custom geometry with one path, a move followed by two lines, built
 * fresh for the shape's rectangle and stroked with a pen made from GetRightHandle().
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapePathBuilder : ShapeBase
{
	internal ShapePathBuilder(RenderContext context, float x, float y, ShapeOptions2 shape)
		: base(context, x, y, shape)
	{
	}

	internal static GraphicsPath[] BuildCustomShapePaths(ShapeObject shape, RectangleF bounds)
	{
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[0], new ColorStop[0], null, null, new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[3] { FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo }, new long[6]
			{
				-27273042329608L,
				-27273042329609L,
				-27273042329610L,
				-27273042329609L,
				-27273042329610L,
				-27273042329611L
			}, 0L, 0L, ArcDirection.Clockwise, true, true)
		}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
		// The kind is set to Custom before GetPaths turns the geometry into paths for the given
		// bounds.
		geometry.SetKind(CustomKind.Custom);
		return geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
	}

	internal override void Render()
	{
		GraphicsPath[] array = BuildCustomShapePaths(shape, shape.GetRectangle());
		int num = array.Length;
		if (num <= 0)
		{
			return;
		}
		// State is saved before anti-aliasing is switched on and restored at the end, so the
		// smoothing change does not outlast this shape; with no paths nothing is saved or drawn.
		GraphicsState state = context.Save();
		context.ApplySmoothing(SmoothingMode.AntiAlias, true);
		LinePen pen = ShapeGeometry.CreatePen(shape.GetRightHandle());
		for (int i = 0; i < num; i++)
		{
			if (!shape.GetRightHandle().IsHidden())
			{
				context.DrawPath(pen, array[i]);
			}
		}
		base.DrawOutline();
		context.RestoreState(state);
	}
}
