/*
 * Holds a two-point linear gradient with a spread mode and a gamma setting, and turns it into a
 * bitmap fill. Render applies the optional transform to both points, makes them relative to the
 * target rectangle and projects them onto the gradient axis. It then draws a one-pixel-high strip
 * of the color stops with GDI+ and returns it as a PNG ImageFill2, whose rotation matrix lays the
 * strip back along the axis and whose tile wrap repeats it. Non-pad modes draw one period, while
 * pad mode draws the rectangle's whole projected length with solid end colors. CreateSegment
 * instead copies the settings into a LinearGradientSource.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class LinearGradientPaint : LayoutBase2
{
	/// <summary>
	/// Defaults to Pad spread with gamma correction off. The color setters throw
	/// ArgumentNullException, so null colors already fail here.
	/// </summary>
	internal LinearGradientPaint(PointF startPoint, PointF endPoint, ColorValue9 startColor, ColorValue9 endColor) : base(BrushKind.LinearGradient)
	{
		this.SetStartPoint(startPoint);
		this.SetEndPoint(endPoint);
		this.SetStartColor(startColor);
		this.SetEndColor(endColor);
		this.SetSpreadMode(SpreadMode.Pad);
		this.SetGammaCorrection(false);
	}

	internal PointF GetStartPoint()
	{
		return this.startPoint;
	}

	internal void SetStartPoint(PointF value)
	{
		this.startPoint = value;
	}

	internal PointF GetEndPoint()
	{
		return this.endPoint;
	}

	internal void SetEndPoint(PointF value)
	{
		this.endPoint = value;
	}

	internal ColorValue9 GetStartColor()
	{
		return this.startColor;
	}

	/// <summary>
	/// Rejecting null keeps startColor non-null after construction; CreateSegment reads the field
	/// directly without a check.
	/// </summary>
	internal void SetStartColor(ColorValue9 value)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringDecoder2.DecodeString(1581224150));
		}
		this.startColor = value;
	}

	internal ColorValue9 GetEndColor()
	{
		return this.endColor;
	}

	/// <summary>
	/// Same null rule as SetStartColor, for the end color.
	/// </summary>
	internal void SetEndColor(ColorValue9 value)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringDecoder2.DecodeString(1581224171));
		}
		this.endColor = value;
	}

	internal SpreadMode GetSpreadMode()
	{
		return this.spreadMode;
	}

	internal void SetSpreadMode(SpreadMode value)
	{
		this.spreadMode = value;
	}

	internal bool GetGammaCorrection()
	{
		return this.gammaCorrection;
	}

	internal void SetGammaCorrection(bool value)
	{
		this.gammaCorrection = value;
	}

	/// <summary>
	/// Builds a LinearGradientSource from fresh copies of both points and the same color objects,
	/// and copies runs, heights, widths, transform and wrap mode from the base. Only the scale
	/// changes: it is multiplied by diagonalScale, so scale 0.5 with diagonalScale 2 gives 1.
	/// </summary>
	internal LinearGradientSource CreateSegment(float diagonalScale)
	{
		PointF startPoint = this.GetStartPoint();
		PointF pointF = new PointF(startPoint.X, startPoint.Y);
		PointF pointF2 = this.GetEndPoint();
		PointF pointF3 = new PointF(pointF2.X, pointF2.Y);
		LinearGradientSource source = new LinearGradientSource(pointF, pointF3, this.startColor, this.endColor);
		source.SetRuns(this.GetRuns());
		source.SetHeights(this.GetHeights());
		source.SetWidths(this.GetWidths());
		source.SetTransform(this.GetTransform());
		source.SetWrapMode(this.GetWrapMode());
		source.SetScale(this.GetScale() * diagonalScale);
		return source;
	}

	/// <summary>
	/// Measures the anchor's bounds with a new BoundsCalculator2 and renders into that rectangle.
	/// </summary>
	internal ImageFill2 Render(AnchorPoint bounds)
	{
		return this.Render(new BoundsCalculator2().MeasureBounds(bounds.GetAnchor()));
	}

	internal ImageFill2 Render(RectangleF rectangle)
	{
		// Each run becomes a stop. Its color alpha is multiplied by GetScale() and truncated to
		// int, and its line width becomes the stop position; for example, alpha 200 with scale 0.5
		// gives 100.
		LineStyle3[] array = new LineStyle3[this.GetRuns().Length];
		int num = 0;
		for (;;)
		{
			int num2 = num;
			int num3 = array.Length;
			if (num2 >= num3)
			{
				break;
			}
			array[num] = new LineStyle3(ColorValue9.FromArgb((int)(this.GetRuns()[num].GetLineCap().GetAlpha() * this.GetScale()), this.GetRuns()[num].GetLineCap().GetRed(), this.GetRuns()[num].GetLineCap().GetGreen(), this.GetRuns()[num].GetLineCap().GetBlue()), this.GetRuns()[num].GetLineWidth());
			num++;
		}
		// Local frame of the target's size at the origin; pad mode measures the strip against its
		// corners.
		RectangleF rectangleF = new RectangleF(0f, 0f, rectangle.Width, rectangle.Height);
		PointF pointF = this.GetStartPoint();
		PointF pointF2 = this.GetEndPoint();
		bool flag = this.GetTransform() != null;
		if (flag)
		{
			pointF = this.GetTransform().TransformPoint(this.GetStartPoint());
			pointF2 = this.GetTransform().TransformPoint(this.GetEndPoint());
		}
		// The strip is built in local space, so the points are made relative to the rectangle's
		// top-left; that offset is added back in the fill transform.
		pointF = new PointF(pointF.X - rectangle.X, pointF.Y - rectangle.Y);
		pointF2 = new PointF(pointF2.X - rectangle.X, pointF2.Y - rectangle.Y);
		// Axis angle from the slope, in (-π/2, π/2); a vertical axis divides by zero and gives
		// ±π/2. Atan loses the quadrant, so an axis running leftward gets a direction opposite to
		// it and num7 ends up below num5.
		float num4 = (float)Math.Atan((double)((pointF2.Y - pointF.Y) / (pointF2.X - pointF.X)));
		// num5 and num7 are start and end projected onto the rotated axis, num6 is the start's
		// offset across it. For start (0,0) and end (10,10): angle π/4, num5 0, num7 ≈ 14.14, num6
		// 0.
		float num5 = (float)(pointF.X * Math.Cos((double)num4) + pointF.Y * Math.Sin((double)num4));
		float num6 = (float)(-pointF.X * Math.Sin((double)num4) + pointF.Y * Math.Cos((double)num4));
		float num7 = (float)(pointF2.X * Math.Cos((double)num4) + pointF2.Y * Math.Sin((double)num4));
		ImageFill2 result = null;
		// Any spread mode other than Pad draws exactly one period of the gradient and lets the
		// fill tile it.
		bool flag2 = this.GetSpreadMode() != SpreadMode.Pad;
		if (flag2)
		{
			// One period is as long as the projected start-to-end distance and one pixel high.
			// That width is negative when num7 < num5, so its absolute value sizes the image.
			rectangleF = RectangleF.FromLTRB(0f, 0f, num7 - num5, 1f);
			ManagedImage image = new ManagedImage((int)Math.Ceiling((double)Math.Abs(rectangleF.Width)), (int)Math.Ceiling((double)rectangleF.Height));
			using (GraphicsContext2 context = new GraphicsContext2(image))
			{
				using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new PointF(-1f, 0f), new PointF(rectangleF.Width - 1f, 1f), Color.Red, Color.Blue))
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						ColorBlend colorBlend = new ColorBlend(array.Length);
						int num9 = 0;
						for (;;)
						{
							int num10 = num9;
							int num11 = array.Length;
							if (num10 >= num11)
							{
								break;
							}
							// Positions come straight from the run widths, and GDI+ expects them
							// ascending from 0 to 1.
							colorBlend.Colors[num9] = array[num9].GetLineCap().ToDrawingColor();
							colorBlend.Positions[num9] = array[num9].GetLineWidth();
							num9++;
						}
						linearGradientBrush.InterpolationColors = colorBlend;
						linearGradientBrush.GammaCorrection = this.GetGammaCorrection();
						// The first and last colors are painted as solid one-pixel columns just
						// before and just after the gradient span.
						using (SolidBrush startBrush = new SolidBrush(linearGradientBrush.InterpolationColors.Colors[0]))
						{
							context.GetGraphics().FillRectangle(startBrush, -1f, 0f, 1f, rectangleF.Height);
						}
						using (SolidBrush endBrush = new SolidBrush(linearGradientBrush.InterpolationColors.Colors[linearGradientBrush.InterpolationColors.Colors.Length - 1]))
						{
							context.GetGraphics().FillRectangle(endBrush, (float)Math.Abs(rectangleF.Width), 0f, 1f, rectangleF.Height);
						}
						context.GetGraphics().FillRectangle(linearGradientBrush, 0f, 0f, (float)Math.Abs(rectangleF.Width), rectangleF.Height);
						result = new ImageFill2(image.GetBitmap());
						result.SetImageFormat(ImageFormat.Png);
						// Rotation lays the strip back on the axis; the translation moves it to
						// the lower projected end plus the rectangle's top-left, with num6 placing
						// it across the axis.
						result.SetTransform(new TransformMatrix4((float)Math.Cos((double)num4), (float)Math.Sin((double)num4), -(float)Math.Sin((double)num4), (float)Math.Cos((double)num4), 0f, 0f));
						result.GetTransform().Translate(Math.Min(num5, num7) + (float)rectangle.Left, num6 + (float)rectangle.Top);
						result.SetScale(this.GetScale());
						result.SetWrapMode(WrapMode.Tile);
						bool flag3 = this.GetSpreadMode() == SpreadMode.Reflect;
						if (flag3)
						{
							// Reflect mirrors every other copy of the tile. Other modes
							// tile plainly here.
							result.SetWrapMode(WrapMode.TileFlipX);
						}
					}
				}
			}
		}
		else
		{
			// pointF3 is perpendicular to the axis direction d. The two line equations below pass
			// through start and end at right angles to the axis and evaluate to -d·(p − point), so
			// they are negative toward the end side and scale with distance times axis length.
			PointF pointF3 = new PointF(-(pointF.Y - pointF2.Y), pointF.X - pointF2.X);
			float num12 = pointF3.Y;
			float num13 = -pointF3.X;
			float num14 = pointF3.X * pointF.Y - pointF3.Y * pointF.X;
			float num15 = pointF3.Y;
			float num16 = -pointF3.X;
			float num17 = pointF3.X * pointF2.Y - pointF3.Y * pointF2.X;
			// Evaluating the end line at the start gives the squared axis length, so num18 is 1
			// for distinct points and num19 is −1. They select the outer side of each line.
			int num18 = Math.Sign(num15 * pointF.X + num16 * pointF.Y + num17);
			int num19 = -num18;
			PointF[] array2 = LinearGradientPaint.GetCorners(rectangleF);
			float num20 = 0f;
			float num21 = 0f;
			PointF[] array3 = array2;
			// num20 ends as the largest distance of any corner lying before the start line, and
			// num21 as the largest distance beyond the end line. These are the pad lengths each
			// side needs.
			for (int i = 0; i < array3.Length; i++)
			{
				PointF pointF4 = array3[i];
				bool flag4 = Math.Sign(num12 * pointF4.X + num13 * pointF4.Y + num14) * num18 > 0;
				if (flag4)
				{
					num20 = (float)Math.Max((double)num20, (double)Math.Abs(num12 * pointF4.X + num13 * pointF4.Y + num14) / Math.Sqrt((double)(num12 * num12 + num13 * num13)));
				}
				bool flag5 = Math.Sign(num15 * pointF4.X + num16 * pointF4.Y + num17) * num19 > 0;
				if (flag5)
				{
					num21 = (float)Math.Max((double)num21, (double)Math.Abs(num15 * pointF4.X + num16 * pointF4.Y + num17) / Math.Sqrt((double)(num15 * num15 + num16 * num16)));
				}
			}
			// If no corner lies before the start line, the start is outside the rectangle, so
			// num20 becomes minus the smallest corner distance and shortens the strip. A corner
			// exactly on the line also lands here and yields 0.
			bool flag6 = num20.Equals(0f);
			if (flag6)
			{
				num20 = float.MinValue;
				PointF[] array4 = array2;
				for (int j = 0; j < array4.Length; j++)
				{
					PointF pointF5 = array4[j];
					bool flag7 = Math.Sign(num12 * pointF5.X + num13 * pointF5.Y + num14) * num18 <= 0;
					if (flag7)
					{
						num20 = (float)Math.Max((double)num20, -Math.Abs(num12 * pointF5.X + num13 * pointF5.Y + num14) / Math.Sqrt((double)(num12 * num12 + num13 * num13)));
					}
				}
			}
			// Same fallback for the end side.
			bool flag8 = num21.Equals(0f);
			if (flag8)
			{
				num21 = float.MinValue;
				PointF[] array5 = array2;
				for (int k = 0; k < array5.Length; k++)
				{
					PointF pointF6 = array5[k];
					bool flag9 = Math.Sign(num15 * pointF6.X + num16 * pointF6.Y + num17) * num19 <= 0;
					if (flag9)
					{
						num21 = (float)Math.Max((double)num21, -Math.Abs(num15 * pointF6.X + num16 * pointF6.Y + num17) / Math.Sqrt((double)(num15 * num15 + num16 * num16)));
					}
				}
			}
			// Strip length is the rectangle's projection onto the axis. A 100×50 rectangle with
			// start (0,25) and end (100,25) gives 0 + 100 + 0 = 100.
			rectangleF = RectangleF.FromLTRB(0f, 0f, num20 + Math.Abs(num5 - num7) + num21, 1f);
			// num22 is a horizontal stretch factor. It is negative for a negative angle and ten
			// times larger when the strip has fewer pixels than stops; for example, width 3 with 5
			// stops draws 30 pixels.
			float num22 = 1f;
			bool flag10 = num4 < 0f;
			if (flag10)
			{
				num22 = -1f;
			}
			bool flag11 = rectangleF.Width < (float)array.Length;
			if (flag11)
			{
				num22 *= 10f;
			}
			rectangleF = RectangleF.FromLTRB(0f, 0f, rectangleF.Width * Math.Abs(num22), 1f);
			ManagedImage image2 = new ManagedImage((int)Math.Ceiling((double)rectangleF.Width), (int)Math.Ceiling((double)rectangleF.Height));
			using (GraphicsContext2 context2 = new GraphicsContext2(image2))
			{
				using (LinearGradientBrush linearGradientBrush2 = new LinearGradientBrush(new PointF(Math.Min(num5 * num22, num7 * num22), 0f), new PointF(Math.Max(num5 * num22, num7 * num22), rectangleF.Height), Color.Red, Color.Blue))
				{
					using (MemoryStream memoryStream2 = new MemoryStream())
					{
						// When the direction is flipped, the stops are reversed and mirrored so
						// they still run from the lower coordinate. Positions 0, 0.3, 1 become 0,
						// 0.7, 1, with the color order reversed.
						bool flag12 = num22 < 0f || num5 > num7;
						if (flag12)
						{
							List<LineStyle3> list = new List<LineStyle3>();
							for (int l = array.Length - 1; l >= 0; l--)
							{
								list.Add(new LineStyle3(array[l].GetLineCap(), 1f - array[l].GetLineWidth()));
							}
							array = list.ToArray();
						}
						ColorBlend colorBlend2 = new ColorBlend(array.Length);
						int num23 = 0;
						for (;;)
						{
							int num24 = num23;
							int num25 = array.Length;
							if (num24 >= num25)
							{
								break;
							}
							colorBlend2.Colors[num23] = array[num23].GetLineCap().ToDrawingColor();
							colorBlend2.Positions[num23] = array[num23].GetLineWidth();
							num23++;
						}
						linearGradientBrush2.InterpolationColors = colorBlend2;
						linearGradientBrush2.GammaCorrection = this.GetGammaCorrection();
						// The gradient covers only the span between the scaled projections. The
						// first and last colors fill the pad areas to its left and right.
						context2.GetGraphics().FillRectangle(linearGradientBrush2, Math.Min(num5 * num22, num7 * num22), 0f, Math.Max(num5 * num22, num7 * num22) - Math.Min(num5 * num22, num7 * num22), rectangleF.Height);
						using (SolidBrush padStartBrush = new SolidBrush(colorBlend2.Colors[0]))
						{
							context2.GetGraphics().FillRectangle(padStartBrush, 0f, 0f, Math.Min(num5 * num22, num7 * num22), rectangleF.Height);
						}
						using (SolidBrush padEndBrush = new SolidBrush(colorBlend2.Colors[colorBlend2.Colors.Length - 1]))
						{
							context2.GetGraphics().FillRectangle(padEndBrush, Math.Max(num5 * num22, num7 * num22), 0f, rectangleF.Width - Math.Max(num5 * num22, num7 * num22), rectangleF.Height);
						}
						result = new ImageFill2(image2.GetBitmap());
						result.SetImageFormat(ImageFormat.Png);
						// Rotates back onto the axis with the rectangle origin as the offset,
						// shifted by half a unit divided by num22.
						result.SetTransform(new TransformMatrix4((float)Math.Cos((double)num4), (float)Math.Sin((double)num4), -(float)Math.Sin((double)num4), (float)Math.Cos((double)num4), (float)rectangle.X - 0.5f / num22, (float)rectangle.Y));
						// The prepended x scale undoes num22 and widens the strip slightly: with
						// num22 1 and width 100 it is 101.5 / 100 = 1.015.
						result.GetTransform().Scale(1f / num22 * ((float)rectangle.Width + 1.5f / num22) / (float)rectangle.Width, 1f, MatrixOrder.Prepend);
						result.SetScale(this.GetScale());
						result.SetWrapMode(WrapMode.Tile);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Corner order does not matter, since callers only take maxima over these points.
	/// </summary>
	private static PointF[] GetCorners(RectangleF rect)
	{
		return new PointF[]
		{
			new PointF(rect.Left, rect.Top),
			new PointF(rect.Left, rect.Bottom),
			new PointF(rect.Right, rect.Top),
			new PointF(rect.Right, rect.Bottom)
		};
	}

	/// <summary>
	/// PointF is a struct, so GetStartPoint and GetEndPoint return copies; a change only takes
	/// effect through the setters.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PointF startPoint;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PointF endPoint;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SpreadMode spreadMode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool gammaCorrection;

	private ColorValue9 startColor;

	private ColorValue9 endColor;
}
