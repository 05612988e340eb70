/*
 * Converts between measurement units and places text labels and images on a page according to a
 * graphics state's rotation. Most positioning methods read the rotation (0, 90, 180 or 270),
 * choose an axis and a sign from it, and write back the state's current point, origin, clip
 * bounds, opacity or translation. Rotations other than those four fall through to default values.
 * Character advance comes from GetCharWidthFactor (0.6 × the state's alpha) and line advance from
 * GetLineSpacing (1.5 × its scale), and both feed most of the moves. The cursor-moving methods
 * copy the translation into the skew slot before writing a new translation. The trigonometric
 * helpers take degrees and return exact zeros at axis angles.
 */
using System;
using System.Drawing;
using System.Linq;

/// <summary>
/// Every member is static and the class holds no fields, so calls share state only through the
/// objects passed in.
/// </summary>
internal sealed class LayoutMath
{
	/// <summary>
	/// Returns a fixed factor and reads no input.
	/// </summary>
	public static float GetPixelScale()
	{
		return 1.3333334f;
	}

	/// <summary>
	/// Example: 1.5 inches gives 108 points.
	/// </summary>
	public static float InchesToPoints(float value)
	{
		return value * 72f;
	}

	/// <summary>
	/// Example: 2 cm × 28.346457 gives about 56.69 points.
	/// </summary>
	public static float CentimetersToPoints(float value)
	{
		return value * 28.346457f;
	}

	/// <summary>
	/// Uses the per-centimetre factor divided by 10. Example: 25 mm gives about 70.87 points.
	/// </summary>
	public static float MillimetersToPoints(float value)
	{
		return value * 28.346457f / 10f;
	}

	/// <summary>
	/// Takes hundredths of the centimetre unit. Example: 250 gives about 70.87 points, the same as
	/// 25 mm.
	/// </summary>
	public static float CentiUnitsToPoints(float value)
	{
		return value * 28.346457f / 100f;
	}

	/// <summary>
	/// Divides by one tenth of the per-centimetre factor, so it undoes MillimetersToPoints.
	/// Example: 70.87 gives about 25.
	/// </summary>
	public static float PointsToMillimeters(float value)
	{
		return value / 2.8346457f;
	}

	/// <summary>
	/// PdfMeasure values are treated as millimetres and InchMeasure values go through
	/// CentiUnitsToPoints. Any other unit returns the value unchanged and writes nothing to the
	/// console. Each converting branch writes a looked-up string to the console before converting.
	/// </summary>
	public static float ConvertByUnit(float value, BorderStyle2 unit)
	{
		switch (unit)
		{
			case BorderStyle2.PdfMeasure:
				Console.WriteLine(StringTable5.Lookup(-844189932));
				return MillimetersToPoints(value);
			case BorderStyle2.InchMeasure:
				Console.WriteLine(StringTable5.Lookup(-844189912));
				return CentiUnitsToPoints(value);
		}
		return value;
	}

	/// <summary>
	/// Float division, so 0 units yields infinity rather than an exception. Example: 6 gives 12.
	/// </summary>
	public static float PointsPerUnit(float units)
	{
		return 72f / units;
	}

	public static float ApplyFontRatio(float value)
	{
		return value * 0.24f;
	}

	/// <summary>
	/// Example: value 300 at resolution 600 gives 72 × 0.5 = 36.
	/// </summary>
	public static float ComputeRatioScale(float value, int resolution)
	{
		return 72f * (value / (float)resolution);
	}

	public static float GetCharWidthFactor(float value)
	{
		return value * 0.6f;
	}

	public static float ApplyAspectRatio(float value)
	{
		return value * 1.6666666f;
	}

	/// <summary>
	/// Example: value 72 with factor 1 gives 120 × 72 / 72 = 120.
	/// </summary>
	public static float ComputeRatioOfPixels(float value, float factor)
	{
		return 120f * value / (72f * factor);
	}

	public static float GetLineSpacing(float value)
	{
		return value * 1.5f;
	}

	/// <summary>
	/// Inverse of GetLineSpacing. Example: 18 gives 12.
	/// </summary>
	internal static float GetLineSpacingInverse(float value)
	{
		return value / 1.5f;
	}

	/// <summary>
	/// Multiplies a line count by the line pitch for the given size. Example: 3 lines at size 10
	/// give 3 × 15 = 45.
	/// </summary>
	public static float ScaleByLineSpacing(float value, float size)
	{
		return value * GetLineSpacing(size);
	}

	/// <summary>
	/// Multiplies a character count by the character pitch. Example: 4 characters at size 10 give 4
	/// × 6 = 24.
	/// </summary>
	public static float ScaleByCharWidth(float value, float size)
	{
		return value * GetCharWidthFactor(size);
	}

	/// <summary>
	/// Example: value 36 at size 12 gives 48 × 36 / 864 = 2.
	/// </summary>
	public static float ComputeEmScale(float value, float size)
	{
		return 48f * value / (72f * size);
	}

	public static float DivideFortyEight(int count)
	{
		return 48f / (float)count;
	}

	public static float TenthsToUnits(float value)
	{
		return value / 10f;
	}

	/// <summary>
	/// Its factor is the reciprocal of the FromDrawingUnits factor, so a round trip through both
	/// returns the input within float rounding.
	/// </summary>
	public static float ToDrawingUnits(float value)
	{
		return value * 0.070866145f;
	}

	public static float FromDrawingUnits(float value)
	{
		return value * 14.111111f;
	}

	public static float InvertTenths(float value)
	{
		return 10f / value;
	}

	public static float PointsPerInverse(float value)
	{
		return 72f / value;
	}

