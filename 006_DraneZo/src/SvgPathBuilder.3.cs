/*
 * Builds a GDI+ GraphicsPath and a text form of the same path from move, line and Bézier-curve
 * calls, and Render sends that text to an xej target. Points reach the path unscaled, while the
 * text gets each coordinate divided by 65536. SetSource stores an operator string. From it, it
 * picks the shape kind, may close the current figure and may switch the fill mode to winding.
 * Render appends the source string after the path text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class SvgPathBuilder : ElementRenderer
{
	/// <summary>
	/// Keeps its default until ParseShapeKind matches a one- or two-character source or
	/// SetShapeKind is called.
	/// </summary>
	private mlm shapeKind;

	private string source;

	private GraphicsPath path = new GraphicsPath();

	private StringBuilder pathText = new StringBuilder();

	private Point startPoint = Point.Empty;

	private Point currentPoint = Point.Empty;

	internal SvgPathBuilder()
	{
	}

	internal mlm GetShapeKind()
	{
		return shapeKind;
	}

	internal void SetShapeKind(mlm kind)
	{
		shapeKind = kind;
	}

	internal GraphicsPath GetPath()
	{
		return path;
	}

	internal void SetSource(string value)
	{
		source = value;
		// ApplyClose acts on whatever figure the earlier MoveTo, LineTo and CurveTo calls left
		// open.
		ParseShapeKind(source);
		ApplyClose(source);
		ApplyFillMode(source);
	}

	private void ApplyClose(string value)
	{
		if (value == StringTable3.evnc(561282210) || value == StringTable3.evnc(561413011) || value == StringTable3.evnc(561106733) || value == StringTable3.evnc(561282117) || value == StringTable3.evnc(561115786))
		{
			path.CloseFigure();
		}
	}

	private void ParseShapeKind(string value)
	{
		if (value == null)
		{
			return;
		}
		// A source of any other length, or an unmatched character, leaves shapeKind as it was.
		switch (value.Length)
		{
		case 1:
			switch (value[0])
			{
			case 's':
			case 'S':
				shapeKind = mlm.hjkm;
				break;
			case 'F':
			case 'f':
				shapeKind = mlm.tups;
				break;
			case 'B':
			case 'b':
				shapeKind = mlm.iiks;
				break;
			}
			break;
		case 2:
			switch (value[0])
			{
			case 'B':
				if (value == StringTable3.evnc(561106778))
				{
					shapeKind = mlm.iiks;
				}
				break;
			case 'b':
				if (value == StringTable3.evnc(561106733))
				{
					shapeKind = mlm.iiks;
				}
				break;
			case 'f':
				if (value == StringTable3.evnc(561114506))
				{
					shapeKind = mlm.tups;
				}
				break;
			}
			break;
		}
	}

	private void ApplyFillMode(string value)
	{
		if (value == StringTable3.evnc(561282005) || value == StringTable3.evnc(561282266) || value == StringTable3.evnc(561395779) || value == StringTable3.evnc(561413011) || value == StringTable3.evnc(561282117))
		{
			path.FillMode = FillMode.Winding;
		}
	}

	internal void MoveTo(Point point)
	{
		path.StartFigure();
		startPoint = point;
		// currentPoint is the start of the next LineTo or CurveTo segment, so it has to move to
		// the new figure's start here.
		currentPoint = point;
		// Example: X = 131072 appends 2. Append(float) uses the current culture, and Render
		// corrects for that.
		pathText.Append((float)startPoint.X / 65536f).Append(' ').Append((float)startPoint.Y / 65536f)
			.Append(StringTable3.evnc(561021891));
	}

	internal void LineTo(Point point)
	{
		path.AddLine(currentPoint, point);
		currentPoint = point;
		pathText.Append((float)point.X / 65536f).Append(' ').Append((float)point.Y / 65536f)
			.Append(StringTable3.evnc(561022083));
	}

	internal void CurveTo(Point control1, Point control2, Point end)
	{
		path.AddBezier(currentPoint, control1, control2, end);
		currentPoint = end;
		pathText.Append((float)control1.X / 65536f).Append(' ').Append((float)control1.Y / 65536f)
			.Append(' ')
			.Append((float)control2.X / 65536f)
			.Append(' ')
			.Append((float)control2.Y / 65536f)
			.Append(' ')
			.Append((float)end.X / 65536f)
			.Append(' ')
			.Append((float)end.Y / 65536f)
			.Append(StringTable3.evnc(561023025));
	}

	internal void EndSubpath()
	{
		path.CloseFigure();
		pathText.Append(StringTable3.evnc(560380762));
	}

	internal override void Render(xej target, bool option)
	{
		// Trailing whitespace left after the last operator is trimmed, and commas become dots, so
		// a culture that writes 1,5 still gives 1.5. The source string follows a separator.
		string content = pathText.ToString().TrimEnd().Replace(',', '.') + StringTable3.evnc(561409790) + source;
		target.fxyp(content);
	}
}
