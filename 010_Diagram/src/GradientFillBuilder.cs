/*
 * Turns a shape's gradient fill settings into brush objects for rendering. BuildGradientFill picks
 * a builder from the gradient direction. The radial, rectangle and path builders each return a
 * PathGradientBrushModel whose outline and centre come from a switch on a direction number. Each
 * of those builders first calls CreateFillBrush, which makes a GradientBrush over the style
 * bounds, runs ApplyDirection, ApplyBlend and ApplyColorStops on it in that order, and is then
 * handed to the model as its transform. Colour stops come from the style's gradient stops when
 * there are at least two; otherwise the colours from GetStartColor and GetEndColor are used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Diagram;

/// <summary>
/// Holds only static helpers; between calls nothing is shared apart from the brush and model
/// objects passed from one helper to the next.
/// </summary>
internal sealed class GradientFillBuilder
{
	public GradientFillBuilder()
	{
	}
	
	/// <summary>
	/// Every branch passes usePreset false, so the builders read the direction from the gradient
	/// and not from ArgbOverride. Linear and any unlisted direction give a plain GradientBrush, the
	/// radial directions go to BuildFill, the rectangle directions to BuildLinearFill and Path to
	/// BuildCenteredFill.
	/// </summary>
	public static MarkupNode BuildGradientFill(ShadowStyle style, ShapeView view)
	{
		GradientFill gradientFill = style.Gradient();
		switch ((GradientFillDir) gradientFill.GradientDir.Value)
		{
			
			case GradientFillDir.Linear: 
				return GradientFillBuilder.CreateFillBrush(style, view, false);
			
			case GradientFillDir.RadialFromBottomRight:
			case GradientFillDir.RadialFromBottomLeft:
			case GradientFillDir.RadialFromCenter:
			case GradientFillDir.RadialFromCenterBottom:
			case GradientFillDir.RadialFromCenterTop:
			case GradientFillDir.RadialFromTopRight:
			case GradientFillDir.RadialFromTopLeft:
				return GradientFillBuilder.BuildFill(style, view, false);
			
			case GradientFillDir.RectangleFromBottomRight:
			case GradientFillDir.RectangleFromBottomLeft:
			case GradientFillDir.RectangleFromCenter:
			case GradientFillDir.RectangleFromTopRight:
			case GradientFillDir.RectangleFromTopLeft:
				return GradientFillBuilder.BuildLinearFill(style, view, false);
			
			case GradientFillDir.Path: 
				return GradientFillBuilder.BuildCenteredFill(style, view, false);
			
			default: 
				return GradientFillBuilder.CreateFillBrush(style, view, false);
			
		}
	}
	
	/// <summary>
	/// Builds an elliptical path gradient over the full style bounds, using a 0 to 360 degree arc,
	/// with the brush from CreateFillBrush as its transform. Example: bounds at (1, 2) sized 4 by 6
	/// give a default centre of ((1 + 2) * 72, (2 + 3) * 72) = (216, 360).
	/// </summary>
	public static MarkupNode BuildRadialGradientFill(ShadowStyle style, GradientFill gradientFill, ShapeView view)
	{
		// With usePreset false, CreateFillBrush never returns a preset brush here.
		MarkupNode brush = GradientFillBuilder.CreateFillBrush(style, view, false);
		PointF location = style.Bounds().Location;
		PointF center = new PointF((location.X + style.Bounds().Width / 2f) * 72f, (style.Bounds().Location.Y + style.Bounds().Height / 2f) * 72f);
		GradientFillDir direction = (GradientFillDir) gradientFill.GradientDir.Value;
		// RadialFromCenter recomputes the same middle point as the default above, so only
		// RadialFromTopLeft moves the centre.
		if (direction == GradientFillDir.RadialFromCenter)
		{
			PointF centerLocation = style.Bounds().Location;
			center = new PointF((centerLocation.X + style.Bounds().Width / 2f) * 72f, (style.Bounds().Location.Y + style.Bounds().Height / 2f) * 72f);
		}
		else
		{
			// RadialFromTopLeft puts the centre at the left edge and at Location.Y + Height of the
			// bounds; any other direction keeps the middle point.
			if (direction == GradientFillDir.RadialFromTopLeft)
			{
				PointF cornerLocation = style.Bounds().Location;
				// Both X and Y are scaled by 72 here, as for the other centres.
				center = new PointF(cornerLocation.X * 72f, (style.Bounds().Location.Y + style.Bounds().Height) * 72f);
			}
		}
		ArcGeometry arc = new ArcGeometry(style.Bounds(), 0.0, 360.0);
		GeometryPath path = new GeometryPath();
		path.AppendCurves(arc);
		ShapeGeometry geometry = new ShapeGeometry();
		geometry.Add2(path);
		PathGradientBrushModel model = new PathGradientBrushModel(geometry, center);
		model.SetTransform(brush);
		model.SetBounds(style.Bounds());
		return model;
	}
	
	/// <summary>
	/// Walks the coordinates of one geometry while tracking the pen position (x, y), which starts
	/// at the origin. LineTo and RelLineTo add the box between the pen and the new point. MoveTo
	/// and RelMoveTo only move the pen. Any other coordinate type is ignored and leaves the pen
	/// where it was.
	/// </summary>
	private static RectangleF GetGeomBounds(Geom geom, ShapeView view)
	{
		RectangleF result = default(RectangleF);
		double x = 0.0;
		double y = 0.0;
		// Relative coordinates are fractions of the fill bounds and are multiplied by its width
		// and height: RelLineTo (0.5, 0.25) on a 10 by 8 fill lands at (5, 2).
		RectangleF fillBounds = view.GetFillStyle().Bounds();
		float width = fillBounds.Width;
		float height = view.GetFillStyle().Bounds().Height;
		for (int i = 0; i < geom.CoordinateCol.Count; i++)
		{
			Coordinate coordinate = geom.CoordinateCol[i];
			if (coordinate is LineTo)
			{
				LineTo lineTo = (LineTo) coordinate;
				RectangleF segmentBounds = RectangleF.FromLTRB((float) Math.Min(x, lineTo.X.Value), (float) Math.Min(y, lineTo.Y.Value), (float) Math.Max(x, lineTo.X.Value), (float) Math.Max(y, lineTo.Y.Value));
				// RectangleF.IsEmpty is true when the width or height is zero or less. A purely
				// horizontal or vertical segment therefore keeps result counting as empty, and the
				// next segment replaces it instead of being unioned with it.
				result = (result.IsEmpty ? segmentBounds : RectangleF.Union(result, segmentBounds));
				x = lineTo.X.Value;
				y = lineTo.Y.Value;
			}
			else
			{
				if (coordinate is MoveTo)
				{
					MoveTo moveTo = (MoveTo) coordinate;
					x = moveTo.X.Value;
					y = moveTo.Y.Value;
				}
				else
				{
					if (coordinate is RelLineTo)
					{
						RelLineTo relLineTo = (RelLineTo) coordinate;
						RectangleF segmentBounds = RectangleF.FromLTRB((float) Math.Min(x, relLineTo.X.Value * width), (float) Math.Min(y, relLineTo.Y.Value * height), (float) Math.Max(x, relLineTo.X.Value * width), (float) Math.Max(y, relLineTo.Y.Value * height));
						result = (result.IsEmpty ? segmentBounds : RectangleF.Union(result, segmentBounds));
						x = relLineTo.X.Value * width;
						y = relLineTo.Y.Value * height;
					}
					else
					{
						if (coordinate is RelMoveTo)
						{
							RelMoveTo relMoveTo = (RelMoveTo) coordinate;
							x = relMoveTo.X.Value * width;
							y = relMoveTo.Y.Value * height;
						}
					}
				}
			}
		}
		// With no LineTo or RelLineTo the result stays the default empty rectangle at the origin.
		return result;
	}
	
	/// <summary>
	/// Adds Width * (√2 − 1) to the left and right and Height * (√2 − 1) to the top and bottom, so
	/// each side grows to about 1.83 times its length. Example: a 10 by 4 rectangle at (0, 0)
	/// becomes about (−4.14, −1.66) sized 18.28 by 7.31. An empty rectangle is returned unchanged.
	/// </summary>
	private static RectangleF InflateToCircle(RectangleF rect)
	{
		RectangleF result;
		if (rect.IsEmpty)
		{
			result = rect;
		}
		else
		{
			result = RectangleF.Inflate(rect, (float) (rect.Width * (Math.Sqrt(2.0) - 1.0)), (float) (rect.Height * (Math.Sqrt(2.0) - 1.0)));
		}
		return result;
	}
	
	/// <summary>
	/// Chooses num from ArgbOverride when usePreset is true and from the gradient's GradientDir
	/// otherwise. Each case places the centre at the middle, a corner or an edge midpoint of rect.
	/// The outline is either an ellipse over an inflated box or a rectangle with zero corner
	/// radius.
	/// </summary>
	public static MarkupNode BuildFill(ShadowStyle style, ShapeView view, bool usePreset)
	{
		int num = usePreset ? style.ArgbOverride() : style.Gradient().GradientDir.Value;
		RectangleF rect = style.Bounds();
		// Zero-size bounds or a locked size pull in the geometry bounds. A geometry with no line
		// segments yields the empty box at the origin, and Union still includes it, so rect then
		// reaches (0, 0).
		if (rect.Height == 0f || rect.Width == 0f || GradientFillBuilder.IsSizeLocked(view))
		{
			GeomCollection geomCollection = view.GetGeoms();
			for (int i = 0; i < geomCollection.Count; i++)
			{
				Geom geom = geomCollection[i];
				RectangleF geomBounds = GradientFillBuilder.GetGeomBounds(geom, view);
				rect = RectangleF.Union(rect, geomBounds);
			}
		}
		// The linear brush is built first because the model uses it as its transform and may hand
		// its own segments back to it at the end.
		GradientBrush brush = GradientFillBuilder.CreateFillBrush(style, view, usePreset);
		ArgbColor color = GradientFillBuilder.GetStartColor(style);
		ArgbColor color2 = GradientFillBuilder.GetEndColor(style);
		GeometryPath path = new GeometryPath();
		PointF center;
		// For corner centres the box is doubled so that its middle falls on the centre, which puts
		// rect in one quadrant of the outline. Example for 1 and 39: the box (X, Y − H, 2W, 2H)
		// has its middle at (X + W, Y), which matches the centre set in that case.
		switch (num)
		{
			
			case 3: case 40:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(rect)));
				break;
			
			case 10: case 35:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				// A corner radius of 0 gives a plain rectangular outline; the rectangle cases use
				// rect or the doubled box without inflating it.
				path.AppendRoundedRectangle(rect, 0f);
				break;
			
			case 1: case 39:
				center = new PointF((rect.Location.X + rect.Width) * 72f, rect.Location.Y * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 8: case 34:
				center = new PointF((rect.Location.X + rect.Width) * 72f, rect.Location.Y * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 7: case 36:
				center = new PointF(rect.Location.X * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X - rect.Width, rect.Y, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 12: case 31:
				center = new PointF(rect.Location.X * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X - rect.Width, rect.Y, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 2: case 38:
				center = new PointF(rect.Location.X * 72f, rect.Location.Y * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X - rect.Width, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 9: case 33:
				center = new PointF(rect.Location.X * 72f, rect.Location.Y * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X - rect.Width, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 6: case 37:
				center = new PointF((rect.Location.X + rect.Width) * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 11: case 32:
				center = new PointF((rect.Location.X + rect.Width) * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X, rect.Y, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			// The edge cases double only the height. Case 4 uses (X, Y − H, W, 2H), whose middle
			// is (X + W/2, Y). Case 5 uses (X, Y, W, 2H), whose middle is (X + W/2, Y + H).
			case 4:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, rect.Location.Y * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y - rect.Height, rect.Width, rect.Height * 2f))));
				break;
			
			case 5:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height * 2f))));
				break;
			
			// Any other num, including 0, falls back to the centred ellipse.
			default:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(rect)));
				break;
			
		}
		ShapeGeometry geometry = new ShapeGeometry();
		geometry.Add2(path);
		PathGradientBrushModel model = new PathGradientBrushModel(geometry, center);
		model.SetTransform(brush);
		model.SetBounds(rect);
		// The raw direction number is passed as the wrap mode, so the model sees the same value
		// the switch used.
		model.SetWrapMode(num);
		// num2 compresses stop positions for num 36 and above to 1/√2 ≈ 0.7071 of their value. A
		// stop at 0.5 moves to about 0.354, and positions from 0.7071 to 1 hold the final colour.
		double num2 = 1.0;
		if (num >= 36)
		{
			num2 = 1.0 / Math.Sqrt(2.0);
		}
		// Explicit stops are used only outside preset mode and only when there are at least two;
		// with one or none this branch gives the model no segments.
		if (!usePreset && style.Gradient() != null)
		{
			List<UnitValue> list = new List<UnitValue>();
			if (style.Gradient().GradientStops.Count() > 1)
			{
				// gradientColor carries over between stops. A stop whose colour string matches
				// neither form below reuses the previous stop's colour, or this (0, 0, 0) value
				// for the first stop.
				ArgbColor gradientColor = new ArgbColor(0, 0, 0);
				foreach (GradientStop current in style.Gradient().GradientStops)
				{
					// A stop is skipped entirely if its colour or its position is default or
					// themed.
					if (!current.Color.IsDefault && !current.Color.IsThemed)
					{
						if (!current.Position.IsDefault && !current.Position.IsThemed)
						{
							// A colour string containing the string-table marker is parsed with
							// ColorTranslator.FromHtml, and a numeric string is looked up in the
							// diagram's colour table through CharClass.ResolveColor. Alpha is 255
							// minus the transparency times 255, truncated: transparency 0.25 gives
							// 255 − 63 = 192.
							if (current.Color.Value.IndexOf(StringTable.GetString2(-231446444)) != -1)
							{
								gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(ColorTranslator.FromHtml(current.Color.Value)));
							}
							else
							{
								if (DataConversionHelper.IsNumericString(current.Color.Value))
								{
									gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(CharClass.ResolveColor(current.Color.Value, view.GetShape().Diagram.Colors)));
								}
							}
							UnitValue item = new UnitValue(gradientColor, (float) (current.Position.Value * num2));
							list.Add(item);
						}
					}
				}
				// The added stop at 1 repeats the last parsed colour, so the range past num2 is
				// filled.
				if (num2 < 1.0)
				{
					list.Add(new UnitValue(gradientColor, 1f));
				}
				// The segment array is sized to the list and then filled one index at a time.
				model.SetSegments(new UnitValue[list.Count]);
				for (int i = 0; i < list.Count; i++)
				{
					model.GetSegments()[i] = list[i];
				}
			}
		}
		else
		{
			// In preset mode, or without a gradient, the start colour sits at 0 and the end colour
			// at 1. For num 36 and above an extra end-colour stop at 0.7071 makes the end colour
			// cover the last stretch.
			List<UnitValue> list2 = new List<UnitValue>();
			UnitValue item2 = new UnitValue(color, 0f);
			list2.Add(item2);
			if (num2 < 1.0)
			{
				list2.Add(new UnitValue(color2, (float) num2));
			}
			UnitValue item4 = new UnitValue(color2, 1f);
			list2.Add(item4);
			model.SetSegments(new UnitValue[list2.Count]);
			for (int j = 0; j < list2.Count; j++)
			{
				model.GetSegments()[j] = list2[j];
			}
		}
		// If the linear brush ended up with no segments, it is given the model's array so both use
		// the same stops.
		if (brush.GetSegments() == null || brush.GetSegments().Length == 0)
		{
			brush.SetSegments(model.GetSegments());
		}
		return model;
	}
	
	/// <summary>
	/// The shape's own LockCalcWH decides unless it is left at its default. In that case the master
	/// shape's value is used, provided the master and its Protection exist; with no master the
	/// local default value decides.
	/// </summary>
	private static bool IsSizeLocked(ShapeView view)
	{
		Shape shape = view.GetShape();
		Shape masterShape = shape.MasterShape;
		BoolValue lockCalcWH = shape.Protection.LockCalcWH;
		bool result;
		if (lockCalcWH.IsDefault && masterShape != null && masterShape.Protection != null)
		{
			result = (masterShape.Protection.LockCalcWH.Value == BOOL.True);
		}
		else
		{
			result = (lockCalcWH.Value == BOOL.True);
		}
		return result;
	}
	
	/// <summary>
	/// Preset brushes are used only when usePreset is true and ArgbOverride is 25 to 30. Every
	/// other call builds a two-colour brush over the style bounds and then adjusts it.
	/// </summary>
	public static GradientBrush CreateFillBrush(ShadowStyle style, ShapeView view, bool usePreset)
	{
		if (style.ArgbOverride() >= 25 && style.ArgbOverride() < 31)
		{
			if (usePreset)
			{
				return GradientFillBuilder.CreatePresetBrush(style, view);
			}
		}
		ArgbColor startColor = GradientFillBuilder.GetStartColor(style);
		ArgbColor color = GradientFillBuilder.GetEndColor(style);
		ShapeGeometry geometry = ShapeGeometry.FromScaledRectangle(style.Bounds());
		GradientBrush brush = new GradientBrush(geometry, style.Bounds(), startColor, color);
		// An explicit, non-default gradient angle is converted to degrees and then through
		// ConvertAngle. ApplyDirection returns early when the gradient is enabled with a non-zero
		// angle, so the explicit angle then survives.
		if (style.Gradient() != null && style.Gradient().GradientAngle != null && !style.Gradient().GradientAngle.IsDefault)
		{
			brush.SetAngle(GradientFillBuilder.ConvertAngle(UnitConverter3.ToDegrees(style.Gradient().GradientAngle.Value)));
		}
		// Order matters here: ApplyColorStops compares the angle left by these earlier steps with
		// 90 when deciding on the 250-degree override.
		GradientFillBuilder.ApplyDirection(brush, style);
		GradientFillBuilder.ApplyBlend(brush, style.ArgbOverride());
		GradientFillBuilder.ApplyColorStops(brush, style, view, startColor, color);
		return brush;
	}
	
	/// <summary>
	/// Builds fixed layouts keyed on ArgbOverride. Values 25 to 27 use ConvertAngle(0) = 180 and 28
	/// to 30 use ConvertAngle(90) = 90. Values 25 and 28 run from start to end, 27 and 30 from end
	/// to start, and 26 and 29 put the start colour at 0.5 between two end stops. Any other value
	/// leaves the list empty and gives the brush a zero-length segment array.
	/// </summary>
	private static GradientBrush CreatePresetBrush(ShadowStyle style, ShapeView view)
	{
		ArgbColor color = GradientFillBuilder.GetStartColor(style);
		ArgbColor color2 = GradientFillBuilder.GetEndColor(style);
		GradientBrush brush = new GradientBrush(style.Bounds(), color, color2);
		List<UnitValue> list = new List<UnitValue>();
		switch (style.ArgbOverride())
		{
			
			case 25:
				brush.SetAngle(GradientFillBuilder.ConvertAngle(0.0));
				list.Add(new UnitValue(color, 0f));
				list.Add(new UnitValue(color2, 1f));
				break;
			
			case 26:
				brush.SetAngle(GradientFillBuilder.ConvertAngle(0.0));
				list.Add(new UnitValue(color2, 0f));
				list.Add(new UnitValue(color, 0.5f));
				list.Add(new UnitValue(color2, 1f));
				break;
			
			case 27:
				brush.SetAngle(GradientFillBuilder.ConvertAngle(0.0));
				list.Add(new UnitValue(color2, 0f));
				list.Add(new UnitValue(color, 1f));
				break;
			
			case 28:
				brush.SetAngle(GradientFillBuilder.ConvertAngle(90.0));
				list.Add(new UnitValue(color, 0f));
				list.Add(new UnitValue(color2, 1f));
				break;
			
			case 29:
				brush.SetAngle(GradientFillBuilder.ConvertAngle(90.0));
				list.Add(new UnitValue(color2, 0f));
				list.Add(new UnitValue(color, 0.5f));
				list.Add(new UnitValue(color2, 1f));
				break;
			
			case 30:
				brush.SetAngle(GradientFillBuilder.ConvertAngle(90.0));
				list.Add(new UnitValue(color2, 0f));
				list.Add(new UnitValue(color, 1f));
				break;
			
		}
		brush.SetSegments(new UnitValue[list.Count]);
		for (int i = 0; i < list.Count; i++)
		{
			brush.GetSegments()[i] = list[i];
		}
		return brush;
	}
	
	/// <summary>
	/// Uses ShadowColor unless OffsetX is exactly 1.0, in which case the start colour is fully
	/// transparent.
	/// </summary>
	private static ArgbColor GetStartColor(ShadowStyle style)
	{
		ArgbColor result;
		if (style.OffsetX() != 1.0)
		{
			result = ArgbColor.FromColor(style.ShadowColor());
		}
		else
		{
			result = ArgbColor.FromColor(Color.Transparent);
		}
		return result;
	}
	
	/// <summary>
	/// Mirrors GetStartColor, using OffsetY and ShadowSecondaryColor.
	/// </summary>
	private static ArgbColor GetEndColor(ShadowStyle style)
	{
		ArgbColor result;
		if (style.OffsetY() != 1.0)
		{
			result = ArgbColor.FromColor(style.ShadowSecondaryColor());
		}
		else
		{
			result = ArgbColor.FromColor(Color.Transparent);
		}
		return result;
	}
	
	/// <summary>
	/// Computes (540 − a) % 360, so 0 becomes 180, 90 stays 90 and 250 becomes 290. The C#
	/// remainder keeps the sign of the dividend, so inputs above 540 give negative results: 600
	/// gives −60.
	/// </summary>
	public static double ConvertAngle(double angle)
	{
		return (540.0 - angle) % 360.0;
	}
	
	/// <summary>
	/// Uses the same outline and centre selection as BuildFill, plus a case 13. It sets no wrap
	/// mode, does not compress stop positions by 1/√2, and does not hand segments back to the
	/// linear brush.
	/// </summary>
	public static MarkupNode BuildCenteredFill(ShadowStyle style, ShapeView view, bool usePreset)
	{
		int num = usePreset ? style.ArgbOverride() : style.Gradient().GradientDir.Value;
		RectangleF rect = style.Bounds();
		if (rect.Height == 0f || rect.Width == 0f || GradientFillBuilder.IsSizeLocked(view))
		{
			GeomCollection geomCollection = view.GetGeoms();
			for (int i = 0; i < geomCollection.Count; i++)
			{
				Geom geom = geomCollection[i];
				RectangleF geomBounds = GradientFillBuilder.GetGeomBounds(geom, view);
				rect = RectangleF.Union(rect, geomBounds);
			}
		}
		MarkupNode brush = GradientFillBuilder.CreateFillBrush(style, view, usePreset);
		ArgbColor color = GradientFillBuilder.GetStartColor(style);
		ArgbColor color2 = GradientFillBuilder.GetEndColor(style);
		GeometryPath path = new GeometryPath();
		PointF center;
		switch (num)
		{
			
			case 3: case 40:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(rect)));
				break;
			
			case 10: case 35:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendRoundedRectangle(rect, 0f);
				break;
			
			case 1: case 39:
				center = new PointF((rect.Location.X + rect.Width) * 72f, rect.Location.Y * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 8: case 34:
				center = new PointF((rect.Location.X + rect.Width) * 72f, rect.Location.Y * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 7: case 36:
				center = new PointF(rect.Location.X * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X - rect.Width, rect.Y, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 12: case 31:
				center = new PointF(rect.Location.X * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X - rect.Width, rect.Y, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 2: case 38:
				center = new PointF(rect.Location.X * 72f, rect.Location.Y * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X - rect.Width, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 9: case 33:
				center = new PointF(rect.Location.X * 72f, rect.Location.Y * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X - rect.Width, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 6: case 37:
				center = new PointF((rect.Location.X + rect.Width) * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 11: case 32:
				center = new PointF((rect.Location.X + rect.Width) * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X, rect.Y, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			// Case 13 gives a centred rectangle outline instead of the default centred ellipse.
			case 13:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendRoundedRectangle(rect, 0f);
				break;
			
			default:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(rect)));
				break;
			
		}
		ShapeGeometry geometry = new ShapeGeometry();
		geometry.Add2(path);
		PathGradientBrushModel model = new PathGradientBrushModel(geometry, center);
		model.SetTransform(brush);
		model.SetBounds(rect);
		if (!usePreset && style.Gradient() != null)
		{
			List<UnitValue> list = new List<UnitValue>();
			if (style.Gradient().GradientStops.Count() > 1)
			{
				ArgbColor gradientColor = new ArgbColor(0, 0, 0);
				foreach (GradientStop current in style.Gradient().GradientStops)
				{
					if (!current.Color.IsDefault && !current.Color.IsThemed)
					{
						// Here only a default position skips a stop; a themed position is still
						// read.
						if (!current.Position.IsDefault)
						{
							if (current.Color.Value.IndexOf(StringTable.GetString2(-231446444)) != -1)
							{
								gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(ColorTranslator.FromHtml(current.Color.Value)));
							}
							else
							{
								if (DataConversionHelper.IsNumericString(current.Color.Value))
								{
									gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(CharClass.ResolveColor(current.Color.Value, view.GetShape().Diagram.Colors)));
								}
							}
							UnitValue item = new UnitValue(gradientColor, (float) current.Position.Value);
							list.Add(item);
						}
					}
				}
				model.SetSegments(new UnitValue[list.Count]);
				for (int i = 0; i < list.Count; i++)
				{
					model.GetSegments()[i] = list[i];
				}
			}
		}
		else
		{
			// With usePreset, or without a gradient, the model gets a plain start-to-end pair.
			List<UnitValue> list2 = new List<UnitValue>();
			UnitValue item2 = new UnitValue(color, 0f);
			list2.Add(item2);
			UnitValue item3 = new UnitValue(color2, 1f);
			list2.Add(item3);
			model.SetSegments(new UnitValue[list2.Count]);
			for (int j = 0; j < list2.Count; j++)
			{
				model.GetSegments()[j] = list2[j];
			}
		}
		return model;
	}
	
	/// <summary>
	/// Builds a path gradient model with the same outline and centre selection as BuildCenteredFill
	/// but without case 13, so direction 13 falls to the centred ellipse default.
	/// </summary>
	public static MarkupNode BuildLinearFill(ShadowStyle style, ShapeView view, bool usePreset)
	{
		int num = usePreset ? style.ArgbOverride() : style.Gradient().GradientDir.Value;
		RectangleF rect = style.Bounds();
		if (rect.Height == 0f || rect.Width == 0f || GradientFillBuilder.IsSizeLocked(view))
		{
			GeomCollection geomCollection = view.GetGeoms();
			for (int i = 0; i < geomCollection.Count; i++)
			{
				Geom geom = geomCollection[i];
				RectangleF geomBounds = GradientFillBuilder.GetGeomBounds(geom, view);
				rect = RectangleF.Union(rect, geomBounds);
			}
		}
		MarkupNode brush = GradientFillBuilder.CreateFillBrush(style, view, usePreset);
		ArgbColor color = GradientFillBuilder.GetStartColor(style);
		ArgbColor endColor = GradientFillBuilder.GetEndColor(style);
		GeometryPath path = new GeometryPath();
		PointF center;
		switch (num)
		{
			
			case 3: case 40:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(rect)));
				break;
			
			case 10: case 35:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendRoundedRectangle(rect, 0f);
				break;
			
			case 1: case 39:
				center = new PointF((rect.Location.X + rect.Width) * 72f, rect.Location.Y * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 8: case 34:
				center = new PointF((rect.Location.X + rect.Width) * 72f, rect.Location.Y * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 7: case 36:
				center = new PointF(rect.Location.X * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X - rect.Width, rect.Y, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 12: case 31:
				center = new PointF(rect.Location.X * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X - rect.Width, rect.Y, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 2: case 38:
				center = new PointF(rect.Location.X * 72f, rect.Location.Y * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X - rect.Width, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 9: case 33:
				center = new PointF(rect.Location.X * 72f, rect.Location.Y * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X - rect.Width, rect.Y - rect.Height, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			case 6: case 37:
				center = new PointF((rect.Location.X + rect.Width) * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(new RectangleF(rect.X, rect.Y, rect.Width * 2f, rect.Height * 2f))));
				break;
			
			case 11: case 32:
				center = new PointF((rect.Location.X + rect.Width) * 72f, (rect.Location.Y + rect.Height) * 72f);
				path.AppendRoundedRectangle(new RectangleF(rect.X, rect.Y, rect.Width * 2f, rect.Height * 2f), 0f);
				break;
			
			default:
				center = new PointF((rect.Location.X + rect.Width / 2f) * 72f, (rect.Location.Y + rect.Height / 2f) * 72f);
				path.AppendCurves(new ArcGeometry(GradientFillBuilder.InflateToCircle(rect)));
				break;
			
		}
		ShapeGeometry geometry = new ShapeGeometry();
		geometry.Add2(path);
		PathGradientBrushModel model = new PathGradientBrushModel(geometry, center);
		model.SetTransform(brush);
		model.SetBounds(rect);
		// Stops follow the same rules as in BuildCenteredFill: positions are used unscaled, and
		// with fewer than two stops the model gets no segments.
		if (!usePreset && style.Gradient() != null)
		{
			List<UnitValue> list = new List<UnitValue>();
			if (style.Gradient().GradientStops.Count() > 1)
			{
				ArgbColor gradientColor = new ArgbColor(0, 0, 0);
				foreach (GradientStop current in style.Gradient().GradientStops)
				{
					if (!current.Color.IsDefault && !current.Color.IsThemed)
					{
						if (!current.Position.IsDefault)
						{
							if (current.Color.Value.IndexOf(StringTable.GetString2(-231446444)) != -1)
							{
								gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(ColorTranslator.FromHtml(current.Color.Value)));
							}
							else
							{
								if (DataConversionHelper.IsNumericString(current.Color.Value))
								{
									gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(CharClass.ResolveColor(current.Color.Value, view.GetShape().Diagram.Colors)));
								}
							}
							UnitValue item = new UnitValue(gradientColor, (float) current.Position.Value);
							list.Add(item);
						}
					}
				}
				model.SetSegments(new UnitValue[list.Count]);
				for (int i = 0; i < list.Count; i++)
				{
					model.GetSegments()[i] = list[i];
				}
			}
		}
		else
		{
			List<UnitValue> list2 = new List<UnitValue>();
			UnitValue item2 = new UnitValue(color, 0f);
			list2.Add(item2);
			UnitValue item3 = new UnitValue(endColor, 1f);
			list2.Add(item3);
			model.SetSegments(new UnitValue[list2.Count]);
			for (int j = 0; j < list2.Count; j++)
			{
				model.GetSegments()[j] = list2[j];
			}
		}
		return model;
	}
	
	/// <summary>
	/// With two or more gradient stops, they are parsed in order. With one or none, a quick-style
	/// special case may apply. With no gradient at all, two or three stops are built from the start
	/// and end colours. A stop is skipped if its colour or position is default or its position is
	/// double.MinValue; themed values are not filtered here.
	/// </summary>
	private static void ApplyColorStops(GradientBrush brush, ShadowStyle style, ShapeView view, ArgbColor startColor, ArgbColor endColor)
	{
		bool reachedEnd = false;
		List<UnitValue> list = new List<UnitValue>();
		if (style.Gradient() != null)
		{
			if (style.Gradient().GradientStops.Count() > 1)
			{
				ArgbColor gradientColor = new ArgbColor(0, 0, 0);
				foreach (GradientStop current in style.Gradient().GradientStops)
				{
					if (!current.Color.IsDefault && !current.Position.IsDefault && current.Position.Value != double.MinValue)
					{
						if (current.Color.Value.IndexOf(StringTable.GetString2(-231446444)) != -1)
						{
							Color color = ColorTranslator.FromHtml(current.Color.Value);
							gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(color));
						}
						else
						{
							if (DataConversionHelper.IsNumericString(current.Color.Value))
							{
								gradientColor = new ArgbColor(255 - (int) (current.Transparency.Value * 255.0), ArgbColor.FromColor(CharClass.ResolveColor(current.Color.Value, view.GetShape().Diagram.Colors)));
							}
						}
						UnitValue stopValue = new UnitValue(gradientColor, (float) current.Position.Value);
						// If the first kept stop starts after 0, a copy of its colour is put at 0.
						// Example: red at 0.2 and blue at 0.6 give red 0, red 0.2, blue 0.6, and
						// then blue 1 from the check after the loop.
						if (list.Count == 0 && current.Position.Value > 0.0)
						{
							list.Add(new UnitValue(gradientColor, 0f));
						}
						// Once a stop exactly at 1.0 has been added, later stops are still parsed,
						// which updates gradientColor, but they are not added.
						if (!reachedEnd)
						{
							list.Add(stopValue);
							if (current.Position.Value == 1.0)
							{
								reachedEnd = true;
							}
						}
					}
				}
				// A list that ends before 1 gets a closing stop at 1 with the last parsed colour.
				if (list.Count > 0 && list[list.Count - 1].Amount() < 1f)
				{
					list.Add(new UnitValue(gradientColor, 1f));
				}
				// The angle is replaced with ConvertAngle(250) = 290 when three things hold: the
				// shape or its master has quick-style fill colour 102, the shape's gradient is
				// enabled, and the angle so far is 90 within 1e-5.
				if ((view.GetShape().GetQuickStyle() != null && view.GetShape().GetQuickStyle().QuickStyleFillColor.Value == 102 || view.GetShape().MasterShape != null && view.GetShape().MasterShape.GetQuickStyle() != null && view.GetShape().MasterShape.GetQuickStyle().QuickStyleFillColor.Value == 102) && (view.GetShape().Fill.GradientFill.GradientEnabled.Value == BOOL.True && Math.Abs(brush.GetAngle() - 90.0) < 1e-05))
				{
					brush.SetAngle(GradientFillBuilder.ConvertAngle(250.0));
				}
			}
			else
			{
				// With at most one stop, the same quick-style 102 check applies. When the gradient
				// is enabled, it writes four fixed segments at 0, 0.48, 0.82 and 1, with colours
				// from string-table values and alphas from the first four stops' transparency. It
				// also swaps the start and end colours, sets the angle to 290 and returns before
				// the list below is applied.
				if (view.GetShape().GetQuickStyle() != null && view.GetShape().GetQuickStyle().QuickStyleFillColor.Value == 102 || view.GetShape().MasterShape != null && view.GetShape().MasterShape.GetQuickStyle() != null && view.GetShape().MasterShape.GetQuickStyle().QuickStyleFillColor.Value == 102)
				{
					if (view.GetShape().Fill.GradientFill.GradientEnabled.Value == BOOL.True)
					{
						brush.SetSegments(new UnitValue[4]);
						brush.SetStartColor(ArgbColor.FromColor(style.ShadowSecondaryColor()));
						brush.SetEndColor(ArgbColor.FromColor(style.ShadowColor()));
						brush.GetSegments()[0] = new UnitValue(new ArgbColor(255 - (int) (style.Gradient().GradientStops[0].Transparency.Value * 255.0), ArgbColor.FromColor(ColorTranslator.FromHtml(StringTable.GetString2(-231399305)))), 0f);
						brush.GetSegments()[1] = new UnitValue(new ArgbColor(255 - (int) (style.Gradient().GradientStops[1].Transparency.Value * 255.0), ArgbColor.FromColor(ColorTranslator.FromHtml(StringTable.GetString2(-231399305)))), 0.48f);
						brush.GetSegments()[2] = new UnitValue(new ArgbColor(255 - (int) (style.Gradient().GradientStops[2].Transparency.Value * 255.0), ArgbColor.FromColor(ColorTranslator.FromHtml(StringTable.GetString2(-231399355)))), 0.82f);
						brush.GetSegments()[3] = new UnitValue(new ArgbColor(255 - (int) (style.Gradient().GradientStops[3].Transparency.Value * 255.0), ArgbColor.FromColor(ColorTranslator.FromHtml(StringTable.GetString2(-231399355)))), 1f);
						brush.SetAngle(GradientFillBuilder.ConvertAngle(250.0));
						return;
					}
				}
				// Exactly one stop falls back to the start and end colours. Zero stops leave the
				// list empty, so the brush gets no segments, and BuildFill then copies its own
				// into it.
				if (style.Gradient().GradientStops.Count() == 1)
				{
					UnitValue item = new UnitValue(startColor, 0f);
					list.Add(item);
					UnitValue item2 = new UnitValue(endColor, 1f);
					list.Add(item2);
				}
			}
		}
		else
		{
			// Without a gradient, directions 26 and 29 get end, start at 0.5, end, matching
			// CreatePresetBrush; every other direction runs from start to end.
			if (style.ArgbOverride() == 29 || style.ArgbOverride() == 26)
			{
				UnitValue item3 = new UnitValue(endColor, 0f);
				list.Add(item3);
				UnitValue item4 = new UnitValue(startColor, 0.5f);
				list.Add(item4);
				UnitValue item5 = new UnitValue(endColor, 1f);
				list.Add(item5);
			}
			else
			{
				UnitValue item6 = new UnitValue(startColor, 0f);
				list.Add(item6);
				UnitValue item7 = new UnitValue(endColor, 1f);
				list.Add(item7);
			}
		}
		// The list is copied into a fresh array on every path except the early return above.
		brush.SetSegments(new UnitValue[list.Count]);
		for (int i = 0; i < list.Count; i++)
		{
			brush.GetSegments()[i] = list[i];
		}
	}
	
	/// <summary>
	/// Sets the brush angle or fill transform from ArgbOverride. It does nothing when the gradient
	/// is enabled with a non-zero angle, so an explicit angle from CreateFillBrush is kept. Values
	/// outside 25 to 40 leave the brush unchanged.
	/// </summary>
	private static void ApplyDirection(GradientBrush brush, ShadowStyle style)
	{
		int num = style.ArgbOverride();
		if (style.Gradient() != null && style.Gradient().GradientEnabled.Value == BOOL.True && style.Gradient().GradientAngle.Value != 0.0)
		{
			return;
		}
		switch (num)
		{
			
			// These angles are set directly, without ConvertAngle, so 25 gives 180 and 28 gives
			// 90.
			case 25:
				brush.SetAngle(180.0);
				return;
			
			case 26:
			case 27:
				brush.SetAngle(0.0);
				return;
			
			case 28:
				brush.SetAngle(90.0);
				return;
			
			case 29:
			case 30:
				brush.SetAngle(270.0);
				return;
			
			case 35:
			case 40:
				brush.SetAngle(90.0);
				return;
			
			// Diagonal directions first grow the brush rectangle to a square whose side is the
			// diagonal, then rotate the fill settings about its middle. The centre is read after
			// ExpandToDiagonal, so it uses the new side. With θ from ExpandToDiagonal: 31 and 36
			// rotate by −θ, 32 and 37 by θ + 180, 33 and 38 by θ, and 34 and 39 by 180 − θ.
			case 31:
			case 36:
			{
				float angle = GradientFillBuilder.ExpandToDiagonal(brush);
				RectangleF rect = brush.GetRectangle();
				PointF center = new PointF(rect.Width / 2f, brush.GetRectangle().Height / 2f);
				brush.GetFillSettings().RotateAt(-angle, center);
				return;
			}
			
			case 32:
			case 37:
			{
				float angle2 = GradientFillBuilder.ExpandToDiagonal(brush);
				RectangleF rect2 = brush.GetRectangle();
				PointF center2 = new PointF(rect2.Width / 2f, brush.GetRectangle().Height / 2f);
				angle2 += 180f;
				brush.GetFillSettings().RotateAt(angle2, center2);
				return;
			}
			
			case 33:
			case 38:
			{
				float angle3 = GradientFillBuilder.ExpandToDiagonal(brush);
				RectangleF rect3 = brush.GetRectangle();
				PointF center3 = new PointF(rect3.Width / 2f, brush.GetRectangle().Height / 2f);
				brush.GetFillSettings().RotateAt(angle3, center3);
				return;
			}
			
			case 34:
			case 39:
			{
				float angle4 = GradientFillBuilder.ExpandToDiagonal(brush);
				RectangleF rect4 = brush.GetRectangle();
				PointF center4 = new PointF(rect4.Width / 2f, brush.GetRectangle().Height / 2f);
				angle4 = 180f - angle4;
				brush.GetFillSettings().RotateAt(angle4, center4);
				return;
			}
			
		}
	}
	
	/// <summary>
	/// Returns the angle between the rectangle's width and its diagonal in degrees. It then squares
	/// the brush rectangle to the diagonal length and shifts the fill settings back by half the
	/// growth on each axis, so the square stays centred on the old rectangle. Example: 4 by 3 gives
	/// diagonal 5, angle acos(0.8) ≈ 36.87, and offsets 0.5 and 1.
	/// </summary>
	private static float ExpandToDiagonal(GradientBrush brush)
	{
		RectangleF rect = brush.GetRectangle();
		float diagonal = (float) Math.Sqrt((double) (rect.Width * brush.GetRectangle().Width + brush.GetRectangle().Height * brush.GetRectangle().Height));
		RectangleF rect2 = brush.GetRectangle();
		float angle = (float) Math.Acos((double) (rect2.Width / diagonal));
		angle = (float) UnitConverter3.ToDegrees(angle);
		// The offsets must be taken before MakeSquare, which replaces the rectangle and would make
		// both differences zero.
		float offsetX = (diagonal - brush.GetRectangle().Width) / 2f;
		float offsetY = (diagonal - brush.GetRectangle().Height) / 2f;
		GradientFillBuilder.MakeSquare(brush);
		brush.GetFillSettings().Translate(-offsetX, -offsetY);
		return angle;
	}
	
	/// <summary>
	/// Picks paired XCoords and YCoords arrays by direction; each pair has equal lengths, 9 for 26
	/// and 29 and 11 for the rest. For 26 and 29, X falls from 1 to 0 at Y = 0.5 and rises back to
	/// 1. For 35 and 40 it falls to 0.08 at the middle. For 31 to 34 it rises from 0 to 1, and for
	/// 36 to 39 it reaches 1 at Y = 0.7 and stays there.
	/// </summary>
	private static void ApplyBlend(GradientBrush brush, int direction)
	{
		switch (direction)
		{
			
			case 26: case 29:
				brush.SetXCoords(new float[]
				{
					1f,
					0.6f,
					0.4f,
					0.2f,
					0f,
					0.2f,
					0.4f,
					0.6f,
					1f
				});
				brush.SetYCoords(new float[]
				{
					0f,
					0.2f,
					0.3f,
					0.4f,
					0.5f,
					0.6f,
					0.7f,
					0.8f,
					1f
				});
				return;
			
			case 31: case 32: case 33: case 34:
				brush.SetXCoords(new float[]
				{
					0f,
					0.1f,
					0.23f,
					0.35f,
					0.46f,
					0.57f,
					0.68f,
					0.79f,
					0.85f,
					0.95f,
					1f
				});
				brush.SetYCoords(new float[]
				{
					0f,
					0.1f,
					0.2f,
					0.3f,
					0.4f,
					0.5f,
					0.6f,
					0.7f,
					0.8f,
					0.9f,
					1f
				});
				return;
			
			case 36: case 37: case 38: case 39:
				brush.SetXCoords(new float[]
				{
					0f,
					0.15f,
					0.3f,
					0.45f,
					0.55f,
					0.7f,
					0.85f,
					1f,
					1f,
					1f,
					1f
				});
				brush.SetYCoords(new float[]
				{
					0f,
					0.1f,
					0.2f,
					0.3f,
					0.4f,
					0.5f,
					0.6f,
					0.7f,
					0.8f,
					0.9f,
					1f
				});
				return;
			
			case 35: case 40:
				brush.SetXCoords(new float[]
				{
					1f,
					0.85f,
					0.65f,
					0.45f,
					0.2f,
					0.08f,
					0.2f,
					0.45f,
					0.65f,
					0.85f,
					1f
				});
				brush.SetYCoords(new float[]
				{
					0f,
					0.1f,
					0.2f,
					0.3f,
					0.4f,
					0.5f,
					0.6f,
					0.7f,
					0.8f,
					0.9f,
					1f
				});
				return;
			
			// Any other direction, such as 25 or 30, sets both arrays to null.
			default:
				brush.SetXCoords((float[]) null);
				((GeometryNodeBase) brush).SetYCoords((float[]) null);
				return;
			
		}
	}
	
	/// <summary>
	/// Replaces the brush rectangle with a square whose side is the old diagonal, keeping its
	/// location: 4 by 3 becomes 5 by 5.
	/// </summary>
	private static void MakeSquare(GradientBrush brush)
	{
		brush.SetRectangle(new RectangleF(brush.GetRectangle().Location, new SizeF((float) Math.Sqrt((double) (brush.GetRectangle().Width * brush.GetRectangle().Width + brush.GetRectangle().Height * brush.GetRectangle().Height)), (float) Math.Sqrt((double) (brush.GetRectangle().Width * brush.GetRectangle().Width + brush.GetRectangle().Height * brush.GetRectangle().Height)))));
	}
}