	public static float PointsPerCount(int count)
	{
		return 72f / (float)count;
	}

	/// <summary>
	/// Divides by the fixed 2048. Example: 1024 gives 0.5.
	/// </summary>
	public static float NormalizeBy2048(int unitsPerEm, float value)
	{
		return value / 2048f;
	}

	public static float ScaleFrom120(float value)
	{
		return 120f / value;
	}

	/// <summary>
	/// Example: 3 gives 25.
	/// </summary>
	public static float ComputeColumnWidth(float value)
	{
		return 100f * value / 12f;
	}

	/// <summary>
	/// Rounds to the nearest multiple of the grid step 120 / resolution. An exact half step rounds
	/// down. A negative remainder never exceeds half a step, so negative values move toward zero.
	/// If resolution is 0, the step is infinite and the result is 0.
	/// </summary>
	public static float SnapToGrid(float value, int resolution)
	{
		float num = 120f / (float)resolution;
		float num2 = value % num;
		// Example at resolution 300 (step 0.4): 1.5 leaves a remainder of 0.3, which is above 0.2,
		// so the value rounds up to 1.6. 1.35 leaves 0.15 and rounds down to 1.2.
		if (num2 > num / 2f)
		{
			return value + (num - num2);
		}
		return value - num2;
	}

	/// <summary>
	/// Stretches by 5/3 before snapping. Example: 0.6 becomes 1.0, which then snaps to the grid.
	/// </summary>
	public static float SnapScaledToGrid(float value, int resolution)
	{
		float x = ApplyAspectRatio(value);
		return SnapToGrid(x, resolution);
	}

	public static float ScaleBy400(float value)
	{
		return value * 400f;
	}

	public static float ScaleBy40(float value)
	{
		return value * 40f;
	}

	/// <summary>
	/// Only X changes and the current Y is kept. At rotations 180 and 270 the FillRule columns are
	/// added to the LineJoin columns. Example: margin 10, LineJoin 4, alpha 10 give 10 + 4 × 6 =
	/// 34.
	/// </summary>
	public static void SetLabelOriginX(IGraphicsState2 state)
	{
		float x;
		if (state.GetRotation() > 90)
		{
			x = state.GetLeftMargin() + (state.GetLineJoin() + state.GetFillRule()) * GetCharWidthFactor(state.GetAlpha());
		}
		else
		{
			x = state.GetLeftMargin() + state.GetLineJoin() * GetCharWidthFactor(state.GetAlpha());
		}
		PointF pointF = state.GetCurrentPoint();
		state.SetCurrentPoint(new PointF(x, pointF.Y));
	}

	/// <summary>
	/// At rotations 0 and 270, Y counts CompositeMode lines down from DashPhase. Otherwise it
	/// counts back from the clip's MiterLimit minus OffsetX. Example: scale 12 gives a pitch of 18,
	/// so CompositeMode 2 is an offset of 36.
	/// </summary>
	public static void SetLabelOriginY(IGraphicsState2 state)
	{
		float y;
		if (state.GetRotation() == 0 || state.GetRotation() == 270)
		{
			y = state.GetDashPhase() + state.GetCompositeMode() * GetLineSpacing(state.GetScale());
		}
		else
		{
			y = state.GetClip().GetMiterLimit() - state.GetClip().GetOffsetX() - state.GetCompositeMode() * GetLineSpacing(state.GetScale());
		}
		PointF pointF = state.GetCurrentPoint();
		state.SetCurrentPoint(new PointF(pointF.X, y));
	}

	/// <summary>
	/// Rebuilds the clip bounds at (0,0) with a new width and keeps the old height. At rotations 0
	/// and 180 the width is the column span (FillRule − LineJoin) in character widths. Otherwise it
	/// is a vertical extent.
	/// </summary>
	public static void SetLabelWidth(IGraphicsState2 state)
	{
		float height;
		if (state.GetRotation() == 0 || state.GetRotation() == 180)
		{
			height = (state.GetFillRule() - state.GetLineJoin()) * GetCharWidthFactor(state.GetAlpha());
		}
		else
		{
			height = state.GetClip().GetOpacity() - state.GetCompositeMode() * GetLineSpacing(state.GetScale()) - state.GetDashPhase();
		}
		RectangleF rectangleF = state.GetClipBounds();
		state.SetClipBounds(new RectangleF(0f, 0f, height, rectangleF.Height));
	}

	/// <summary>
	/// Mirror of SetLabelWidth. The vertical extent is used at rotations 0 and 180, and the column
	/// span at the others. The old width is kept and the location is reset to (0,0).
	/// </summary>
	public static void SetLabelHeight(IGraphicsState2 state)
	{
		float height;
		if (state.GetRotation() == 0 || state.GetRotation() == 180)
		{
			height = state.GetClip().GetOpacity() - state.GetCompositeMode() * GetLineSpacing(state.GetScale());
		}
		else
		{
			height = (state.GetFillRule() - state.GetLineJoin()) * GetCharWidthFactor(state.GetAlpha());
		}
		RectangleF rectangleF = state.GetClipBounds();
		state.SetClipBounds(new RectangleF(0f, 0f, rectangleF.Width, height));
	}

	/// <summary>
	/// Math.Round rounds halves to even, so 2.5 becomes 2. Example for rotation 90: span 10, alpha
	/// 10 and scale 10 give 60 / 15 = 4.
	/// </summary>
	public static int ComputeRoundedOffset(IGraphicsState2 state, IPenStyle pen)
	{
		int num;
		if (state.GetRotation() == 0 || state.GetRotation() == 180)
		{
			num = (int)Math.Round(ComputeEmScale(pen.GetOpacity() - 36f, state.GetScale())) - state.GetCompositeMode();
		}
		else
		{
			float size = state.GetFillRule() - state.GetLineJoin();
			num = (int)Math.Round(size * GetCharWidthFactor(state.GetAlpha()) / GetLineSpacing(state.GetScale()));
		}
		return num;
	}

