/*
 * Draws one shape onto a RenderContext. The constructor picks a flip, mirror or rotation matrix
 * from the shape's AutoShapeType and flags, and multiplies it into the shared canvas transform, so
 * everything drawn later through Canvas is moved by it. Render then draws in a fixed order:
 * DrawBody draws the outer shadow and the 3D contour, DrawLayers draws the fill and then the
 * outline, and DrawOutline draws the text. All geometry comes from the virtual CreatePath, which
 * subclasses override. The matrix builders set IsRotated, and DrawTextInset reads it to turn text
 * back about its own center.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Aspose.Cells.Drawing;

/// <summary>
/// Holds the drawing target, the shape data and the transform flags shared by the constructor, the
/// fill, shadow and text routines, and by subclasses through the protected fields.
/// </summary>
internal class ShapeBase : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	protected RenderContext Canvas;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool IsDisposed;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float ShapeLeft;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float ShapeTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float ScaleLimit = 100000f;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	protected ShapeObject ShapeInfo;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float TextOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float OriginLeft;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected float OriginTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool IsRotated;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool HasFlipMatrix;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool IsRendering;

	internal ShapeBase()
	{
	}

	/// <summary>
	/// Records the position, then chooses one matrix for the shape and multiplies it into the
	/// canvas. The matrix starts as identity, so any branch that breaks without reassigning it
	/// leaves the canvas transform unchanged.
	/// </summary>
	internal ShapeBase(RenderContext canvas, float left, float top, ShapeObject shapeObject)
	{
		// The isVisible flag is tested again in many branches below to choose between the
		// flip-based and rotation-based transforms.
		if (shapeObject.isVisible)
		{
			ScaleLimit = 21600f;
		}
		TextOffset = 0f;
		Canvas = canvas;
		ShapeInfo = shapeObject;
		ShapeLeft = left;
		ShapeTop = top;
		OriginLeft = ShapeLeft;
		OriginTop = ShapeTop;
		Matrix matrix = new Matrix();
		// Each case groups shape types that share a transform rule. The rule depends on isVisible,
		// isGroupChild, the flip flags IsPrinted and IsLocked2, and the rotation.
		AutoShapeType autoShapeType = ShapeInfo.GetAutoShapeType();
		switch (autoShapeType)
		{
		case AutoShapeType.Rectangle:
		case AutoShapeType.Oval:
		case AutoShapeType.RightTriangle:
		case AutoShapeType.HomePlate:
		case AutoShapeType.Chevron:
		case AutoShapeType.UpDownArrow:
		case AutoShapeType.BentArrow:
		case AutoShapeType.BlockArc:
		case AutoShapeType.FlowChartProcess:
		case AutoShapeType.FlowChartManualOperation:
		case AutoShapeType.FlowChartExtract:
		case AutoShapeType.FlowChartMerge:
		case AutoShapeType.FlowChartOffpageConnector:
		case AutoShapeType.TextBox:
		case AutoShapeType.RoundSameSideCornerRectangle:
			// These types always get the flip-plus-rotation matrix about the center of
			// GetLeft/GetTop/GetWidth/GetHeight.
			matrix = CreateFlipMatrix(ShapeInfo);
			break;
		// For a visible bent connector, a group child gets the mirror matrix and a top-level shape
		// gets the text matrix, which swaps axes for vertical text. A hidden one gets the plain
		// flip matrix.
		case AutoShapeType.BentConnector2:
			if (ShapeInfo.isVisible)
			{
				if (ShapeInfo.isGroupChild)
				{
					matrix = CreateMirrorMatrix(ShapeInfo);
				}
				else
				{
					matrix = CreateTextMatrix(ShapeInfo);
				}
			}
			else
			{
				matrix = CreateFlipMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.IsoscelesTriangle:
			if (ShapeInfo.isVisible)
			{
				matrix = CreateCenterRotation(shapeObject.GetRotation());
			}
			else
			{
				matrix = CreateFlipMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.Line:
		case AutoShapeType.StraightConnector:
			if (ShapeInfo.isVisible)
			{
				// A zero rotation needs no transform, so the identity matrix stays.
				if (shapeObject.GetRotation() == 0)
				{
					break;
				}
				RectangleF rect = new RectangleF(ShapeLeft, ShapeTop, ShapeInfo.GetRectangle().Width, ShapeInfo.GetRectangle().Height);
				// A horizontal or vertical line has zero height or width in its rectangle. In that
				// case the bounds rectangle gives the center instead. Example: a 100×0 line is
				// centered using GetBounds rather than (left+50, top+0).
				if (ShapeInfo.GetRectangle().Height == 0.0 || ShapeInfo.GetRectangle().Width == 0.0)
				{
					rect = new RectangleF(ShapeInfo.GetBounds().X, ShapeInfo.GetBounds().Y, ShapeInfo.GetBounds().Width, ShapeInfo.GetBounds().Height);
				}
				PointF center = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
				// Translating to the center, rotating, then translating back turns the shape about
				// its center rather than about the canvas origin.
				matrix.Translate(DrawingUtils.KeepSize(center.X), DrawingUtils.KeepSize(center.Y));
				matrix.Rotate(shapeObject.GetRotation());
				matrix.Translate(0f - DrawingUtils.KeepSize(center.X), 0f - DrawingUtils.KeepSize(center.Y));
				IsRotated = true;
			}
			else
			{
				matrix = CreateFlipMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.RoundedRectangle:
		case AutoShapeType.RightArrow:
		case AutoShapeType.LeftArrow:
		case AutoShapeType.DownArrow:
		case AutoShapeType.UpArrow:
		case AutoShapeType.LeftBrace:
		case AutoShapeType.TextPlainText:
		case AutoShapeType.SnipSameSideCornerRectangle:
			if (!ShapeInfo.isVisible && ShapeInfo.GetAutoShapeType() == AutoShapeType.StraightConnector && ShapeInfo.isGroupChild)
			{
				if (ShapeInfo.IsPrinted() || ShapeInfo.IsLocked2() || ShapeInfo.GetRotation() != 0)
				{
					matrix = CreateMirrorMatrix(ShapeInfo);
				}
				break;
			}
			// For these types only a nonzero rotation produces a transform, and it turns about the
			// center worked out the same way as for lines.
			if (shapeObject.GetRotation() == 0)
			{
				break;
			}
			{
				RectangleF rect2 = new RectangleF(ShapeLeft, ShapeTop, ShapeInfo.GetRectangle().Width, ShapeInfo.GetRectangle().Height);
				if (ShapeInfo.GetRectangle().Height == 0.0 || ShapeInfo.GetRectangle().Width == 0.0)
				{
					rect2 = new RectangleF(ShapeInfo.GetBounds().X, ShapeInfo.GetBounds().Y, ShapeInfo.GetBounds().Width, ShapeInfo.GetBounds().Height);
				}
				PointF center2 = new PointF(rect2.X + rect2.Width / 2f, rect2.Y + rect2.Height / 2f);
				matrix.Translate(DrawingUtils.KeepSize(center2.X), DrawingUtils.KeepSize(center2.Y));
				matrix.Rotate(shapeObject.GetRotation());
				matrix.Translate(0f - DrawingUtils.KeepSize(center2.X), 0f - DrawingUtils.KeepSize(center2.Y));
				IsRotated = true;
			}
			break;
		case AutoShapeType.UpRibbon:
			// Adding 180 is written back into ShapeInfo, so later reads of GetRotation see the new
			// value. Example: 30 becomes 210, and the center rotation uses 210.
			if (ShapeInfo.IsLocked2())
			{
				ShapeInfo.SetRotation(ShapeInfo.GetRotation() + 180);
				matrix = CreateCenterRotation(ShapeInfo.GetRotation());
			}
			else if (ShapeInfo.GetRotation() > 0)
			{
				matrix = CreateCenterRotation(ShapeInfo.GetRotation());
			}
			break;
		case AutoShapeType.DownRibbon:
			// The half turn is added when exactly one of isVisible and IsLocked2 is true.
			// Otherwise a positive rotation alone gives a plain center rotation.
			if ((ShapeInfo.isVisible && !ShapeInfo.IsLocked2()) || (!ShapeInfo.isVisible && ShapeInfo.IsLocked2()))
			{
				ShapeInfo.SetRotation(ShapeInfo.GetRotation() + 180);
				matrix = CreateCenterRotation(ShapeInfo.GetRotation());
			}
			else if (ShapeInfo.GetRotation() > 0)
			{
				matrix = CreateCenterRotation(ShapeInfo.GetRotation());
			}
			break;
		case AutoShapeType.CurvedConnector:
			// Group children mirror and visible shapes use the text matrix. A hidden connector
			// that is taller than wide, with an underlying shape width under 1, also uses the text
			// matrix. All other cases use the curved matrix, which pivots on the bounds center.
			if (ShapeInfo.isGroupChild)
			{
				matrix = CreateMirrorMatrix(ShapeInfo);
			}
			else if (ShapeInfo.isVisible)
			{
				matrix = CreateTextMatrix(ShapeInfo);
			}
			else if (ShapeInfo.GetWidth() < ShapeInfo.GetHeight() && ShapeInfo.shape.Width < 1.0)
			{
				matrix = CreateTextMatrix(ShapeInfo);
			}
			else
			{
				matrix = CreateCurvedMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.CurvedConnector2:
		case AutoShapeType.CurvedConnector4:
		case AutoShapeType.CurvedConnector5:
			if (ShapeInfo.isGroupChild)
			{
				matrix = CreateMirrorMatrix(ShapeInfo);
			}
			else
			{
				matrix = CreateTextMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.ElbowConnector:
		case AutoShapeType.BentConnector4:
		case AutoShapeType.BentConnector5:
			if (ShapeInfo.isVisible)
			{
				if (ShapeInfo.isGroupChild)
				{
					matrix = CreateMirrorMatrix(ShapeInfo);
				}
				else
				{
					matrix = CreateTextMatrix(ShapeInfo);
				}
			}
			else
			{
				matrix = CreateFlipMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.Cube:
		// Visible shapes of these types keep the identity transform. Hidden ones mirror when in a
		// group and use the text matrix otherwise.
		case AutoShapeType.LineCalloutNoBorder3:
		case AutoShapeType.LineCalloutWithBorder3:
		case AutoShapeType.Moon:
			if (ShapeInfo.isVisible)
			{
				break;
			}
			if (ShapeInfo.isGroupChild)
			{
				matrix = CreateMirrorMatrix(ShapeInfo);
				break;
			}
			matrix = CreateTextMatrix(ShapeInfo);
			break;
		case AutoShapeType.CurvedUpArrow:
		case AutoShapeType.CurvedDownArrow:
			if (ShapeInfo.isVisible)
			{
				break;
			}
			matrix = CreateTextMatrix(ShapeInfo);
			break;
		case AutoShapeType.Arc:
			// An arc is only transformed when it is flipped on either axis or rotated.
			if (ShapeInfo.IsPrinted() || ShapeInfo.IsLocked2() || ShapeInfo.GetRotation() != 0)
			{
				matrix = CreateMirrorMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.RectangularCallout:
		case AutoShapeType.CircularArrow:
		{
			if (ShapeInfo.isVisible)
			{
				break;
			}
			// Center of the shape box. Example: left 10 and width 40 give x = 30.
			float x = ShapeInfo.GetLeft() + ShapeInfo.GetWidth() / 2f;
			float y = ShapeInfo.GetTop() + ShapeInfo.GetHeight() / 2f;
			// A scale of -1 with a translation of 2·center mirrors across the center: x maps to
			// 2x₀ − x. Example: with x₀ = 30, x = 10 maps to 50 and x = 30 stays at 30. The same
			// applies to y when IsLocked2 is set.
			matrix = new Matrix((!ShapeInfo.IsPrinted()) ? 1 : (-1), 0f, 0f, (!ShapeInfo.IsLocked2()) ? 1 : (-1), ShapeInfo.IsPrinted() ? DrawingUtils.KeepSize(x * 2f) : 0f, ShapeInfo.IsLocked2() ? DrawingUtils.KeepSize(y * 2f) : 0f);
			HasFlipMatrix = true;
			// When exactly one axis is flipped the rotation direction is reversed, so the angle is
			// negated before rotating about the center.
			matrix.RotateAt((float)((!(ShapeInfo.IsPrinted() ^ ShapeInfo.IsLocked2())) ? ShapeInfo.GetRotation() : (-ShapeInfo.GetRotation())), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
			IsRotated = true;
			break;
		}
		case AutoShapeType.NotPrimitive:
			// Group children mirror. A visible shape whose type equals the enum default only gets
			// the text matrix when flipped or rotated. All other shapes get the inline
			// flip-and-rotate matrix below.
			if (ShapeInfo.isGroupChild)
			{
				matrix = CreateMirrorMatrix(ShapeInfo);
				break;
			}
			if (ShapeInfo.isVisible && ShapeInfo.GetAutoShapeType() == default(AutoShapeType))
			{
				if (ShapeInfo.IsPrinted() || ShapeInfo.IsLocked2() || ShapeInfo.GetRotation() != 0)
				{
					matrix = CreateTextMatrix(ShapeInfo);
				}
				break;
			}
			{
				float x2 = ShapeInfo.GetLeft() + ShapeInfo.GetWidth() / 2f;
				float y2 = ShapeInfo.GetTop() + ShapeInfo.GetHeight() / 2f;
				matrix = new Matrix((!ShapeInfo.IsPrinted()) ? 1 : (-1), 0f, 0f, (!ShapeInfo.IsLocked2()) ? 1 : (-1), ShapeInfo.IsPrinted() ? DrawingUtils.KeepSize(x2 * 2f) : 0f, ShapeInfo.IsLocked2() ? DrawingUtils.KeepSize(y2 * 2f) : 0f);
				HasFlipMatrix = true;
				matrix.RotateAt((float)((!(ShapeInfo.IsPrinted() ^ ShapeInfo.IsLocked2())) ? ShapeInfo.GetRotation() : (-ShapeInfo.GetRotation())), new PointF(DrawingUtils.KeepSize(x2), DrawingUtils.KeepSize(y2)));
				IsRotated = true;
			}
			break;
		case AutoShapeType.Diamond:
			// A hidden diamond is never transformed. A visible one mirrors in a group, and
			// otherwise rotates only for a positive angle.
			if (!ShapeInfo.isVisible)
			{
				break;
			}
			if (ShapeInfo.isGroupChild)
			{
				matrix = CreateMirrorMatrix(ShapeInfo);
				break;
			}
			if (ShapeInfo.GetRotation() <= 0)
			{
				break;
			}
			// Shapes without fixed rotation turn about the anchor center, which handles vertical
			// text. Fixed-rotation shapes turn about the ShapeLeft/ShapeTop box center.
			if (!ShapeInfo.isFixedRotation)
			{
				matrix = CreateAnchorRotation(ShapeInfo);
			}
			else
			{
				matrix = CreateCenterRotation(shapeObject.GetRotation());
			}
			break;
		case AutoShapeType.Trapezoid:
		case AutoShapeType.RoundedRectangularCallout:
		case AutoShapeType.CloudCallout:
			// Visible shapes rotate only for a positive angle, about the anchor unless they are
			// grouped or have fixed rotation. Hidden shapes always take the flip matrix.
			if (ShapeInfo.isVisible)
			{
				if (ShapeInfo.GetRotation() <= 0)
				{
					break;
				}
				if (!ShapeInfo.isGroupChild && !ShapeInfo.isFixedRotation)
				{
					matrix = CreateAnchorRotation(ShapeInfo);
				}
				else
				{
					matrix = CreateCenterRotation(shapeObject.GetRotation());
				}
			}
			else
			{
				matrix = CreateFlipMatrix(ShapeInfo);
			}
			break;
		case AutoShapeType.HostControl:
			// Host controls are drawn with no added transform.
			break;
		default:
			if (ShapeInfo.GetRotation() > 0)
			{
				if (!ShapeInfo.isGroupChild && !ShapeInfo.isFixedRotation)
				{
					matrix = CreateAnchorRotation(ShapeInfo);
				}
				else
				{
					matrix = CreateCenterRotation(shapeObject.GetRotation());
				}
			}
			break;
		}
		// The chosen matrix is composed onto the canvas's current transform without a saved state.
		// It therefore stays in effect after the constructor returns and applies to all later
		// drawing on Canvas.
		Canvas.MultiplyTransform(matrix);
	}

	/// <summary>
	/// Returns the outline for the given rectangle. This base version returns an empty path, so
	/// subclasses supply the actual geometry for fill, outline, shadow and contour.
	/// </summary>
	internal virtual GraphicsPath CreatePath(RectangleF rect)
	{
		return new GraphicsPath();
	}

	/// <summary>
	/// Strokes the path from CreatePath with the pen built from the right-hand format. It stores
	/// the path on ShapeInfo first. Lines of weight 2 or more get high-quality smoothing, and the
	/// saved state undoes that afterwards.
	/// </summary>
	internal virtual void DrawShape(RenderContext context, float x, float y, float width, float height)
	{
		RectangleF rect = new RectangleF(x, y, width, height);
		GraphicsPath path = CreatePath(rect);
		ShapeInfo.SetPath(path);
		GraphicsState gstate = context.Save();
		LinePen pen = ShapeGeometry.CreatePen(ShapeInfo.GetRightHandle());
		if (ShapeInfo.GetRightHandle().GetLineWeight() >= 2f)
		{
			context.ApplySmoothing(SmoothingMode.HighQuality, true);
		}
		context.DrawPath(pen, path);
		context.RestoreState(gstate);
	}

	/// <summary>
	/// Fills the shape path with the left-hand format. When an inner shadow exists,
	/// DrawBlurredShadow does the fill instead. A null path ends the call before any state is
	/// saved.
	/// </summary>
	internal virtual void FillShape(RenderContext context, float x, float y, float width, float height)
	{
		RectangleF rect = new RectangleF(x, y, width, height);
		IsRendering = true;
		GraphicsPath graphicsPath = CreatePath(rect);
		if (graphicsPath == null)
		{
			IsRendering = false;
			return;
		}
		GraphicsState gstate = context.Save();
		context.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// The gradient angle is captured before ApplyTransparency may lower it, so it can be put
		// back after the fill.
		float gradientAngle = ShapeInfo.GetLeftHandle().GetFillFormat().GetAngleSetting().GetAngle();
		bool angleChanged = ApplyTransparency(ShapeInfo);
		// The path must be stored before DrawBlurredShadow, because that method reads it back
		// through ShapeInfo.GetPath().
		ShapeInfo.SetPath(graphicsPath);
		if (ShapeInfo.shape.ShadowEffect.GetInnerShadow() == null)
		{
			// This call fills on the Canvas field, not on the context parameter.
			CellGeometryHelpers.FillPath(Canvas, ShapeInfo.GetLeftHandle(), graphicsPath);
		}
		else
		{
			DrawBlurredShadow(context, x, y, width, height);
		}
		if (angleChanged)
		{
			ShapeInfo.GetLeftHandle().GetFillFormat().GetAngleSetting().SetAngle(gradientAngle);
		}
		context.RestoreState(gstate);
		IsRendering = false;
	}

	/// <summary>
	/// Returns true when the fill is not hidden, is a gradient, and does not rotate with the shape.
	/// In that case it subtracts the shape rotation from the gradient angle so the gradient keeps
	/// its page direction under the rotated canvas. The caller must restore the angle afterwards.
	/// </summary>
	protected bool ApplyTransparency(ShapeObject shapeObject)
	{
		bool result = false;
		if (!shapeObject.GetLeftHandle().IsHidden() && shapeObject.GetLeftHandle().GetFillFormat().GetFillKind() == FillKind3.Gradient && !shapeObject.GetLeftHandle().GetFillFormat().GetAngleSetting().IsRotateWithShape())
		{
			result = true;
		}
		if (result)
		{
			AngleSetting angleSetting = shapeObject.GetLeftHandle().GetFillFormat().GetAngleSetting();
			angleSetting.SetAngle(angleSetting.GetAngle() - shapeObject.GetRotation());
		}
		return result;
	}

	/// <summary>
	/// Runs the three drawing stages in order: shadow and contour first, then fill and outline,
	/// then text. Later stages paint over earlier ones, and the saved state undoes the smoothing
	/// setting afterwards.
	/// </summary>
	internal virtual void Render()
	{
		GraphicsState gstate = Canvas.Save();
		Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		DrawBody();
		DrawLayers();
		DrawOutline();
		Canvas.RestoreState(gstate);
	}

	/// <summary>
	/// Draws the outer shadow and the 3D contour. When a contour is present, the shadow box grows
	/// by the contour width so the shadow surrounds the contour as well.
	/// </summary>
	internal virtual void DrawBody()
	{
		bool hasFill = !ShapeInfo.GetLeftHandle().IsHidden();
		// The line is treated as present when IsVisible() returns false. DrawLayers and
		// DrawTextInset use the same test.
		bool hasLine = !ShapeInfo.GetRightHandle().IsVisible();
		Aspose.Cells.Drawing.ThreeDFormat threeDFormat = ShapeInfo.shape.GetThreeDFormat();
		if (threeDFormat != null && threeDFormat.ContourWidth > 0.0)
		{
			// Converts the contour width from points to pixels at the current DPI. Example: 6 pt
			// at 96 DPI gives 8 px, so the shadow box starts 4 px up and to the left and is 8 px
			// larger each way.
			float contourWidth = (float)(UnitConverter3.GetDpi() * threeDFormat.ContourWidth / 72.0);
			DrawGlow(Canvas, ShapeLeft - contourWidth / 2f, ShapeTop - contourWidth / 2f, ShapeInfo.GetRectangle().Width + contourWidth, ShapeInfo.GetRectangle().Height + contourWidth, hasFill, hasLine);
			DrawContour(Canvas, ShapeLeft, ShapeTop, ShapeInfo.GetRectangle().Width, ShapeInfo.GetRectangle().Height);
		}
		else
		{
			DrawGlow(Canvas, ShapeLeft, ShapeTop, ShapeInfo.GetRectangle().Width, ShapeInfo.GetRectangle().Height, hasFill, hasLine);
			DrawContour(Canvas, ShapeLeft, ShapeTop, ShapeInfo.GetRectangle().Width, ShapeInfo.GetRectangle().Height);
		}
	}

	/// <summary>
	/// The fill is drawn before the outline so the stroke sits on top of it.
	/// </summary>
	internal virtual void DrawLayers()
	{
		if (!ShapeInfo.GetLeftHandle().IsHidden())
		{
			FillShape(Canvas, ShapeLeft, ShapeTop, ShapeInfo.GetRectangle().Width, ShapeInfo.GetRectangle().Height);
		}
		if (!ShapeInfo.GetRightHandle().IsVisible())
		{
			DrawShape(Canvas, ShapeLeft, ShapeTop, ShapeInfo.GetRectangle().Width, ShapeInfo.GetRectangle().Height);
		}
	}

	/// <summary>
	/// Fills the shape, then paints an inner shadow. It draws the part of the path not covered by a
	/// copy shifted against the shadow direction into an offscreen image, blurs that image, and
	/// draws it back clipped to the path. This depends on FillShape having stored the path on
	/// ShapeInfo.
	/// </summary>
	protected virtual void DrawBlurredShadow(RenderContext context, float x, float y, float width, float height)
	{
		ShadowEffectAdapter innerShadow = ShapeInfo.shape.ShadowEffect.GetInnerShadow();
		GraphicsPath graphicsPath = ShapeInfo.GetPath();
		Brush brush = ShapeGeometry.CreateFillBrush(ShapeInfo.GetLeftHandle(), graphicsPath);
		// Group children and shapes without an inner shadow get a plain fill and no shadow.
		if (innerShadow == null || ShapeInfo.isGroupChild)
		{
			context.FillPath(brush, graphicsPath);
			return;
		}
		// A brush factory is turned into a concrete brush before filling.
		if (brush is IBrushFactory)
		{
			brush = ((IBrushFactory)brush).CreateBrush();
		}
		context.FillPath(brush, graphicsPath);
		// The shift is the shadow offset times √2, pointed opposite to the shadow angle. Example:
		// offset 4 at angle 45 gives length ≈ 5.66 at 225°, so offsetX ≈ −4 and offsetY ≈ −4.
		double distance = innerShadow.GetOffset() * Math.Sqrt(2.0);
		double angle = innerShadow.GetAngle() + 180.0;
		float offsetX = (float)(distance * Math.Cos(AngleConverter2.ToRadians(angle)));
		float offsetY = (float)(distance * Math.Sin(AngleConverter2.ToRadians(angle)));
		// Blur radius is a third of the shadow distance, truncated. The offscreen area grows by
		// that radius on every side so the blur has room to spread.
		int blurRadius = (int)(innerShadow.GetDistance() / 3.0);
		RectangleF shapeRect = new RectangleF(x, y, width, height);
		RectangleF rc = shapeRect;
		rc.Inflate(blurRadius, blurRadius);
		int rendererKind = ImageFactory.RasterKind;
		// Only a GraphicsCanvas2 context gets a raster offscreen renderer. Any other context gets
		// the metafile kind.
		if (!(context is GraphicsCanvas2))
		{
			rendererKind = ImageFactory.MetafileKind;
		}
		RenderContext renderer = ImageFactory.CreateRenderer(rendererKind, (int)(rc.Width + 0.5f), (int)(rc.Height + 0.5f), ImageFormat.Png, context.GetPrintOptions(), null, null, context.GetContext());
		// White is painted as a background and then made transparent after rendering, so only the
		// shadow pixels remain.
		Color color = Color.White;
		renderer.FillRectangle(new SolidBrush(color), 0, 0, (int)width, (int)height);
		renderer.PageUnit(GraphicsUnit.Pixel);
		renderer.SmoothingMode(context.Smoothing());
		renderer.TextRenderingHint(context.TextHint());
		// Moves the shape so its top-left lands at (blurRadius, blurRadius) inside the offscreen
		// image.
		renderer.TranslateTransform((float)blurRadius - x, (float)blurRadius - y);
		Color shadowColor = innerShadow.GetColor().Color;
		GraphicsPath shiftedPath = (GraphicsPath)graphicsPath.Clone();
		Matrix matrix = new Matrix();
		matrix.Translate(offsetX, offsetY);
		shiftedPath.Transform(matrix);
		// The region is the original path minus the shifted copy. That leaves the band along the
		// edges where the shadow shows.
		Region region = new Region(graphicsPath);
		region.Exclude(shiftedPath);
		renderer.FillRegion(new SolidBrush(shadowColor), region);
		Bitmap bitmap = renderer.RenderBitmap();
		bitmap.MakeTransparent(color);
		BitmapBlurrer blurrer = new BitmapBlurrer(bitmap);
		bitmap = blurrer.Blur(blurRadius);
		GraphicsState savedState = context.Save();
		context.SetClip(graphicsPath);
		// The clip keeps the blurred band inside the shape. The source rectangle starts at the
		// blur margin to line up with the shape's origin.
		context.DrawImage(bitmap, shapeRect, new RectangleF(blurRadius, blurRadius, shapeRect.Width, shapeRect.Height), GraphicsUnit.Pixel);
		context.RestoreState(savedState);
		bitmap.Dispose();
	}

	/// <summary>
	/// Draws the outer shadow in the shadow color. It does nothing when neither fill nor line is
	/// drawn, when there is no outer shadow, or when the size is zero.
	/// </summary>
	protected virtual void DrawGlow(RenderContext context, float x, float y, float width, float height, bool drawFill, bool drawLine)
	{
		if (!drawFill && !drawLine)
		{
			return;
		}
		OuterShadowEffect outerShadow = ShapeInfo.shape.ShadowEffect.GetOuterShadow();
		if (outerShadow == null || width == 0.0 || height == 0.0)
		{
			return;
		}
		GraphicsState savedState = context.Save();
		GraphicsPath graphicsPath = CreatePath(new RectangleF(x, y, width, height));
		// Offset and size are converted from points to pixels with DPI/72. The blur radius is a
		// third of the pixel size. Example: size 9 pt at 96 DPI gives 12 px, so the blur is 4.
		double distance = UnitConverter3.GetDpi() * outerShadow.GetOffset() / 72.0;
		float blurRadius = (float)outerShadow.Size() * UnitConverter3.GetDpi() / 72f / 3f;
		// The shape's rotation is taken off the shadow angle so the shadow keeps its page
		// direction. When auto-scale is off, the raw angle is used instead.
		double angle = outerShadow.GetAngle() - ShapeInfo.shape.RotationAngle;
		if (!outerShadow.GetAutoScale())
		{
			angle = outerShadow.GetAngle();
		}
		float offsetX = (float)(distance * Math.Cos(AngleConverter2.ToRadians(angle)));
		float offsetY = (float)(distance * Math.Sin(AngleConverter2.ToRadians(angle)));
		// When auto-scale is off, the path is moved into device coordinates by the current
		// transform and the shadow is drawn with an identity transform. The rotation and flips
		// therefore do not affect the shadow offset.
		if (!outerShadow.GetAutoScale())
		{
			GraphicsState innerState = context.Save();
			PointF[] pathPoints = graphicsPath.PathPoints;
			byte[] pathTypes = graphicsPath.PathTypes;
			context.Transform().TransformPoints(pathPoints);
			graphicsPath = new GraphicsPath(pathPoints, pathTypes);
			Region region = new Region(graphicsPath);
			for (int j = 0; j < pathPoints.Length; j++)
			{
				pathPoints[j].X += offsetX;
				pathPoints[j].Y += offsetY;
			}
			GraphicsPath shadowPath = new GraphicsPath(pathPoints, pathTypes);
			// Complement leaves the shifted path minus the original, which is the part of the
			// shadow outside the shape. The mirror branch below fills it.
			region.Complement(shadowPath);
			RectangleF bounds = graphicsPath.GetBounds();
			int rendererKind = ImageFactory.RasterKind;
			// The offscreen image is 1.5 times the device bounds, leaving a quarter-size margin on
			// each side for the blur. Example: bounds 100×40 give a 150×60 image, with the shape
			// drawn starting at (25, 10).
			int imageWidth = (int)bounds.Width * 3 / 2;
			int imageHeight = (int)bounds.Height * 3 / 2;
			if (imageWidth == 0 || imageHeight == 0)
			{
				return;
			}
			Rectangle rect = new Rectangle(0, 0, imageWidth, imageHeight);
			RenderContext renderer = ImageFactory.CreateRenderer(rendererKind, rect.Width, rect.Height, ImageFormat.Png, context.GetPrintOptions(), null, null, context.GetContext());
			Color background = Color.Empty;
			renderer.ApplySmoothing(SmoothingMode.AntiAlias, true);
			renderer.FillRectangle(new SolidBrush(background), rect);
			float dx = (float)(-bounds.X + bounds.Width / 4.0);
			float dy = (float)(-bounds.Y + bounds.Height / 4.0);
			renderer.TranslateTransform(dx, dy);
			if (outerShadow.GetMirror())
			{
				if (drawFill)
				{
					renderer.FillRegion(new SolidBrush(outerShadow.GetColor().Color), region);
				}
			}
			else
			{
				if (drawFill)
				{
					renderer.FillPath(new SolidBrush(outerShadow.GetColor().Color), shadowPath);
				}
				if (drawLine)
				{
					LinePen pen = ShapeGeometry.CreatePen(ShapeInfo.GetRightHandle());
					renderer.DrawPath(new LinePen(outerShadow.GetColor().Color, pen.GetWidth()), shadowPath);
				}
			}
			Bitmap bitmap = renderer.RenderBitmap();
			Bitmap sourceBitmap = bitmap;
			if (blurRadius > 0f)
			{
				BitmapBlurrer blurrer = new BitmapBlurrer(bitmap);
				bitmap = blurrer.Blur((int)(blurRadius + 0.5));
			}
			// Resets the context to identity so the bitmap, made in device coordinates, is placed
			// back at the bounds' position.
			context.Transform(new Matrix());
			context.DrawImage(bitmap, new RectangleF(0f - dx, 0f - dy, bitmap.Width, bitmap.Height), new RectangleF(0f, 0f, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
			context.RestoreState(innerState);
			bitmap.Dispose();
			sourceBitmap.Dispose();
			IDisposable disposableRenderer = renderer as IDisposable;
			if (disposableRenderer != null)
			{
				disposableRenderer.Dispose();
			}
		}
		else
		{
			// With auto-scale on, the shadow is drawn in shape coordinates at the shifted box.
			x += offsetX;
			y += offsetY;
			if (blurRadius > 0f)
			{
				// The image is twice the shape size, with the shape placed one third in. Example:
				// 60×30 gives a 120×60 image with the shape at (40, 20). The draw below subtracts
				// that origin so the shape lands at the shifted x and y.
				Rectangle rect2 = new Rectangle(0, 0, (int)width * 2, (int)height * 2);
				RenderContext renderer2 = ImageFactory.CreateRenderer(ImageFactory.RasterKind, rect2.Width, rect2.Height, ImageFormat.Png, context.GetPrintOptions(), null, null, context.GetContext());
				Color background2 = Color.Empty;
				renderer2.FillRectangle(new SolidBrush(background2), rect2);
				RectangleF rc = new RectangleF(rect2.Width / 3, rect2.Height / 3, width, height);
				GraphicsPath shadowPath2 = CreatePath(rc);
				if (drawFill)
				{
					renderer2.FillPath(new SolidBrush(outerShadow.GetColor().Color), shadowPath2);
				}
				Bitmap bitmap2 = renderer2.RenderBitmap();
				Bitmap sourceBitmap2 = bitmap2;
				BitmapBlurrer blurrer2 = new BitmapBlurrer(bitmap2);
				bitmap2 = blurrer2.Blur((int)(blurRadius + 0.5));
				context.DrawImage(bitmap2, new RectangleF(x - rc.X, y - rc.Y, bitmap2.Width, bitmap2.Height), new RectangleF(0f, 0f, bitmap2.Width, bitmap2.Height), GraphicsUnit.Pixel);
				bitmap2.Dispose();
				sourceBitmap2.Dispose();
				IDisposable disposableRenderer2 = renderer2 as IDisposable;
				if (disposableRenderer2 != null)
				{
					disposableRenderer2.Dispose();
				}
			}
			else if (drawFill)
			{
				// With no blur, the shifted path is filled directly, and only when fill is
				// requested.
				context.FillPath(new SolidBrush(outerShadow.GetColor().Color), CreatePath(new RectangleF(x, y, width, height)));
			}
		}
		context.RestoreState(savedState);
	}

	/// <summary>
	/// Strokes a 3D contour ring around the shape when a contour width is set. The rectangle is
	/// inflated by half the sum of line weight and contour width, so the contour stroke lies just
	/// outside the shape's own outline. Example: a 2 px line and an 8 px contour inflate by 5, and
	/// the contour's inner edge meets the line's outer edge.
	/// </summary>
	protected virtual void DrawContour(RenderContext context, float x, float y, float width, float height)
	{
		Aspose.Cells.Drawing.ThreeDFormat threeDFormat = ShapeInfo.shape.GetThreeDFormat();
		if (threeDFormat != null)
		{
			GraphicsState gstate = context.Save();
			if (threeDFormat.ContourWidth > 0.0)
			{
				float contourWidth = (float)(UnitConverter3.GetDpi() * threeDFormat.ContourWidth / 72.0);
				float inflate = (ShapeInfo.GetRightHandle().GetLineWeight() + contourWidth) / 2f;
				LinePen pen = new LinePen(threeDFormat.ContourColor.Color, contourWidth);
				RectangleF rect = new RectangleF(x, y, width, height);
				rect.Inflate(inflate, inflate);
				GraphicsPath path = CreatePath(rect);
				context.DrawPath(pen, path);
			}
			context.RestoreState(gstate);
		}
	}

	/// <summary>
	/// The last Render stage. It draws the shape's text within ShapeInfo's rectangle.
	/// </summary>
	internal virtual void DrawOutline()
	{
		DrawText(ShapeInfo.GetRectangle());
	}

	/// <summary>
	/// isVisible selects the inset text layout. Otherwise the text is laid out inside the shape
	/// geometry.
	/// </summary>
	internal virtual void DrawText(RectangleF rect)
	{
		if (ShapeInfo.isVisible)
		{
			DrawTextInset(rect);
		}
		else
		{
			DrawTextInShape(rect);
		}
	}

	/// <summary>
	/// Lays out and draws the text within the shape. Text shapes are stretched to fill their text
	/// rectangle, and other shapes get inset, height and indent adjustments. It exits when the text
	/// equals a table string, when the fill and line types are both None, or when the text bounds
	/// are empty.
	/// </summary>
	internal void DrawTextInShape(RectangleF rect)
	{
		if (ShapeInfo.GetText().Equals(StringTable.GetString(-301373166)))
		{
			return;
		}
		if (ShapeInfo.formatMapper != null && ShapeInfo.formatMapper.GetFillState().fillType == Aspose.Cells.Drawing.FillType.None && ShapeInfo.formatMapper.GetLineState().GetFillType() == Aspose.Cells.Drawing.FillType.None)
		{
			return;
		}
		// The rectangle before the text-frame adjustment is kept on ShapeInfo.
		ShapeInfo.textRect = rect;
		ResetTextState();
		rect = GetTextBounds(rect);
		if (rect.Height <= 0f || rect.Width <= 0f)
		{
			return;
		}
		if (ShapeInfo.IsTextShape())
		{
			GraphicsState gstate = Canvas.Save();
			Canvas.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			Font font = ShapeInfo.GetFont();
			SizeF textSize = Canvas.MeasureString3(ShapeInfo.GetText(), font, int.MaxValue, new StringFormat(StringFormat.GenericTypographic));
			// Font descent in pixels is the font height times cell descent over em height.
			// Example: height 20, descent 434 and em 2048 give about 4.24.
			float descent = (float)font.Height * (float)font.FontFamily.GetCellDescent(font.Style) / font.FontFamily.GetEmHeight(font.Style);
			if (FontCategory.CJK == ShapeGeometryHelper.GetFontCategory(font))
			{
				// For CJK fonts the measured width is reduced to 85 percent before the scale
				// factor is worked out.
				textSize.Width *= 0.85f;
			}
			textSize.Height -= descent;
			RectangleF textRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
			if (ShapeInfo.geometry != null && (ShapeInfo.geometry.GetShapeType() == AutoShapeType.TextSlantUp || ShapeInfo.geometry.GetShapeType() == AutoShapeType.TextSlantDown))
			{
				// The first adjust value sets where the slant begins and defaults to 0.5.
				float adjustValue = (float)((ShapeInfo.geometry.ShapeAdjustValues.Count > 0) ? ShapeInfo.geometry.ShapeAdjustValues[0].Value : 0.5);
				double slantAngle = 0.0;
				if (ShapeInfo.geometry.GetShapeType() == AutoShapeType.TextSlantUp)
				{
					// Example: a 200×100 rect with adjust 0.5 gives atan(50/200) ≈ 14.04°. The
					// text starts 50 down, 200/cos ≈ 206.2 wide and 100·0.5·cos ≈ 48.5 tall.
					slantAngle = Math.Atan((double)(rect.Height * adjustValue / rect.Width));
					textRect.Y = rect.Y + rect.Height * adjustValue;
					textRect.Width = (float)((double)rect.Width / Math.Cos(slantAngle));
					textRect.Height = (float)((double)rect.Height * (1.0 - (double)adjustValue) * Math.Cos(slantAngle));
				}
				else if (ShapeInfo.geometry.GetShapeType() == AutoShapeType.TextSlantDown)
				{
					slantAngle = 0.0 - Math.Atan((double)(rect.Height * (1f - adjustValue) / rect.Width));
					textRect.Y = rect.Y;
					textRect.Width = (float)((double)rect.Width / Math.Cos(0.0 - slantAngle));
					textRect.Height = (float)((double)rect.Height * (double)adjustValue * Math.Cos(0.0 - slantAngle));
				}
				// The matrix skews the text along the slant angle and moves its origin to the
				// top-left of the text rectangle.
				Matrix matrix = new Matrix((float)Math.Cos(slantAngle), (float)(0.0 - Math.Sin(slantAngle)), 0f, (float)(1.0 / Math.Cos(slantAngle)), textRect.X, textRect.Y);
				Canvas.MultiplyTransform(matrix);
			}
			else
			{
				Canvas.TranslateTransform(textRect.X, textRect.Y);
			}
			float scaleX = 1f;
			if (textSize.Width > 0f && textRect.Width > 2f)
			{
				// Horizontal scale stretches the measured text to the box width, minus 2 units.
				// Example: a 202-wide box and text 100 wide give scaleX 2.
				scaleX = (textRect.Width - 2f) / textSize.Width;
			}
			float scaleY = 1f;
			if (textSize.Height > 0f)
			{
				scaleY = textRect.Height / textSize.Height;
			}
			Canvas.ScaleTransform(scaleX, scaleY);
			// After scaling, the text box is in local coordinates. Y is raised by 70 percent of
			// the descent, and the size is divided back by the scale factors.
			textRect.X = 0f;
			textRect.Y = (0f - descent) * 0.7f;
			textRect.Width /= scaleX;
			textRect.Height /= scaleY;
			// Line weights are divided by the larger scale so outlines do not thicken when the
			// canvas is stretched. Example: scale 2 turns weight 3 into 1.5. The change stays in
			// the format data.
			ScaleLineWeights(Math.Max(scaleX, scaleY));
			ShapeGeometry.DrawTextBox(Canvas, ShapeInfo, textRect, ShapeInfo.GetText(), ShapeInfo.GetOrientation(), font, ShapeInfo.GetFontColor(), ShapeInfo.GetHorizontalAlignment(), ShapeInfo.GetVerticalAlignment(), ShapeInfo.GetTextDirection());
			Canvas.RestoreState(gstate);
		}
		else
		{
			if (ShapeInfo.IsFlipped())
			{
				GraphicsPath graphicsPath = new GraphicsPath();
				graphicsPath.AddRectangle(rect);
				PointF[] pathPoints = graphicsPath.PathPoints;
				Canvas.Transform().TransformPoints(pathPoints);
				graphicsPath = new GraphicsPath(pathPoints, graphicsPath.PathTypes);
				rect = graphicsPath.GetBounds();
				Canvas.Restore();
			}
			AutoShapeType textShapeType = ShapeInfo.shape.TextBody.TextAlignment.TextShapeType;
			if (textShapeType == AutoShapeType.TextFadeUp || textShapeType == AutoShapeType.TextFadeDown || textShapeType == AutoShapeType.TextFadeLeft || textShapeType == AutoShapeType.TextFadeRight)
			{
				// Fade text in a group moves back by the left and top insets.
				if (ShapeInfo.isGroupChild)
				{
					rect.X -= (float)ShapeInfo.GetTextBody().GetLeftInset();
					rect.Y -= (float)ShapeInfo.GetTextBody().GetTopInset();
				}
			}
			else
			{
				RectangleF originalRect = new RectangleF(rect.Location, rect.Size);
				rect = FitTextWidth(rect);
				int textHeight = ShapeInfo.GetFont().Height;
				// Uses the tallest font among the shape and its child runs as the minimum text
				// height. Each child must be a TextRun2.
				for (int i = 0; i < ShapeInfo.GetChildren().Count; i++)
				{
					int height = ((TextRun2)ShapeInfo.GetChildren()[i]).GetFont().Height;
					if (textHeight < height)
					{
						textHeight = height;
					}
				}
				// Rectangles shorter than the text are grown by AlignTextHeight. They are clipped
				// back to the original box when the shape is enabled, both overflow types are the
				// default, and the rectangle actually grew.
				if (rect.Height < (float)textHeight && (int)ShapeInfo.GetScale() == 0)
				{
					rect = AlignTextHeight(rect, textHeight);
					if (ShapeInfo.IsEnabled() && ShapeInfo.shape.TextHorizontalOverflow == default(Aspose.Cells.Drawing.TextOverflowType) && ShapeInfo.shape.TextVerticalOverflow == default(Aspose.Cells.Drawing.TextOverflowType) && rect.Height > originalRect.Height)
					{
						Canvas.Clip(new Region(originalRect));
					}
				}
				// Unrotated vertical text narrower than the text height is widened around its
				// center. Example: width 10 and text height 20 move X left by 5 and make the width
				// 20.
				if (ShapeInfo.GetRotation() == 0 && IsVerticalOrientation() && rect.Width < (float)textHeight)
				{
					float widthOffset = ((float)textHeight - rect.Width) / 2f;
					rect = new RectangleF(rect.X - widthOffset, rect.Y, textHeight, rect.Height);
				}
			}
			if (ShapeInfo.indentLevel != 0)
			{
				// Each indent level shifts the text right by 48 units (0.5 × 96). Example: level 2
				// gives 96.
				rect.X += (float)ShapeInfo.indentLevel * 0.5f * 96f;
			}
			ShapeGeometry.DrawTextBox(Canvas, ShapeInfo, rect, ShapeInfo.GetText(), ShapeInfo.GetOrientation(), ShapeInfo.GetFont(), ShapeInfo.GetFontColor(), ShapeInfo.GetHorizontalAlignment(), ShapeInfo.GetVerticalAlignment(), ShapeInfo.GetTextDirection());
		}
	}

	/// <summary>
	/// Draws text inside an inset box. It shrinks the box by half the line weight and by the
	/// text-body insets, adds a margin from the font size for left or right alignment with a zero
	/// inset, and enforces a minimum height. The text is then counter-rotated when the shape was
	/// rotated.
	/// </summary>
	internal void DrawTextInset(RectangleF rect)
	{
		if (ShapeInfo.GetText().Equals(StringTable.GetString(-301373166)))
		{
			return;
		}
		if (!ShapeInfo.GetRightHandle().IsVisible())
		{
			rect.Inflate(0f - ShapeInfo.GetRightHandle().GetLineWeight() / 2f, 0f - ShapeInfo.GetRightHandle().GetLineWeight() / 2f);
		}
		float margin = BrushFactory2.QuarterValue(ShapeInfo.GetFont().Size);
		if (ShapeInfo.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left && (int)ShapeInfo.GetTextBody().GetLeftInset() == 0)
		{
			rect.X += margin;
			rect.Width -= margin;
		}
		else if (ShapeInfo.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right && (int)ShapeInfo.GetTextBody().GetRightInset() == 0)
		{
			rect.Width -= margin;
		}
		rect.X += (float)ShapeInfo.GetTextBody().GetLeftInset();
		rect.Width -= (float)(ShapeInfo.GetTextBody().GetLeftInset() + ShapeInfo.GetTextBody().GetRightInset());
		rect.Y += (float)ShapeInfo.GetTextBody().GetTopInset();
		rect.Height -= (float)(ShapeInfo.GetTextBody().GetTopInset() + ShapeInfo.GetTextBody().GetBottomInset());
		int height = ShapeInfo.GetFont().Height;
		// A box shorter than the font is grown around its center. Example: height 10 and font
		// height 16 move Y up by 3 and set the height to 16.
		if (rect.Height < (float)height)
		{
			float heightOffset = ((float)height - rect.Height) / 2f;
			rect = new RectangleF(rect.X, rect.Y - heightOffset, rect.Width, height);
		}
		GraphicsState gstate = null;
		if (IsRotated)
		{
			gstate = Canvas.Save();
			// Rotation pivots on the text box center, truncated to whole units. The angle from
			// GetTextRotation is applied negated, followed by any flip matrix it returns.
			Point point = new Point((int)(rect.Left + rect.Width / 2f), (int)(rect.Top + rect.Height / 2f));
			Canvas.TranslateTransform(point.X, point.Y);
			Matrix matrix = new Matrix();
			double angle = 0.0;
			GetTextRotation(ref matrix, ref angle);
			Canvas.RotateTransform((float)(0.0 - angle));
			Canvas.MultiplyTransform(matrix);
			Canvas.TranslateTransform(-point.X, -point.Y);
		}
		BrushFactory2.DrawOrientedText(Canvas, ShapeInfo, rect, ShapeInfo.GetText(), ShapeInfo.GetOrientation(), ShapeInfo.GetFont(), ShapeInfo.GetFontColor(), ShapeInfo.GetHorizontalAlignment(), ShapeInfo.GetVerticalAlignment());
		if (IsRotated)
		{
			Canvas.RestoreState(gstate);
		}
	}

	[BoolFlag(true)]
	internal virtual RectangleF AlignTextHeight(RectangleF rect, int textHeight)
	{
		if (ShapeInfo.GetFont().Name == StringTable.GetString(-301239144))
		{
			FontMetrics fontMetrics = FontCatalog.GetInstance().GetMetrics(ShapeInfo.GetFont().Name, ShapeInfo.GetFont().Style, false);
			// Metric height in pixels is the scaled height minus total bearing, times DPI/72.
			float height = fontMetrics.ScaleUnits((float)(fontMetrics.GetHeight() - fontMetrics.GetTotalBearing()), ShapeInfo.GetFont().Size) * DpiHelper.GetDpi() / 72f;
			if (Aspose.Cells.TextAlignmentType.Top != ShapeInfo.GetVerticalAlignment())
			{
				if (Aspose.Cells.TextAlignmentType.Bottom == ShapeInfo.GetVerticalAlignment())
				{
					rect.Y -= (float)textHeight - rect.Height + height / 2f;
				}
				else
				{
					rect.Y -= ((float)textHeight - rect.Height) / 2f;
					rect.Y -= height / 2f;
				}
			}
			rect.Height = textHeight;
		}
		else
		{
			float heightOffset = ((float)textHeight - rect.Height) / 2f;
			rect = new RectangleF(rect.X, rect.Y - heightOffset, rect.Width, textHeight);
		}
		return rect;
	}

	/// <summary>
	/// Divides the line weight of one format by the scale when IsVisible() returns false. A null
	/// mapper is skipped.
	/// </summary>
	private static void ScaleLineWeight(ShapeFormatMapper formatMapper, float scale)
	{
		if (formatMapper != null)
		{
			LineEndSettings lineSettings = formatMapper.GetLineState();
			if (!lineSettings.IsVisible())
			{
				lineSettings.SetLineWeight(lineSettings.GetLineWeight() / scale);
			}
		}
	}

	/// <summary>
	/// Applies the line-weight scaling to the shape's own format and to each child run's format.
	/// </summary>
	private void ScaleLineWeights(float scale)
	{
		ScaleLineWeight(ShapeInfo.formatMapper, scale);
		if (ShapeInfo.GetChildren() != null)
		{
			foreach (TextRun2 item in ShapeInfo.GetChildren())
			{
				if (item.formatMapper != null)
				{
					ScaleLineWeight(item.formatMapper, scale);
				}
			}
		}
	}

	/// <summary>
	/// Reports whether the text runs at 90 or 270 degrees. TopToBottom always counts as not
	/// vertical. The orientation angle has the integer scale value subtracted. Example: ClockWise
	/// with scale 0 gives |−90| = 90 (vertical), while ClockWise with scale 90 gives 180 (not
	/// vertical).
	/// </summary>
	private bool IsVerticalOrientation()
	{
		if (ShapeInfo.GetOrientation() == Aspose.Cells.TextOrientationType.TopToBottom)
		{
			return false;
		}
		int angle = 0;
		switch (ShapeInfo.GetOrientation())
		{
		case Aspose.Cells.TextOrientationType.ClockWise:
			angle = -90;
			break;
		case Aspose.Cells.TextOrientationType.CounterClockWise:
			angle = 90;
			break;
		default:
			angle = 0;
			break;
		}
		angle -= (int)ShapeInfo.GetScale();
		angle = Math.Abs(angle) % 360;
		if (angle == 90 || angle == 270)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rotation about the center of the ShapeLeft/ShapeTop box sized by ShapeInfo's rectangle.
	/// Example: left 10, top 20 and size 100×50 pivot at (60, 45).
	/// </summary>
	private Matrix CreateCenterRotation(int rotation)
	{
		Matrix matrix = new Matrix();
		float x = ShapeLeft;
		float y = ShapeTop;
		float width = ShapeInfo.GetRectangle().Width;
		RectangleF rectangleF = new RectangleF(x, y, width, ShapeInfo.GetRectangle().Height);
		PointF center = new PointF(rectangleF.X + rectangleF.Width / 2f, rectangleF.Y + rectangleF.Height / 2f);
		matrix.Translate(DrawingUtils.KeepSize(center.X), DrawingUtils.KeepSize(center.Y));
		matrix.Rotate(rotation);
		matrix.Translate(0f - DrawingUtils.KeepSize(center.X), 0f - DrawingUtils.KeepSize(center.Y));
		IsRotated = true;
		return matrix;
	}

	/// <summary>
	/// Rotation about the center of the shape's GetLeft/GetTop box. For vertical text that
	/// IsLocked, the pivot axes are swapped and the result is shifted by (h/2 − w/2, w/2 − h/2).
	/// Example: w 100 and h 40 shift by (−30, 30).
	/// </summary>
	private Matrix CreateAnchorRotation(ShapeObject shapeObject)
	{
		Matrix matrix = new Matrix();
		float x;
		float y;
		if (shapeObject.IsVerticalText())
		{
			if (shapeObject.IsLocked())
			{
				x = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
				y = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
			}
			else
			{
				x = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
				y = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
			}
		}
		else
		{
			x = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
			y = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
		}
		matrix.RotateAt(shapeObject.GetRotation(), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
		if (shapeObject.IsVerticalText() && shapeObject.IsLocked())
		{
			matrix.Translate(DrawingUtils.KeepSize(shapeObject.GetHeight() / 2f - shapeObject.GetWidth() / 2f), DrawingUtils.KeepSize(shapeObject.GetWidth() / 2f - shapeObject.GetHeight() / 2f));
		}
		IsRotated = true;
		return matrix;
	}

	/// <summary>
	/// Flip-and-rotate about the shape center, with the center's axes swapped for vertical text.
	/// Vertical text gets an extra shift that swaps width and height: when not fixed or grouped,
	/// or, for fixed or grouped shapes, when unflipped at exactly 270 degrees.
	/// </summary>
	internal Matrix CreateTextMatrix(ShapeObject shapeObject)
	{
		float x;
		float y;
		if (shapeObject.IsVerticalText())
		{
			x = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
			y = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
		}
		else
		{
			x = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
			y = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
		}
		Matrix matrix = new Matrix((!shapeObject.IsPrinted()) ? 1 : (-1), 0f, 0f, (!shapeObject.IsLocked2()) ? 1 : (-1), shapeObject.IsPrinted() ? DrawingUtils.KeepSize(x * 2f) : 0f, shapeObject.IsLocked2() ? DrawingUtils.KeepSize(y * 2f) : 0f);
		HasFlipMatrix = true;
		matrix.RotateAt((float)((!(shapeObject.IsPrinted() ^ shapeObject.IsLocked2())) ? shapeObject.GetRotation() : (-shapeObject.GetRotation())), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
		IsRotated = true;
		if (shapeObject.IsVerticalText())
		{
			if (!shapeObject.isFixedRotation && !shapeObject.isGroupChild)
			{
				matrix.Translate(DrawingUtils.KeepSize(shapeObject.GetHeight() / 2f - shapeObject.GetWidth() / 2f), DrawingUtils.KeepSize(shapeObject.GetWidth() / 2f - shapeObject.GetHeight() / 2f));
			}
			else if (shapeObject.GetRotation() == 270 && !shapeObject.IsLocked2() && !shapeObject.IsPrinted())
			{
				matrix.Translate(DrawingUtils.KeepSize(shapeObject.GetHeight() / 2f - shapeObject.GetWidth() / 2f), DrawingUtils.KeepSize(shapeObject.GetLeft() + shapeObject.GetWidth() / 2f));
			}
		}
		return matrix;
	}

	/// <summary>
	/// Mirrors across the shape center on each flipped axis, then rotates about that center,
	/// reversing the angle when exactly one axis is flipped. Example: center x 30 with IsPrinted
	/// maps x to 60 − x.
	/// </summary>
	internal Matrix CreateFlipMatrix(ShapeObject shapeObject)
	{
		float x = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
		float y = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
		Matrix matrix = new Matrix((!shapeObject.IsPrinted()) ? 1 : (-1), 0f, 0f, (!shapeObject.IsLocked2()) ? 1 : (-1), shapeObject.IsPrinted() ? DrawingUtils.KeepSize(x * 2f) : 0f, shapeObject.IsLocked2() ? DrawingUtils.KeepSize(y * 2f) : 0f);
		HasFlipMatrix = true;
		matrix.RotateAt((float)((!(shapeObject.IsPrinted() ^ shapeObject.IsLocked2())) ? shapeObject.GetRotation() : (-shapeObject.GetRotation())), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
		IsRotated = true;
		return matrix;
	}

	/// <summary>
	/// The same flip-and-rotate as the flip matrix, except that a top-level shape with vertical
	/// text swaps the center's axes. Group children never swap.
	/// </summary>
	internal Matrix CreateMirrorMatrix(ShapeObject shapeObject)
	{
		float x;
		float y;
		if (!shapeObject.isGroupChild)
		{
			if (shapeObject.IsVerticalText())
			{
				x = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
				y = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
			}
			else
			{
				x = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
				y = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
			}
		}
		else
		{
			x = shapeObject.GetLeft() + shapeObject.GetWidth() / 2f;
			y = shapeObject.GetTop() + shapeObject.GetHeight() / 2f;
		}
		Matrix matrix = new Matrix((!shapeObject.IsPrinted()) ? 1 : (-1), 0f, 0f, (!shapeObject.IsLocked2()) ? 1 : (-1), shapeObject.IsPrinted() ? DrawingUtils.KeepSize(x * 2f) : 0f, shapeObject.IsLocked2() ? DrawingUtils.KeepSize(y * 2f) : 0f);
		HasFlipMatrix = true;
		matrix.RotateAt((float)((!(shapeObject.IsPrinted() ^ shapeObject.IsLocked2())) ? shapeObject.GetRotation() : (-shapeObject.GetRotation())), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
		IsRotated = true;
		return matrix;
	}

	/// <summary>
	/// Flip-and-rotate about the bounds center from ComputeAnchorPoint, then a shift from
	/// ComputeRotatedBounds. For vertical text the bounds width and height are passed swapped.
	/// </summary>
	internal Matrix CreateCurvedMatrix(ShapeObject shapeObject)
	{
		PointF anchor = ComputeAnchorPoint(shapeObject);
		float x = anchor.X;
		float y = anchor.Y;
		Matrix matrix = new Matrix((!shapeObject.IsPrinted()) ? 1 : (-1), 0f, 0f, (!shapeObject.IsLocked2()) ? 1 : (-1), shapeObject.IsPrinted() ? DrawingUtils.KeepSize(x * 2f) : 0f, shapeObject.IsLocked2() ? DrawingUtils.KeepSize(y * 2f) : 0f);
		HasFlipMatrix = true;
		matrix.RotateAt((float)((!(shapeObject.IsPrinted() ^ shapeObject.IsLocked2())) ? shapeObject.GetRotation() : (-shapeObject.GetRotation())), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
		IsRotated = true;
		SizeF offset = SizeF.Empty;
		offset = ((!shapeObject.IsVerticalText()) ? ComputeRotatedBounds(shapeObject.GetRotation(), shapeObject.GetBounds().Width, shapeObject.GetBounds().Height, shapeObject.IsPrinted(), shapeObject.IsLocked2()) : ComputeRotatedBounds(shapeObject.GetRotation(), shapeObject.GetBounds().Height, shapeObject.GetBounds().Width, shapeObject.IsPrinted(), shapeObject.IsLocked2()));
		matrix.Translate(offset.Width, offset.Height);
		return matrix;
	}

	/// <summary>
	/// Finds the box of a rotated rectangle and returns half its growth turned by the rotation,
	/// with its sign flipped per flip flag. Example: 90° with 100×40 gives a 40×100 box.
	/// Half-growth is (−30, 30), so the result is (30, 30), or (−30, 30) with a horizontal flip.
	/// </summary>
	internal SizeF ComputeRotatedBounds(int rotation, float width, float height, bool flipHorizontal, bool flipVertical)
	{
		SizeF result = default(SizeF);
		double radians = (double)rotation / 180.0 * Math.PI;
		result.Width = (float)(Math.Abs(Math.Cos(radians)) * (double)width + Math.Abs(Math.Sin(radians)) * (double)height);
		result.Height = (float)(Math.Abs(Math.Sin(radians)) * (double)width + Math.Abs(Math.Cos(radians)) * (double)height);
		float halfExtraWidth = (result.Width - width) / 2f;
		float halfExtraHeight = (result.Height - height) / 2f;
		double signX = 1.0;
		double signY = 1.0;
		if (flipHorizontal)
		{
			signX = -1.0;
		}
		if (flipVertical)
		{
			signY = -1.0;
		}
		double offsetWidth = signX * ((double)halfExtraWidth * Math.Cos(radians) + (double)halfExtraHeight * Math.Sin(radians));
		double offsetHeight = signY * ((double)(0f - halfExtraWidth) * Math.Sin(radians) + (double)halfExtraHeight * Math.Cos(radians));
		result.Width = (float)offsetWidth;
		result.Height = (float)offsetHeight;
		return result;
	}

	/// <summary>
	/// Center of GetBounds, with width and height swapped for vertical text.
	/// </summary>
	protected virtual PointF ComputeAnchorPoint(ShapeObject shapeObject)
	{
		float x;
		float y;
		if (shapeObject.IsVerticalText())
		{
			x = shapeObject.GetBounds().X + shapeObject.GetBounds().Height / 2f;
			y = shapeObject.GetBounds().Y + shapeObject.GetBounds().Width / 2f;
		}
		else
		{
			x = shapeObject.GetBounds().X + shapeObject.GetBounds().Width / 2f;
			y = shapeObject.GetBounds().Y + shapeObject.GetBounds().Height / 2f;
		}
		return new PointF(x, y);
	}

	/// <summary>
	/// Uses the text frame only when both its sides are positive, placing it with RotateRectangle
	/// against the shape rectangle and its scale. Otherwise the rectangle is left unchanged and
	/// false is returned.
	/// </summary>
	protected bool TryGetTextRect(ref RectangleF rect)
	{
		if (ShapeInfo.GetTextFrame().Width > 0f && ShapeInfo.GetTextFrame().Height > 0f)
		{
			rect = ShapeInfo.GetTextFrame();
			rect.Location = BrushFactory2.RotateRectangle(ShapeInfo.GetRectangle(), (float)ShapeInfo.GetScale(), ShapeInfo.GetTextFrame()).Location;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the text frame when one exists, and otherwise the rectangle passed in.
	/// </summary>
	internal virtual RectangleF GetTextBounds(RectangleF rect)
	{
		TryGetTextRect(ref rect);
		return rect;
	}

	internal void ResetTextState()
	{
	}

	/// <summary>
	/// Fits the text box to the insets, or narrows it to one character's width when that character
	/// is wider than the inset box. Example: X 0, width 10 and insets 5 + 5 leave 0, so a character
	/// 8 wide gives X 1 and width 8. The top and bottom insets always apply after that test.
	/// </summary>
	internal virtual RectangleF FitTextWidth(RectangleF rect)
	{
		// With the default horizontal overflow and a width under 1, the rectangle is returned
		// without any insets.
		if (ShapeInfo.shape.TextHorizontalOverflow == default(Aspose.Cells.Drawing.TextOverflowType) && rect.Width < 1f)
		{
			return rect;
		}
		string text = string.Empty;
		// The first character is measured, or a table string when the text is null or empty.
		text = ((ShapeInfo.GetText() != null && string.Empty != ShapeInfo.GetText()) ? ShapeInfo.GetText()[0].ToString() : StringTable.GetString(-301258985));
		SizeF textSize = DrawingUtils.MeasureTextAntiAlias(Canvas, ShapeInfo.IsEnabled(), text, ShapeInfo.GetFont());
		if (textSize.Width > rect.Width - (float)ShapeInfo.GetTextBody().GetLeftInset() - (float)ShapeInfo.GetTextBody().GetRightInset())
		{
			rect.X = rect.X + rect.Width / 2f - textSize.Width / 2f;
			rect.Width = textSize.Width;
		}
		else
		{
			rect.X += (float)ShapeInfo.GetTextBody().GetLeftInset();
			rect.Width -= (float)(ShapeInfo.GetTextBody().GetLeftInset() + ShapeInfo.GetTextBody().GetRightInset());
		}
		rect.Y += (float)ShapeInfo.GetTextBody().GetTopInset();
		rect.Height -= (float)(ShapeInfo.GetTextBody().GetTopInset() + ShapeInfo.GetTextBody().GetBottomInset());
		return rect;
	}

	/// <summary>
	/// Returns the angle to counter-rotate text by. For a diamond, the shape's rotation and each
	/// enclosing group's rotation are summed, each signed by the running product of flips. The
	/// angle is reduced modulo 360, and the flips come back as a ±1 scale matrix. Example: 30
	/// flipped horizontally gives −30, and an unflipped group at 10 then adds −10, giving −40.
	/// </summary>
	private void GetTextRotation(ref Matrix matrix, ref double angle)
	{
		if (AutoShapeType.Diamond == ShapeInfo.shape.AutoShapeType)
		{
			float scaleX = 1f;
			float scaleY = 1f;
			angle = ShapeInfo.shape.RotationAngle;
			if (ShapeInfo.shape.IsFlippedHorizontally)
			{
				scaleX = 0f - scaleX;
			}
			if (ShapeInfo.shape.IsFlippedVertically)
			{
				scaleY = 0f - scaleY;
			}
			angle = scaleX * scaleY * angle;
			Aspose.Cells.Drawing.Shape shape = ShapeInfo.shape;
			while (shape.IsInGroup)
			{
				Aspose.Cells.Drawing.Shape group = (Aspose.Cells.Drawing.Shape)shape.GetParentGroup();
				if (group.IsFlippedHorizontally)
				{
					scaleX = 0f - scaleX;
				}
				if (group.IsFlippedVertically)
				{
					scaleY = 0f - scaleY;
				}
				angle += scaleX * scaleY * group.RotationAngle;
				shape = group;
			}
			angle = (float)(angle % 360.0);
			matrix = new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f);
		}
		else
		{
			// Other shapes return their own rotation and leave the caller's matrix unchanged.
			angle = ShapeInfo.GetRotation();
		}
	}

	/// <summary>
	/// Runs the dispose step and stops the finalizer from running it again.
	/// </summary>
	public void Dispose()
	{
		Dispose5(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only records IsDisposed here. Subclasses override it to release their own resources.
	/// </summary>
	protected virtual void Dispose5(bool disposing)
	{
		if (!IsDisposed)
		{
			IsDisposed = true;
		}
	}

	~ShapeBase()
	{
		Dispose5(true);
	}
}
