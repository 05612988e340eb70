/*
 * Draws one diagonal line across a rectangle into a group. An optional stroke child supplies
 * visibility, width and color, and the path is rotated when a non-zero angle is given.
 */
using System;
using System.Drawing;

internal sealed class LabelElement2 : BaseElement2
{
	internal override ConfigNode2 Clone() => new LabelElement2();

	internal static string GetLabel() => StringTable5.Lookup(-844749298);

	internal override string GetElementName() => GetLabel();

	internal override string[] GetDependencies()
		=> new[] { StrokeElement.GetLabel() };

	internal void DrawLabel(GroupElement2 group, PointF location, SizeF size, float angle)
	{
		// Without a stroke child the line is still drawn, with width 0.75 and the default color.
		StrokeElement stroke = FindChild(StrokeElement.GetLabel()) as StrokeElement;
		if (stroke != null)
		{
			// A hidden, inactive or invisible stroke suppresses drawing entirely; any other state
			// falls through.
			if (stroke.GetVisibility() == ValueParser.VisibilityState.Hidden
				|| stroke.GetVisibility() == ValueParser.VisibilityState.Inactive
				|| stroke.GetVisibility() == ValueParser.VisibilityState.Invisible)
			{
				return;
			}
		}

		float width = 0.75f;
		ColorValue6 color = ColorValue6.Default;
		if (stroke != null)
		{
			width = stroke.GetWidth();
			NameProvider6 colorProvider;
			colorProvider = stroke.FindChild(NameProvider6.GetLabel()) as NameProvider6;
			// A color provider that has no color leaves the default color in place.
			if (colorProvider != null && colorProvider.HasColor())
			{
				color = colorProvider.GetColor();
			}
		}

		PathBuilder7 builder;
		PathElement path;
		path = new PathElement(new PenSettings(color, width));
		// An angle of exactly zero skips creating a transform, so an unrotated path carries none.
		if (!angle.Equals(0f))
		{
			path.SetTransform(new TransformMatrix2());
			path.GetTransform().Rotate(angle);
		}

		builder = new PathBuilder7();
		path.AddChild(builder);
		// Only the first character of the looked-up item decides the direction.
		bool isSlash = FindItem(StringTable5.Lookup(-844926981)).GetFirstChar() == '/';
		RectangleF bounds = new RectangleF(location.X, location.Y, size.Width, size.Height);
		// A leading '/' draws top-right to bottom-left. Otherwise the line runs top-left to
		// bottom-right.
		if (isSlash)
		{
			builder.AddLine(
				new PointF(bounds.Right, bounds.Top),
				new PointF(bounds.Left, bounds.Bottom));
		}
		else
		{
			builder.AddLine(
				new PointF(bounds.Left, bounds.Top),
				new PointF(bounds.Right, bounds.Bottom));
		}

		group.AddChild(path);
	}
}