	/// <summary>
	/// Writes the state's opacity with the advance position for the rotation. Any other rotation
	/// leaves opacity unchanged. Rotation 0 adds BlendMode lines to the rotation-180 value, and
	/// rotation 90 adds BlendMode lines to the rotation-270 value.
	/// </summary>
	public static void UpdateLabelAnchor(IGraphicsState2 state, IPenStyle pen)
	{
		switch (state.GetRotation())
		{
			case 0:
				state.SetOpacity(state.GetDashPhase() + (state.GetCompositeMode() + state.GetBlendMode()) * GetLineSpacing(state.GetScale()));
				break;
			case 90:
				state.SetOpacity(state.GetLeftMargin() + state.GetLineJoin() * GetCharWidthFactor(state.GetAlpha()) + state.GetBlendMode() * GetLineSpacing(state.GetScale()));
				break;
			case 180:
				state.SetOpacity(state.GetDashPhase() + state.GetCompositeMode() * GetLineSpacing(state.GetScale()));
				break;
			case 270:
				state.SetOpacity(state.GetLeftMargin() + state.GetLineJoin() * GetCharWidthFactor(state.GetAlpha()));
				break;
		}
	}

	/// <summary>
	/// At rotations 90 and 270, X shifts by three quarters of a line pitch, right or left.
	/// Rotations outside the four give X = 0. Example: scale 12 gives a pitch of 18 and a shift of
	/// 13.5. The origin's Y is kept.
	/// </summary>
	public static void AlignAnchorHorizontal(IGraphicsState2 state)
	{
		float x = 0f;
		if (state.GetRotation() == 0 || state.GetRotation() == 180)
		{
			x = state.GetCurrentPoint().X;
		}
		else if (state.GetRotation() == 90)
		{
			x = state.GetCurrentPoint().X + 0.75f * GetLineSpacing(state.GetScale());
		}
		else if (state.GetRotation() == 270)
		{
			x = state.GetCurrentPoint().X - 0.75f * GetLineSpacing(state.GetScale());
		}
		state.SetOrigin(new PointF(x, state.GetOrigin().Y));
	}

	/// <summary>
	/// Vertical counterpart of AlignAnchorHorizontal. Rotation 0 moves down by 0.75 pitch, 180
	/// moves up, and 90 or 270 keep the current Y. The origin's X is kept.
	/// </summary>
	public static void AlignAnchorVertical(IGraphicsState2 state)
	{
		float y = 0f;
		if (state.GetRotation() == 0)
		{
			y = state.GetCurrentPoint().Y + 0.75f * GetLineSpacing(state.GetScale());
		}
		else if (state.GetRotation() == 90 || state.GetRotation() == 270)
		{
			y = state.GetCurrentPoint().Y;
		}
		else if (state.GetRotation() == 180)
		{
			y = state.GetCurrentPoint().Y - 0.75f * GetLineSpacing(state.GetScale());
		}
		state.SetOrigin(new PointF(state.GetOrigin().X, y));
	}

	/// <summary>
	/// Returns false only when the translation has strictly passed the opacity value along the
	/// rotation's advance axis and direction. Equality, and any rotation outside the four, yield
	/// true.
	/// </summary>
	public static bool IsBeyondBoundary(IGraphicsState2 state)
	{
		bool result = true;
		switch (state.GetRotation())
		{
			case 0:
				if (state.GetTranslation().Y > state.GetOpacity())
				{
					return false;
				}
				return result;
			case 90:
				if (state.GetTranslation().X > state.GetOpacity())
				{
					return false;
				}
				return result;
			case 180:
				if (state.GetTranslation().Y < state.GetOpacity())
				{
					return false;
				}
				return result;
			case 270:
				if (state.GetTranslation().X < state.GetOpacity())
				{
					return false;
				}
				return result;
		}
		return result;
	}

	/// <summary>
	/// Layout mode 0, or mode 3 with a clip that is not visible, measures image height × scale. It
	/// allows a tolerance of 0.01 at rotations 0 and 180, and 1E-05 otherwise. Other modes measure
	/// width × scale with no tolerance. Example: Y 700 plus height 100 against a limit of 790
	/// exceeds it by 10, so the result is false.
	/// </summary>
	public static bool FitsWithinBounds(IImageData image, IGraphicsState2 state)
	{
		bool result = true;
		if (image.GetLayoutMode() == 0 || (image.GetLayoutMode() == 3 && !state.GetClip().IsVisible()))
		{
			if (state.GetRotation() == 0 || state.GetRotation() == 180)
			{
				if (state.GetTranslation().Y + image.GetHeight() * image.GetScale() - (state.GetClip().GetMiterLimit() - state.GetClip().GetOffsetX()) > 0.01f)
				{
					return false;
				}
			}
			else if (state.GetTranslation().X + image.GetHeight() * image.GetScale() - (state.GetClip().GetWidth() - state.GetClip().GetScale()) > 1E-05f)
			{
				return false;
			}
		}
		else if (state.GetRotation() == 0 || state.GetRotation() == 180)
		{
			if (state.GetTranslation().Y + image.GetWidth() * image.GetScale() > state.GetClip().GetMiterLimit() - state.GetClip().GetOffsetX())
			{
				return false;
			}
		}
		else if (state.GetTranslation().X + image.GetWidth() * image.GetScale() > state.GetClip().GetWidth() - state.GetClip().GetScale())
		{
			return false;
		}
		return result;
	}

