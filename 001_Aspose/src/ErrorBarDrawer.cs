/*
 * Draws chart error bars, works out their value ranges and offers a few chart-title drawing
 * helpers. DrawErrorBars walks each point of an error-bar set, clips the start and end of each
 * segment to the plot area and draws the minus and plus sides with optional caps, along Y or along
 * X. ComputeValueRange turns the configured mode into lower and upper values, going through linear
 * space when the scale asks for it. RemoveOutOfRangePoints drops axis labels that fall outside the
 * scale's bounds, together with the matching series points. The other helpers resolve label
 * colours, build an eight-corner box outline and draw lines across text.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Holds no state; every member is static and works only on its arguments.
/// </summary>
internal struct ErrorBarDrawer
{
	/// <summary>
	/// For each point in vfw it draws up to two sides, plus and minus, chosen by the alignment
	/// vgc(). Each side is clipped to plotArea, and when vgh() is true a cap is drawn at a side's
	/// end if that end lies inside the plot area.
	/// </summary>
	internal static void DrawErrorBars(RenderContext context, DataLabel errorBar, ChartType2 chartType, Rectangle plotArea)
	{
		float startX;
		float startY;
		float endX;
		float endY;
		float minusLength;
		float plusLength;
		int capSize;
		// An empty plot area or a null error bar draws nothing.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && errorBar != null)
		{
			errorBar.apjj();
			for (int i = 0; i < errorBar.vfw.Count; i++)
			{
				DataPoint2 point = (DataPoint2)errorBar.vfw[i];
				PointF location = point.brsx;
				minusLength = point.brsy;
				plusLength = point.brsz;
				// A point with a NaN length, an empty location or alignment None is skipped, and
				// the later points still draw.
				if (float.IsNaN(minusLength) || float.IsNaN(plusLength) || location.IsEmpty || errorBar.vgc() == Alignment.None)
				{
					continue;
				}
				capSize = GetCapSize(errorBar);
				// flag picks the direction: true draws along Y and false along X. Collapsible
				// chart kinds are always drawn along X.
				bool flag = errorBar.vgg();
				if (AxisTickCalculator.IsCollapsibleKind(chartType))
				{
					flag = false;
				}
				startX = location.X;
				startY = location.Y;
				if (flag)
				{
					// Along Y, a point whose X lies outside the plot area is skipped. Its start Y
					// is clamped into the area, so the segment starts at the edge.
					if (startX < (float)plotArea.Left || startX > (float)plotArea.Right)
					{
						continue;
					}
					if (startY < (float)plotArea.Top)
					{
						startY = plotArea.Top;
					}
					if (startY > (float)plotArea.Bottom)
					{
						startY = plotArea.Bottom;
					}
					if (errorBar.vgc() == Alignment.Both || errorBar.vgc() == Alignment.Small)
					{
						endX = location.X;
						// The plus end lies at Y minus plusLength: Y 100 with plusLength 30 ends
						// at 70, which is then clamped to the top edge if it lies above it.
						endY = location.Y - plusLength;
						if (endY < (float)plotArea.Top)
						{
							endY = plotArea.Top;
						}
						if (endY > (float)plotArea.Bottom)
						{
							endY = plotArea.Bottom;
						}
						// A zero length draws no segment, but a cap can still be drawn at the
						// point itself.
						if (plusLength != 0f)
						{
							((FillFormat3)(object)errorBar.vfx()).aohy(startX, startY, endX, endY);
						}
						// The cap is tested against the unclamped end, so a bar cut off by the
						// plot edge gets no cap. The cap spans capSize on each side, across the
						// bar.
						if (errorBar.vgh() && location.Y - plusLength >= (float)plotArea.Top && location.Y - plusLength <= (float)plotArea.Bottom)
						{
							((FillFormat3)(object)errorBar.vfx()).aohy(location.X - capSize, location.Y - plusLength, location.X + capSize, location.Y - plusLength);
						}
					}
					// Only Both and Large go on to draw the minus side, which ends at Y plus
					// minusLength.
					if (errorBar.vgc() != Alignment.Both && errorBar.vgc() != Alignment.Large)
					{
						continue;
					}
					endX = location.X;
					endY = location.Y + minusLength;
					if (endY < (float)plotArea.Top)
					{
						endY = plotArea.Top;
					}
					if (endY > (float)plotArea.Bottom)
					{
						endY = plotArea.Bottom;
					}
					if (minusLength != 0f)
					{
						((FillFormat3)(object)errorBar.vfx()).aohy(startX, startY, endX, endY);
					}
					if (errorBar.vgh() && location.Y + minusLength >= (float)plotArea.Top && location.Y + minusLength <= (float)plotArea.Bottom)
					{
						((FillFormat3)(object)errorBar.vfx()).aohy(location.X - capSize, location.Y + minusLength, location.X + capSize, location.Y + minusLength);
					}
					continue;
				}
				// Along X, the start X is clamped into the plot area, and the point is dropped
				// only when its Y lies outside the area.
				if (startX < (float)plotArea.Left)
				{
					startX = plotArea.Left;
				}
				if (startX > (float)plotArea.Right)
				{
					startX = plotArea.Right;
				}
				if (!(startY < (float)plotArea.Top) && !(startY > (float)plotArea.Bottom))
				{
					if (errorBar.vgc() == Alignment.Both || errorBar.vgc() == Alignment.Small)
					{
						// Here the plus side runs to X plus plusLength and the minus side to X
						// minus minusLength, and the caps are vertical.
						endX = location.X + plusLength;
						endY = location.Y;
						if (endX < (float)plotArea.Left)
						{
							endX = plotArea.Left;
						}
						if (endX > (float)plotArea.Right)
						{
							endX = plotArea.Right;
						}
						if (plusLength != 0f)
						{
							((FillFormat3)(object)errorBar.vfx()).aohy(startX, startY, endX, endY);
						}
						if (errorBar.vgh() && location.X + plusLength >= (float)plotArea.Left && location.X + plusLength <= (float)plotArea.Right)
						{
							((FillFormat3)(object)errorBar.vfx()).aohy(location.X + plusLength, location.Y - capSize, location.X + plusLength, location.Y + capSize);
						}
					}
					if (errorBar.vgc() != Alignment.Both && errorBar.vgc() != Alignment.Large)
					{
						continue;
					}
					endX = location.X - minusLength;
					endY = location.Y;
					if (endX < (float)plotArea.Left)
					{
						endX = plotArea.Left;
					}
					if (endX > (float)plotArea.Right)
					{
						endX = plotArea.Right;
					}
					if (minusLength != 0f)
					{
						((FillFormat3)(object)errorBar.vfx()).aohy(startX, startY, endX, endY);
					}
					if (errorBar.vgh() && location.X - minusLength >= (float)plotArea.Left && location.X - minusLength <= (float)plotArea.Right)
					{
						((FillFormat3)(object)errorBar.vfx()).aohy(location.X - minusLength, location.Y - capSize, location.X - minusLength, location.Y + capSize);
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes the bounds for one value into lowerValue and upperValue according to the mode vgf().
	/// A mode not listed leaves both untouched.
	/// </summary>
	internal static void ComputeValueRange(ChartAxisScale scale, DataLabel errorBar, double value, int index, DataPointCollection points, int pointIndex, ref double lowerValue, ref double upperValue)
	{
		LabelValueMode mode;
		double amount;
		// Without bskp() the outputs are the amounts themselves, not end values. FixedValue gives
		// vgb() on both sides, and Percentage gives vgb() percent of value, so 10 with a value of
		// 50 gives 5.
		if (!scale.bskp())
		{
			mode = errorBar.vgf();
			switch (mode)
			{
			case LabelValueMode.FixedValue:
				lowerValue = errorBar.vgb();
				upperValue = lowerValue;
				break;
			case LabelValueMode.Percentage:
				lowerValue = errorBar.vgb() * value / 100.0;
				upperValue = lowerValue;
				break;
			case LabelValueMode.StandardDeviation:
				// StandardDeviation reads separate lower and upper amounts from vgd() and vge() at
				// index, and uses 0 when that list is too short.
				amount = ((errorBar.vgd().Count > index) ? errorBar.vfx(errorBar.vgd()[index]) : 0.0);
				lowerValue = amount;
				amount = ((errorBar.vge().Count > index) ? errorBar.vfx(errorBar.vge()[index]) : 0.0);
				upperValue = amount;
				break;
			case LabelValueMode.Custom:
				lowerValue = errorBar.apjk(points, pointIndex);
				upperValue = lowerValue;
				break;
			default:
				return;
			}
			return;
		}
		// With bskp() the value goes through ToLinearValue, the amount is subtracted and added in
		// that space, and each end goes back through ToLogValue, so the outputs are end positions.
		// Percentage here is taken of the linear value.
		double linearValue = scale.ToLinearValue(value);
		mode = errorBar.vgf();
		switch (mode)
		{
		case LabelValueMode.FixedValue:
			lowerValue = scale.ToLogValue(linearValue - errorBar.vgb());
			upperValue = scale.ToLogValue(linearValue + errorBar.vgb());
			break;
		case LabelValueMode.Percentage:
		{
			double delta = errorBar.vgb() * linearValue / 100.0;
			lowerValue = scale.ToLogValue(linearValue - delta);
			upperValue = scale.ToLogValue(linearValue + delta);
			break;
		}
		case LabelValueMode.StandardDeviation:
			amount = ((errorBar.vgd().Count > index) ? errorBar.vfx(errorBar.vgd()[index]) : 0.0);
			lowerValue = scale.ToLogValue(linearValue - amount);
			amount = ((errorBar.vge().Count > index) ? errorBar.vfx(errorBar.vge()[index]) : 0.0);
			upperValue = scale.ToLogValue(linearValue + amount);
			break;
		case LabelValueMode.Custom:
		{
			double delta2 = errorBar.apjk(points, pointIndex);
			lowerValue = scale.ToLogValue(linearValue - delta2);
			upperValue = scale.ToLogValue(linearValue + delta2);
			break;
		}
		}
		// An end that maps to infinity falls back to the original value, which collapses that side
		// of the bar.
		if (double.IsInfinity(lowerValue))
		{
			lowerValue = value;
		}
		if (double.IsInfinity(upperValue))
		{
			upperValue = value;
		}
	}

	/// <summary>
	/// Derives the cap half-width from vfx().bgxj(): at most 2 gives 3, up to 4 gives the value
	/// plus one truncated (3.5 gives 4), and above that the value truncated (6.7 gives 6).
	/// </summary>
	private static int GetCapSize(DataLabel errorBar)
	{
		if (errorBar.vfx().bgxj() <= 2.0)
		{
			return 3;
		}
		if (errorBar.vfx().bgxj() <= 4.0)
		{
			return (int)(errorBar.vfx().bgxj() + 1.0);
		}
		return (int)errorBar.vfx().bgxj();
	}

	/// <summary>
	/// Runs only when all of these hold: the scale is a ValueAxisTickLabel, both lists are
	/// non-empty, bslf() and bslg() are not both set, and the date scale is usable.
	/// </summary>
	internal static void RemoveOutOfRangePoints(ChartAxisScale scale, ArrayList labels, FormatConditionList seriesList)
	{
		if (scale.bskl() != AxisKind.ValueAxisTickLabel || labels.Count <= 0 || seriesList.Count <= 0 || (scale.bslf() && scale.bslg()) || !AxisTickCalculator.CanUseDateScale(scale))
		{
			return;
		}
		for (int i = 0; i < labels.Count; i++)
		{
			// Each label's abdv() is converted to an integer. Without bslf(), a label is removed
			// when it exceeds bskw() by more than 30, so with bskw() 100, 131 goes and 130 stays.
			// Without bslg(), a label below bsla() is removed.
			AxisTickCalculator.TryConvertToInt(((ChildNode2)labels[i]).abdv(), scale.GetBaseObject().IsEnabledFlag(), out var number);
			if (!scale.bslf() && number - 30 > scale.bskw())
			{
				// The point at the same index is removed from the series, so series points stay
				// paired with labels.
				RemoveSeriesPoint(seriesList, i);
				labels.RemoveAt(i);
				// Stepping i back makes the loop revisit the slot the next label shifts into.
				i--;
			}
			if (!scale.bslg() && number < scale.bsla())
			{
				RemoveSeriesPoint(seriesList, i);
				labels.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Removes the point at pointIndex from each series in the list.
	/// </summary>
	[BoolFlag(true)]
	private static void RemoveSeriesPoint(FormatConditionList seriesList, int pointIndex)
	{
		for (int i = 0; i < seriesList.Count; i++)
		{
			ChartSeriesNode series = seriesList.GetConditionAt(i);
			// Series whose aqhk() is true are left alone.
			if (!series.aqhk())
			{
				DataPointCollection points = series.GetSeriesCollection();
				// A point is removed only when pointIndex is below Count - 1, so the last point of
				// a series is never removed: with 5 points, only indexes 0 to 3 can go.
				if (points.Count - 1 > pointIndex)
				{
					points.RemoveAt(pointIndex);
				}
			}
		}
	}

	/// <summary>
	/// Only stacked titles resolve a colour. Each element kind reads its format from a different
	/// member of the chart's cbxn(), and a missing format or any other kind gives Color.Empty.
	/// </summary>
	internal static Color ResolveLabelColor(ChartTitle title, ChartLabelElement element)
	{
		if (title.IsStackedType())
		{
			Chart chart = title.GetTargetChart();
			Workbook workbook = title.GetTargetChart().Worksheet.Workbook;
			ShapeFormat2 format;
			switch (element.GetLabelType())
			{
			case ElementKind2.MarkerBackground:
				format = title.GetTargetChart().cbxn().sid().bvqe();
				return format?.blae.bpzu.bfar(workbook, chart) ?? Color.Empty;
			case ElementKind2.MarkerForeground:
				format = title.GetTargetChart().cbxn().shi().bvqe();
				return format?.blae.bpzu.bfar(workbook, chart) ?? Color.Empty;
			case ElementKind2.Series:
				format = title.GetTargetChart().cbxn().shk().bvqe();
				return format?.blae.bpzu.bfar(workbook, chart) ?? Color.Empty;
			case ElementKind2.Area:
				format = title.GetTargetChart().cbxn().shh().bvqe();
				return format?.blae.bpzu.bfar(workbook, chart) ?? Color.Empty;
			case ElementKind2.Bar:
				format = title.GetTargetChart().cbxn().shq().bvqe();
				return format?.blae.bpzu.bfar(workbook, chart) ?? Color.Empty;
			case ElementKind2.Pie:
				format = title.GetTargetChart().cbxn().sif().bvqe();
				return format?.blae.bpzu.bfar(workbook, chart) ?? Color.Empty;
			}
		}
		return Color.Empty;
	}

	/// <summary>
	/// Does the same colour lookup for a format the caller already holds; a null format gives
	/// Color.Empty.
	/// </summary>
	internal static Color ResolveColorFromFormat(ChartTitle title, ShapeFormat2 format)
	{
		if (format == null)
		{
			return Color.Empty;
		}
		Chart chart = title.GetTargetChart();
		Workbook workbook = title.GetTargetChart().Worksheet.Workbook;
		return format.blae.bpzu.bfar(workbook, chart);
	}

	/// <summary>
	/// Builds an eight-corner box from the header text's metrics. Points 0 to 3 form the base face,
	/// and 4 to 7 repeat their X values raised by alqx().
	/// </summary>
	internal static PointF[] BuildShapePoints(ChartTitle title)
	{
		// The depth offsets are alqw() times the sine of the rotation modulo 180 and of the gap,
		// both in degrees; alqw() 10 with rotation 30 gives depthX 5.
		float depthX = title.GetHeaderText().alqw() * (float)Math.Sin((double)(title.GetRotation() % 180) * Math.PI / 180.0);
		float depthY = title.GetHeaderText().alqw() * (float)Math.Sin((double)title.GetGap() * Math.PI / 180.0);
		PointF[] points = new PointF[8];
		DrawingUtils.ProcessPoints(points);
		float centerX = title.GetHeaderText().alqy();
		float centerY = title.GetHeaderText().alqu();
		PointF center = new PointF(centerX, centerY);
		// Below 180 the back edge shifts right by depthX, otherwise left. Either way, the face
		// width plus the depth is centred on alqy().
		if (title.GetRotation() < 180)
		{
			points[0].X = center.X - (title.GetHeaderText().alqv() + depthX) / 2f;
			points[1].X = points[0].X + title.GetHeaderText().alqv();
			points[2].X = points[1].X + depthX;
			points[3].X = points[0].X + depthX;
		}
		else
		{
			points[0].X = center.X - (title.GetHeaderText().alqv() - depthX) / 2f;
			points[1].X = points[0].X + title.GetHeaderText().alqv();
			points[2].X = points[1].X - depthX;
			points[3].X = points[0].X - depthX;
		}
		// The base face is centred on alqu() vertically, with its back edge depthY above its front
		// edge.
		points[0].Y = center.Y + depthY / 2f;
		points[1].Y = points[0].Y;
		points[2].Y = points[1].Y - depthY;
		points[3].Y = points[2].Y;
		points[4].X = points[0].X;
		points[5].X = points[1].X;
		points[6].X = points[2].X;
		points[7].X = points[3].X;
		points[4].Y = points[0].Y - (float)title.GetHeaderText().alqx();
		points[5].Y = points[1].Y - (float)title.GetHeaderText().alqx();
		points[6].Y = points[2].Y - (float)title.GetHeaderText().alqx();
		points[7].Y = points[3].Y - (float)title.GetHeaderText().alqx();
		return points;
	}

	/// <summary>
	/// Draws the text without strikeout, then draws its own lines across it, placed from the
	/// measured text size.
	/// </summary>
	internal static void DrawTextDecoration(RenderContext context, string text, Font font, Brush brush, RectangleF bounds, StringFormat format, SolidPen pen, bool isRotated)
	{
		FontStyle style = font.Style;
		// Subtracting Strikeout clears that bit when the style has it set.
		FontStyle fontStyle = style - (int)FontStyle.Strikeout;
		using (Font plainFont = new Font(font.FontFamily, font.Size, fontStyle, font.Unit, font.GdiCharSet))
		{
			context.DrawString(text, plainFont, brush, bounds.Location, format);
		}
		SizeF sizeF = DrawingUtils.MeasureTextAntiAlias(context, false, text, font);
		// The line is a twentieth of the text height thick and sits 0.48 of the height down, or
		// 0.72 when rotated. A height of 20 gives a thickness of 1 and an offset of 9.6.
		float lineWidth = sizeF.Height / 20f;
		float lineX = bounds.X;
		float resultValue = 0.48f;
		if (isRotated)
		{
			resultValue = 0.72f;
		}
		float lineY = bounds.Y + sizeF.Height * resultValue;
		// Alignment in format moves the line like the drawn text: by half the spare width or
		// height for Center and by all of it for Far.
		if (format != null)
		{
			if (format.Alignment == StringAlignment.Center)
			{
				lineX += (bounds.Width - sizeF.Width) / 2f;
			}
			else if (format.Alignment == StringAlignment.Far)
			{
				lineX += bounds.Width - sizeF.Width;
			}
			if (format.LineAlignment == StringAlignment.Center)
			{
				lineY += (bounds.Height - sizeF.Height) / 2f;
			}
			else if (format.LineAlignment == StringAlignment.Far)
			{
				lineY += bounds.Height - sizeF.Height;
			}
			else if (format.LineAlignment == StringAlignment.Near)
			{
				// With Near line alignment, non-blank text in a font above 11.9 (10.9 when
				// rotated) raises the line by 0.35 of its offset, e.g. 20 × 0.48 × 0.35 = 3.36.
				float sizeLimit = 11.9f;
				if (isRotated)
				{
					sizeLimit = 10.9f;
				}
				if (font.Size > sizeLimit && !string.IsNullOrEmpty(text.Trim()))
				{
					lineY -= sizeF.Height * (resultValue * 0.35f);
				}
			}
		}
		// rya() draws two parallel lines, 2 thicknesses apart when rotated and 3 otherwise.
		// Otherwise rxz() draws one line, one thickness lower.
		if (pen.rya())
		{
			if (isRotated)
			{
				context.DrawLine(new LinePen(brush, lineWidth), lineX, lineY, lineX + sizeF.Width, lineY);
				context.DrawLine(new LinePen(brush, lineWidth), lineX, lineY + 2f * lineWidth, lineX + sizeF.Width, lineY + 2f * lineWidth);
			}
			else
			{
				context.DrawLine(new LinePen(brush, lineWidth), lineX, lineY, lineX + sizeF.Width, lineY);
				context.DrawLine(new LinePen(brush, lineWidth), lineX, lineY + 3f * lineWidth, lineX + sizeF.Width, lineY + 3f * lineWidth);
			}
		}
		else if (pen.rxz())
		{
			context.DrawLine(new LinePen(brush, lineWidth), lineX, lineY + lineWidth, lineX + sizeF.Width, lineY + lineWidth);
		}
	}
}