	/// <summary>
	/// Returns true at once when the bottom edge stays within MiterLimit − OffsetX and the right
	/// edge stays within Width − Scale. Failing that, it returns true only if the height alone
	/// exceeds MiterLimit or the right edge exceeds the full clip width.
	/// </summary>
	public static bool IsOverflowing(IGraphicsContext graphics, IGraphicsState2 state)
	{
		PointF point = graphics.GetOrigin();
		if (!(point.Y + graphics.GetHeight() > state.GetClip().GetMiterLimit() - state.GetClip().GetOffsetX()))
		{
			point = graphics.GetOrigin();
			if (!(point.X + graphics.GetWidth() > state.GetClip().GetWidth() - state.GetClip().GetScale()))
			{
				return true;
			}
		}
		if (graphics.GetHeight() > state.GetClip().GetMiterLimit() || graphics.GetOrigin().X + graphics.GetWidth() > state.GetClip().GetWidth())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// At rotations 0 and 180, Y moves by ±distance from the translation and X is taken from the
	/// current point. Rotations 90 and 270 do the reverse. Other rotations set the translation to
	/// (0,0).
	/// </summary>
	public static void ShiftForRotation(IGraphicsState2 state, float distance)
	{
		// The pre-move translation is stored as skew before the translation is overwritten. The
		// other movers below do the same.
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = 0f;
		float y = 0f;
		switch (state.GetRotation())
		{
			case 0:
				y = state.GetTranslation().Y + distance;
				x = state.GetCurrentPoint().X;
				break;
			case 90:
				x = state.GetTranslation().X + distance;
				y = state.GetCurrentPoint().Y;
				break;
			case 180:
				y = state.GetTranslation().Y - distance;
				x = state.GetCurrentPoint().X;
				break;
			case 270:
				x = state.GetTranslation().X - distance;
				y = state.GetCurrentPoint().Y;
				break;
		}
		state.SetTranslation(new PointF(x, y));
	}

	/// <summary>
	/// Measures how far the translation has advanced past the current point in the rotation's
	/// direction, adds the bounds width, and compares the total with the clip width, inclusively.
	/// Example at rotation 0: 50 − 10 + 30 = 70 ≤ 80, so the result is true. Other rotations return
	/// false.
	/// </summary>
	public static bool ContainsRectangleRotated(IGraphicsState2 state, RectangleF bounds)
	{
		bool result = false;
		switch (state.GetRotation())
		{
			case 0:
				if (state.GetTranslation().X - state.GetCurrentPoint().X + (float)bounds.Width <= state.GetClipBounds().Width)
				{
					return true;
				}
				return result;
			case 90:
				if (state.GetCurrentPoint().Y - state.GetTranslation().Y + (float)bounds.Width <= state.GetClipBounds().Width)
				{
					return true;
				}
				return result;
			case 180:
				if (state.GetCurrentPoint().X - state.GetTranslation().X + (float)bounds.Width <= state.GetClipBounds().Width)
				{
					return true;
				}
				return result;
			case 270:
				if (state.GetTranslation().Y - state.GetCurrentPoint().Y + (float)bounds.Width <= state.GetClipBounds().Width)
				{
					return true;
				}
				return result;
		}
		return result;
	}

	/// <summary>
	/// Relative move of distance along Y (rotations 0 and 180) or X (90 and 270), with the sign by
	/// direction. Other rotations add zero but still record the skew.
	/// </summary>
	public static void OffsetPosition(IGraphicsState2 state, float distance)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = 0f;
		float y = 0f;
		switch (state.GetRotation())
		{
			case 0:
				y = distance;
				break;
			case 90:
				x = distance;
				break;
			case 180:
				y = 0f - distance;
				break;
			case 270:
				x = 0f - distance;
				break;
		}
		state.SetTranslation(new PointF(state.GetTranslation().X + x, state.GetTranslation().Y + y));
	}

	/// <summary>
	/// Snaps one coordinate back to the current point: X at rotations 0 and 180, Y at 90 and 270.
	/// The other coordinate, and both coordinates at any other rotation, keep the translation.
	/// </summary>
	public static void ResetOriginByRotation(IGraphicsState2 state)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = state.GetTranslation().X;
		float y = state.GetTranslation().Y;
		switch (state.GetRotation())
		{
			case 0:
				x = state.GetCurrentPoint().X;
				break;
			case 90:
				y = state.GetCurrentPoint().Y;
				break;
			case 180:
			{
				PointF pointF = state.GetCurrentPoint();
				x = pointF.X;
				break;
			}
			case 270:
				y = state.GetCurrentPoint().Y;
				break;
		}
		state.SetTranslation(new PointF(x, y));
	}

	/// <summary>
	/// Moves count character widths along X at rotations 0 and 180, or count line pitches along Y
	/// at 90 and 270. Rotation 90 moves toward smaller Y. Example: count 3 with alpha 10 moves 18.
	/// </summary>
	public static void MoveByDistance(IGraphicsState2 state, int count)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = 0f;
		float y = 0f;
		switch (state.GetRotation())
		{
			case 0:
				x += (float)count * GetCharWidthFactor(state.GetAlpha());
				break;
			case 90:
				y -= (float)count * GetLineSpacing(state.GetScale());
				break;
			case 180:
				x -= (float)count * GetCharWidthFactor(state.GetAlpha());
				break;
			case 270:
				y += (float)count * GetLineSpacing(state.GetScale());
				break;
		}
		state.SetTranslation(new PointF(state.GetTranslation().X + x, state.GetTranslation().Y + y));
	}

	/// <summary>
	/// Moves one unit opposite to MoveByDistance. MoveByDistance with count 1 followed by this
	/// method restores the translation, if alpha and scale are unchanged.
	/// </summary>
	public static void MoveByUnitAlongAxis(IGraphicsState2 state)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = 0f;
		float y = 0f;
		switch (state.GetRotation())
		{
			case 0:
				x -= GetCharWidthFactor(state.GetAlpha());
				break;
			case 90:
				y += GetLineSpacing(state.GetScale());
				break;
			case 180:
				x += GetCharWidthFactor(state.GetAlpha());
				break;
			case 270:
				y -= GetLineSpacing(state.GetScale());
				break;
		}
		state.SetTranslation(new PointF(state.GetTranslation().X + x, state.GetTranslation().Y + y));
	}

	/// <summary>
	/// Same directions as MoveByDistance but with a raw distance instead of character or line
	/// units.
	/// </summary>
	public static void MoveByStep(IGraphicsState2 state, float distance)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = 0f;
		float y = 0f;
		switch (state.GetRotation())
		{
			case 0:
				x += distance;
				break;
			case 90:
				y -= distance;
				break;
			case 180:
				x -= distance;
				break;
			case 270:
				y += distance;
				break;
		}
		state.SetTranslation(new PointF(state.GetTranslation().X + x, state.GetTranslation().Y + y));
	}

	/// <summary>
	/// Absolute placement of one coordinate, measured from a clip edge inward by distance. Rotation
	/// 270 sets Y to distance directly. Any other rotation keeps the translation.
	/// </summary>
	public static void ShiftCoordinateSet(IGraphicsState2 state, float distance)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = state.GetTranslation().X;
		float y = state.GetTranslation().Y;
		switch (state.GetRotation())
		{
			case 0:
				x = state.GetClip().GetScale() + distance;
				break;
			case 90:
				y = state.GetClip().GetMiterLimit() - state.GetClip().GetOffsetX() - distance;
				break;
			case 180:
				x = state.GetClip().GetWidth() - state.GetClip().GetScale() - distance;
				break;
			case 270:
				y = distance;
				break;
		}
		state.SetTranslation(new PointF(x, y));
	}

	/// <summary>
	/// Has the same effect on skew and translation as OffsetPosition for every rotation.
	/// </summary>
	public static void OffsetSignedOnAxis(IGraphicsState2 state, float distance)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = 0f;
		float y = 0f;
		switch (state.GetRotation())
		{
			case 0:
				y += distance;
				break;
			case 90:
				x += distance;
				break;
			case 180:
				y -= distance;
				break;
			case 270:
				x -= distance;
				break;
		}
		state.SetTranslation(new PointF(state.GetTranslation().X + x, state.GetTranslation().Y + y));
	}

	/// <summary>
	/// Absolute placement of one coordinate per rotation. Example at 270: clip width 600, clip
	/// scale 50 and left margin 40 give 600 − (50 + 10) = 540 minus distance.
	/// </summary>
	public static void AdjustLabelEnd(IGraphicsState2 state, float distance)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = state.GetTranslation().X;
		float y = state.GetTranslation().Y;
		switch (state.GetRotation())
		{
			case 0:
				y = state.GetClip().GetOffsetX() + state.GetCompositeMode() * GetLineSpacing(state.GetScale()) + distance;
				break;
			case 90:
				x = state.GetClip().GetScale() + distance;
				break;
			case 180:
				y = state.GetClip().GetMiterLimit() - state.GetCompositeMode() * GetLineSpacing(state.GetScale()) - distance;
				break;
			case 270:
				x = state.GetClip().GetWidth() - (state.GetClip().GetScale() + (state.GetClip().GetScale() - state.GetLeftMargin())) - distance;
				break;
		}
		state.SetTranslation(new PointF(x, y));
	}

	/// <summary>
	/// Matches AdjustLabelEnd at rotations 0 and 270. Rotation 90 adds CompositeMode lines.
	/// Rotation 180 measures from OffsetX plus (CompositeMode + BlendMode) lines, minus distance.
	/// </summary>
	public static void AdjustLabelStart(IGraphicsState2 state, float distance)
	{
		PointF point = state.GetTranslation();
		PointF point2 = state.GetTranslation();
		state.SetSkew(new PointF(point.X, point2.Y));
		float x = state.GetTranslation().X;
		float y = state.GetTranslation().Y;
		switch (state.GetRotation())
		{
			case 0:
				y = state.GetClip().GetOffsetX() + state.GetCompositeMode() * GetLineSpacing(state.GetScale()) + distance;
				break;
			case 90:
				x = state.GetClip().GetScale() + state.GetCompositeMode() * GetLineSpacing(state.GetScale()) + distance;
				break;
			case 180:
				y = state.GetClip().GetOffsetX() + (state.GetCompositeMode() + state.GetBlendMode()) * GetLineSpacing(state.GetScale()) - distance;
				break;
			case 270:
				x = state.GetClip().GetWidth() - (state.GetClip().GetScale() + (state.GetClip().GetScale() - state.GetLeftMargin())) - distance;
				break;
		}
		state.SetTranslation(new PointF(x, y));
	}

	/// <summary>
	/// Applies zoom times the text scales, then rotates by angle + 90. At angle 0 with unit
	/// factors, (x, y) maps to (loc.X + x, loc.Y + y). At angle 90 it maps to (loc.X + y, loc.Y −
	/// x), exactly, because the degree helpers return exact zeros.
	/// </summary>
	public static PointF ComputeRotatedPoint(PageViewport viewport, ITextStateSettings textState, float x, float y)
	{
		PointF point = viewport.GetLocation();
		float angle = textState.GetBlendMode().GetAngle();
		float num = viewport.GetZoom() * textState.GetBlendMode().GetScaleX();
		float num2 = viewport.GetZoom() * textState.GetBlendMode().GetScaleY();
		float resultY = point.Y + ScaleByCos(angle + 90f, x * num) + ScaleBySin(angle + 90f, y * num2);
		float resultX = point.X + ScaleBySin(angle + 90f, x * num) - ScaleByCos(angle + 90f, y * num2);
		return new PointF(resultX, resultY);
	}

	public static PointF ComputeRotatedPointNegativeY(PageViewport viewport, ITextStateSettings textState, float x, float y)
	{
		PointF point = viewport.GetLocation();
		float angle = textState.GetBlendMode().GetAngle();
		float num = viewport.GetZoom() * textState.GetBlendMode().GetScaleX();
		float num2 = viewport.GetZoom() * textState.GetBlendMode().GetScaleY();
		// Same as ComputeRotatedPoint with y negated.
		// At angle 0 and unit scales, (x, y) maps to (loc.X + x, loc.Y - y).
		float resultY = point.Y + ScaleByCos(angle + 90f, x * num) + ScaleBySin(angle + 90f, 0f - y * num2);
		float resultX = point.X + ScaleBySin(angle + 90f, x * num) + ScaleByCos(angle + 90f, y * num2);
		return new PointF(resultX, resultY);
	}

	/// <summary>
	/// Builds a thin strip 2 × 0.1 character widths across and length + 0.5 long. At rotations 0
	/// and 270 the strip sits at the far end of the bounds width; at 90 and 180 it sits at
	/// position. RectangleF.Contains includes the left and top edges but excludes the right and
	/// bottom. Any other rotation tests against the bounds copy.
	/// </summary>
	public static bool HitTestLeadingEdge(IGraphicsState2 state, RectangleF bounds, PointF position, float length, float extra)
	{
		RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		float num = 0.1f * GetCharWidthFactor(state.GetAlpha());
		length += 0.5f;
		switch (state.GetRotation())
		{
			case 0:
				rect.X = position.X + bounds.Width - num;
				rect.Y = position.Y;
				rect.Width = 2f * num;
				rect.Height = length;
				break;
			case 90:
				rect.X = position.X;
				rect.Y = position.Y - num;
				rect.Width = length;
				rect.Height = 2f * num;
				break;
			case 180:
				rect.X = position.X - num;
				rect.Y = position.Y;
				rect.Width = 2f * num;
				rect.Height = length;
				break;
			case 270:
			{
				rect.X = position.X;
				float y = position.Y;
				SizeF size = bounds.Size;
				rect.Y = y + size.Width - num;
				rect.Width = length;
				rect.Height = 2f * num;
				break;
			}
		}
		return rect.Contains(state.GetTranslation());
	}

	/// <summary>
	/// Same strip as HitTestLeadingEdge, but the half-width is 0.1 of the charWidth argument
	/// instead of being derived from the state's alpha.
	/// </summary>
	public static bool HitTestDirectionalEdge(IGraphicsState2 state, int direction, RectangleF bounds, PointF position, float length, float extra, float charWidth)
	{
		RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		charWidth = 0.1f * charWidth;
		length += 0.5f;
		switch (state.GetRotation())
		{
			case 0:
			{
				rect.X = position.X + bounds.Width - charWidth;
				rect.Y = position.Y;
				rect.Width = 2f * charWidth;
				rect.Height = length;
				break;
			}
			case 90:
			{
				rect.X = position.X;
				rect.Y = position.Y - charWidth;
				rect.Width = length;
				rect.Height = 2f * charWidth;
				break;
			}
			case 180:
			{
				rect.X = position.X - charWidth;
				rect.Y = position.Y;
				rect.Width = 2f * charWidth;
				rect.Height = length;
				break;
			}
			case 270:
			{
				rect.X = position.X;
				float y = position.Y;
				SizeF size = bounds.Size;
				rect.Y = y + size.Width - charWidth;
				rect.Width = length;
				rect.Height = 2f * charWidth;
				break;
			}
		}
		return rect.Contains(state.GetTranslation());
	}

	/// <summary>
	/// Strip length is length + 1. At rotations 90 and 180 the strip is placed a bounds width back
	/// from position instead of at it.
	/// </summary>
	public static bool HitTestTrailingEdge(IGraphicsState2 state, RectangleF bounds, PointF position, float length, float extra)
	{
		RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		float num = 0.1f * GetCharWidthFactor(state.GetAlpha());
		length += 1f;
		switch (state.GetRotation())
		{
			case 0:
				rect.X = position.X + bounds.Width - num;
				rect.Y = position.Y;
				rect.Width = 2f * num;
				rect.Height = length;
				break;
			case 90:
				rect.X = position.X;
				rect.Y = position.Y - bounds.Width - num;
				rect.Width = length;
				rect.Height = 2f * num;
				break;
			case 180:
				rect.X = position.X - bounds.Width - num;
				rect.Y = position.Y;
				rect.Width = 2f * num;
				rect.Height = length;
				break;
			case 270:
			{
				rect.X = position.X;
				float y = position.Y;
				SizeF size = bounds.Size;
				rect.Y = y + size.Width - num;
				rect.Width = length;
				rect.Height = 2f * num;
				break;
			}
		}
		return rect.Contains(state.GetTranslation());
	}

	/// <summary>
	/// Builds the same strips as HitTestTrailingEdge, but the placement is chosen by the direction
	/// argument instead of the state's rotation. A direction outside the four tests against the
	/// bounds copy.
	/// </summary>
	public static bool HitTestOppositeEdge(IGraphicsState2 state, int direction, RectangleF bounds, PointF position, float length, float extra, float charWidth)
	{
		RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		charWidth = 0.1f * charWidth;
		length += 1f;
		switch (direction)
		{
			case 0:
			{
				rect.X = position.X + bounds.Width - charWidth;
				rect.Y = position.Y;
				rect.Width = 2f * charWidth;
				rect.Height = length;
				break;
			}
			case 90:
			{
				rect.X = position.X;
				rect.Y = position.Y - bounds.Width - charWidth;
				rect.Width = length;
				rect.Height = 2f * charWidth;
				break;
			}
			case 180:
			{
				rect.X = position.X - bounds.Width - charWidth;
				rect.Y = position.Y;
				rect.Width = 2f * charWidth;
				rect.Height = length;
				break;
			}
			case 270:
			{
				rect.X = position.X;
				float y = position.Y;
				SizeF size = bounds.Size;
				rect.Y = y + size.Width - charWidth;
				rect.Width = length;
				rect.Height = 2f * charWidth;
				break;
			}
		}
		return rect.Contains(state.GetTranslation());
	}

	/// <summary>
	/// Shifts the translation's Y by offset. Rotation 90 also subtracts height and spacing. Any
	/// other rotation returns (0,0).
	/// </summary>
	public static PointF ComputeAnchorPoint(IGraphicsState2 state, float offset, float height, float spacing)
	{
		PointF result = default(PointF);
		switch (state.GetRotation())
		{
			case 0:
			{
				PointF pointF = state.GetTranslation();
				PointF pointF2 = state.GetTranslation();
				result = new PointF(pointF.X, pointF2.Y + offset);
				break;
			}
			case 90:
			{
				PointF point = state.GetTranslation();
				PointF point2 = state.GetTranslation();
				result = new PointF(point.X, point2.Y + offset - height - spacing);
				break;
			}
			case 180:
			{
				PointF pointF3 = state.GetTranslation();
				result = new PointF(pointF3.X, state.GetTranslation().Y + offset);
				break;
			}
			case 270:
			{
				PointF pointF4 = state.GetTranslation();
				PointF pointF5 = state.GetTranslation();
				result = new PointF(pointF4.X, pointF5.Y + offset);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the translation for the four rotations and PointF.Empty for any other.
	/// </summary>
	public static PointF ComputeBaseAnchor(IGraphicsState2 state, float offset, float height, float spacing)
	{
		PointF result = PointF.Empty;
		switch (state.GetRotation())
		{
			case 0:
			{
				PointF point = state.GetTranslation();
				PointF point2 = state.GetTranslation();
				result = new PointF(point.X, point2.Y);
				break;
			}
			case 90:
			{
				PointF pointF = state.GetTranslation();
				PointF pointF2 = state.GetTranslation();
				result = new PointF(pointF.X, pointF2.Y);
				break;
			}
			case 180:
			{
				PointF point3 = state.GetTranslation();
				result = new PointF(point3.X, state.GetTranslation().Y);
				break;
			}
			case 270:
			{
				PointF pointF3 = state.GetTranslation();
				PointF pointF4 = state.GetTranslation();
				result = new PointF(pointF3.X, pointF4.Y);
				break;
			}
		}
		return result;
	}

	public static RectangleF MakeRectangle(float x, float y, float width, float height)
	{
		RectangleF result = new RectangleF(x, y, width, height);
		return result;
	}

	/// <summary>
	/// Rotations 0 and 180 give the clip's DashOffset and every other rotation gives Opacity.
	/// GetTrailingCoordinate returns the other of the two values.
	/// </summary>
	public static float GetLeadingCoordinate(IGraphicsState2 state)
	{
		if (state.GetRotation() != 0)
		{
			if (state.GetRotation() == 180)
			{
				return state.GetClip().GetDashOffset();
			}
			return state.GetClip().GetOpacity();
		}
		return state.GetClip().GetDashOffset();
	}

	public static float GetTrailingCoordinate(IGraphicsState2 state)
	{
		if (state.GetRotation() != 0)
		{
			if (state.GetRotation() == 180)
			{
				return state.GetClip().GetOpacity();
			}
			return state.GetClip().GetDashOffset();
		}
		return state.GetClip().GetOpacity();
	}

	/// <summary>
	/// In layout mode 0: rotation 90 gives trailing − origin.X, 180 gives origin.X − leading, 270
	/// gives origin.X − trailing, and 0 or any other gives leading − origin.X. In other modes a
	/// visible clip measures trailing against origin.Y.
	/// </summary>
	public static float ComputeOffsetX(IGraphicsState2 state, IImageData image)
	{
		if (image.GetLayoutMode() == 0)
		{
			int num = state.GetRotation();
			if (num != 90)
			{
				switch (num)
				{
					default:
						return GetLeadingCoordinate(state) - image.GetOrigin().X;
					case 180:
					{
						PointF point = image.GetOrigin();
						return point.X - GetLeadingCoordinate(state);
					}
					case 270:
					{
						PointF point = image.GetOrigin();
						return point.X - GetTrailingCoordinate(state);
					}
				}
			}
			float num2 = GetTrailingCoordinate(state);
			PointF origin = image.GetOrigin();
			return num2 - origin.X;
		}
		if (state.GetClip().IsVisible())
		{
			return GetTrailingCoordinate(state) - image.GetOrigin().Y;
		}
		return GetLeadingCoordinate(state) - image.GetOrigin().X;
	}

	/// <summary>
	/// Mirror of ComputeOffsetX with leading and trailing swapped and Y in place of X. In non-zero
	/// layout modes a visible clip measures against origin.X.
	/// </summary>
	public static float ComputeOffsetY(IGraphicsState2 state, IImageData image)
	{
		if (image.GetLayoutMode() == 0)
		{
			int num = state.GetRotation();
			if (num != 90)
			{
				switch (num)
				{
					default:
						return GetTrailingCoordinate(state) - image.GetOrigin().Y;
					case 180:
					{
						PointF point = image.GetOrigin();
						return point.Y - GetTrailingCoordinate(state);
					}
					case 270:
					{
						PointF point = image.GetOrigin();
						return point.Y - GetLeadingCoordinate(state);
					}
				}
			}
			float num2 = GetLeadingCoordinate(state);
			PointF origin = image.GetOrigin();
			return num2 - origin.Y;
		}
		if (state.GetClip().IsVisible())
		{
			return GetLeadingCoordinate(state) - image.GetOrigin().X;
		}
		return GetTrailingCoordinate(state) - image.GetOrigin().Y;
	}

	/// <summary>
	/// Parameters are ordered x1, x2, y1, y2, unlike ComputeAngleChain's x1, y1, x2, y2. Example:
	/// (0, 3, 0, 4) gives 5.
	/// </summary>
	public static float ComputeDistanceChain(float x1, float x2, float y1, float y2)
	{
		float result = ComputeHypotenuse(x2 - x1, y2 - y1);
		return result;
	}

	public static float ComputeHypotenuse(float dx, float dy)
	{
		float result = (float)Math.Sqrt((float)Math.Pow(dx, 2.0) + (float)Math.Pow(dy, 2.0));
		return result;
	}

	public static float ComputeAngleChain(float x1, float y1, float x2, float y2)
	{
		float result = ComputeAngleDegrees(x2 - x1, y2 - y1);
		return result;
	}

	/// <summary>
	/// Atan of dy/dx loses the quadrant, so the result lies between −90 and 90. It is rounded to
	/// whole degrees, half to even. dx 0 with a nonzero dy gives ±90. Example: dx −1, dy 1 gives
	/// −45.
	/// </summary>
	public static float ComputeAngleDegrees(float dx, float dy)
	{
		float result = (int)Math.Round((double)(float)((float)Math.Atan((double)(dy / dx)) * 180f / (float)Math.PI));
		return result;
	}

	public static float ScaleBySin(float angle, float length)
	{
		float result = length * (float)SineDegrees(angle);
		return result;
	}

	/// <summary>
	/// Uses Math.Tan directly, without the exact-zero handling of the sine and cosine helpers.
	/// </summary>
	public static float ScaleByTan(float angle, float length)
	{
		float result = length * (float)Math.Tan((double)(angle * (float)Math.PI / 180f));
		return result;
	}

	public static float ScaleByCos(float angle, float length)
	{
		float result = length * (float)CosineDegrees(angle);
		return result;
	}

	/// <summary>
	/// At angle 0 the tangent is 0, so float division yields infinity for a nonzero length.
	/// </summary>
	public static float DivideByTan(float angle, float length)
	{
		float result = length / (float)Math.Tan((double)(angle * (float)Math.PI / 180f));
		return result;
	}

	/// <summary>
	/// Relative mode takes size as a percentage of reference. Otherwise size is millimetres
	/// converted to points. Each value is then a percentage of that size over divisor. Example: 50
	/// with 10 mm gives 50 × 28.35 / 100 ≈ 14.17 when divisor is 1.
	/// </summary>
	public static float[] ScaleValues(float[] values, float size, bool relative, float reference, float divisor)
	{
		float[] array = new float[values.Length];
		if (relative)
		{
			size = size * reference / 100f;
		}
		else
		{
			size = MillimetersToPoints(size);
		}
		for (int i = 0; i < values.Length; i++)
		{
			array[i] = values[i] * size / 100f / divisor;
		}
		return array;
	}

	public static float[] DivideArrayNonZero(float[] values, float divisor)
	{
		if (values != null)
		{
			float[] array = new float[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				// Zero entries become 1 and are not divided. Example: [0, 4] with divisor 2 gives
				// [1, 2]. A null input returns null.
				if (values[i] == 0f)
				{
					array[i] = 1f;
				}
				else
				{
					array[i] = values[i] / divisor;
				}
			}
			return array;
		}
		return null;
	}

	/// <summary>
	/// Example: 50 percent of the distance from (0,0) to (6,8) gives 5.
	/// </summary>
	public static float ComputePercentDistance(PointF start, PointF end, float percent)
	{
		float result = (float)(percent * ComputeDistance(start, end) / 100f);
		return result;
	}

	public static float ComputeDistance(PointF start, PointF end)
	{
		return (float)Math.Sqrt(Math.Pow(end.X - start.X, 2.0) + Math.Pow(end.Y - start.Y, 2.0));
	}

	/// <summary>
	/// Returns exact 0 at odd multiples of 90 degrees (90, −90, 270), where Math.Cos would leave a
	/// tiny residue.
	/// </summary>
	public static double CosineDegrees(float angle)
	{
		if (angle != 0f && (angle + 90f) % 180f == 0f)
		{
			return 0.0;
		}
		double result = Math.Cos((double)angle * Math.PI / 180.0);
		return result;
	}

	/// <summary>
	/// Returns exact 0 at every multiple of 180 degrees, including 0 and −180.
	/// </summary>
	public static double SineDegrees(float angle)
	{
		if (angle % 180f == 0f)
		{
			return 0.0;
		}
		double result = Math.Sin((double)angle * Math.PI / 180.0);
		return result;
	}
}
