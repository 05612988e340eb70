/*
 * Works out a display type for each chart series, adjusts axes, legend and section flags from
 * those display types, and assigns palette colors to series, their markers and their data points.
 * ApplyRowStates and ApplySectionFlags read the display type that NormalizeRowKinds writes, so the
 * display types must be set before they run. ApplyColorScheme picks one of two coloring paths from
 * the chart's stacked flag. Both paths share ApplyFillColor, GetDefaultMarkerSize, IsPieLikeType,
 * GetPaletteColors and ApplyKindColors, and both finish with passes tied to the chart kind that
 * overwrite colors set earlier. Most bands and palette sizes are keyed on chart.GetSeriesCount(),
 * which acts here as a style count.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;

internal partial struct AxisTickCalculator
{
	/// <summary>
	/// Each node's display type is first copied from its chart type, and the switch then replaces
	/// it with one representative type per group. For example, Type37 becomes Type14, Type48
	/// becomes Type35 and Type64 becomes Type60. Chart types that are not listed keep their own
	/// type as the display type.
	/// </summary>
	private static void NormalizeRowKinds(FormatConditionList list)
	{
		foreach (ChartSeriesNode node in list)
		{
			// Seeding the display type here means unlisted chart types still end with a display
			// type equal to their chart type, not a value left from an earlier run.
			node.SetDisplayType(node.GetChartType());
			switch (node.GetChartType())
			{
				case ChartType2.Type0:
				case ChartType2.Type14:
				case ChartType2.Type37:
				case ChartType2.Type40:
					node.SetDisplayType(ChartType2.Type14);
					break;
				case ChartType2.Type44:
				case ChartType2.Type45:
				case ChartType2.Type46:
				case ChartType2.Type47:
				case ChartType2.Type49:
					node.SetDisplayType(ChartType2.Type44);
					break;
				case ChartType2.Type35:
				case ChartType2.Type36:
				case ChartType2.Type48:
					node.SetDisplayType(ChartType2.Type35);
					break;
				case ChartType2.Type38:
				case ChartType2.Type41:
					node.SetDisplayType(ChartType2.Type38);
					break;
				case ChartType2.Type1:
				case ChartType2.Type15:
					node.SetDisplayType(ChartType2.Type15);
					break;
				case ChartType2.Type2:
				case ChartType2.Type16:
				case ChartType2.Type39:
				case ChartType2.Type42:
					node.SetDisplayType(ChartType2.Type16);
					break;
				case ChartType2.Type60:
				case ChartType2.Type61:
				case ChartType2.Type62:
				case ChartType2.Type63:
				case ChartType2.Type64:
					node.SetDisplayType(ChartType2.Type60);
					break;
				case ChartType2.Type57:
				case ChartType2.Type58:
					node.SetDisplayType(ChartType2.Type57);
					break;
				case ChartType2.Type12:
				case ChartType2.Type13:
					node.SetDisplayType(ChartType2.Type12);
					break;
			}
		}
	}

	/// <summary>
	/// Walks every series on the chart canvas, not only the two lists passed in, and applies line
	/// alignment, legend and axis changes for each one. Section flags are then computed over all
	/// series against the primary axis when that axis is combined. Otherwise they are computed
	/// separately for primaryList on the primary axis and secondaryList on the secondary axis.
	/// </summary>
	private static void ApplyRowStates(ChartTitle chart, FormatConditionList primaryList, FormatConditionList secondaryList)
	{
		FormatConditionList allSeries = chart.GetCanvas();
		foreach (ChartSeriesNode node in allSeries)
		{
			// Type60 and Type12 display types keep their line alignment; every other display type
			// is set to Center.
			if (node.GetDisplayType() != ChartType2.Type60 && node.GetDisplayType() != ChartType2.Type12)
			{
				node.GetLineFormat().SetAlignment(Alignment.Center);
			}
			switch (node.GetDisplayType())
			{
				case ChartType2.Type35:
				case ChartType2.Type44:
				case ChartType2.Type76:
				case ChartType2.Type77:
					if (node.IsVaryColors())
					{
						node.SetVaryColors(true);
					}
					// A single series of one of these display types is enough to hide the legend
					// for the whole chart. Which pair of axes is hidden depends on that series'
					// axis group.
					chart.SetLegendVisible(false);
					if (node.GetAxisGroup() == AxisGroup.Primary)
					{
						HideAxes(chart.GetPrimaryAxis(), chart.GetTitleAxis());
					}
					else
					{
						HideAxes(chart.GetSecondaryAxis(), chart.GetValueAxis());
					}
					break;
				case ChartType2.Type57:
				case ChartType2.Type59:
					// Like the group above, this hides the legend. The axes are changed to
					// category kind and their labels are cleared, but the axes stay visible.
					chart.SetLegendVisible(false);
					if (node.GetAxisGroup() == AxisGroup.Primary)
					{
						ClearCategoryAxis(chart.GetPrimaryAxis(), chart.GetTitleAxis());
					}
					else
					{
						ClearCategoryAxis(chart.GetSecondaryAxis(), chart.GetValueAxis());
					}
					break;
			}
		}
		// In the combined case the secondary axis copies the mixed-types flag and cross-between
		// setting from the primary axis so the two axes agree. The return skips the separate
		// per-list pass below.
		if (chart.GetPrimaryAxis().IsCombined)
		{
			ApplySectionFlags(allSeries, chart.GetPrimaryAxis());
			chart.GetSecondaryAxis().HasMixedTypes = chart.GetPrimaryAxis().HasMixedTypes;
			chart.GetSecondaryAxis().SetCrossBetween(chart.GetPrimaryAxis().GetCrossBetween());
			return;
		}
		ApplySectionFlags(primaryList, chart.GetPrimaryAxis());
		ApplySectionFlags(secondaryList, chart.GetSecondaryAxis());
	}

	/// <summary>
	/// Makes both axes invisible, empties their label format strings and sets fill type None on the
	/// two formats returned by GetFormatThree and GetFormatFour of each axis. The casts require
	/// those formats to be LineStyle instances.
	/// </summary>
	private static void HideAxes(ChartAxisScale axis, ChartAxisScale otherAxis)
	{
		axis.SetVisible(false);
		axis.GetLabelFormat().SetFormat(string.Empty);
		otherAxis.SetVisible(false);
		otherAxis.GetLabelFormat().SetFormat(string.Empty);
		((LineStyle)axis.GetFormatThree()).SetFillType(ChartLayoutOption.None);
		((LineStyle)axis.GetFormatFour()).SetFillType(ChartLayoutOption.None);
		((LineStyle)otherAxis.GetFormatThree()).SetFillType(ChartLayoutOption.None);
		((LineStyle)otherAxis.GetFormatFour()).SetFillType(ChartLayoutOption.None);
	}

	/// <summary>
	/// Unlike HideAxes, this leaves both axes visible. It switches only the first axis to category
	/// kind, clears the label formats of both axes and removes the fills of the first axis only.
	/// </summary>
	private static void ClearCategoryAxis(ChartAxisScale axis, ChartAxisScale otherAxis)
	{
		axis.SetAxisKind(AxisKind.Category);
		axis.GetLabelFormat().SetFormat(string.Empty);
		otherAxis.GetLabelFormat().SetFormat(string.Empty);
		((LineStyle)axis.GetFormatThree()).SetFillType(ChartLayoutOption.None);
		((LineStyle)axis.GetFormatFour()).SetFillType(ChartLayoutOption.None);
	}

	/// <summary>
	/// Returns true only when all four checks pass: the axis is not logarithmic, IsLinearKind
	/// accepts the axis's base object, the isAuto/allowed pair is not (true, false), and the node
	/// has no fixed scale. For example, isAuto true with allowed false gives false even on a linear
	/// axis.
	/// </summary>
	private static bool CanApplyStyle(ChartAxisScale axis, bool isAuto, bool allowed, ChartSeriesNode node)
	{
		if (axis.IsLogarithmic())
		{
			return false;
		}
		if (!IsLinearKind(axis.GetBaseObject()))
		{
			return false;
		}
		if (isAuto && !allowed)
		{
			return false;
		}
		if (node.HasFixedScale())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sorts the list into Type60 display types and all others. An empty list, or one with no
	/// Type60, changes nothing. A mix marks the axis as having mixed types, and the axis also
	/// becomes Combined when HasAllSeriesTypes accepts the list for Type14 and Type64. A list made
	/// only of Type60 turns cross-between off and marks the axis section-only.
	/// </summary>
	private static void ApplySectionFlags(FormatConditionList list, ChartAxisScale axis)
	{
		bool hasSection = false;
		bool hasOther = false;
		foreach (ChartSeriesNode node in list)
		{
			if (node.GetDisplayType() == ChartType2.Type60)
			{
				hasSection = true;
			}
			else
			{
				hasOther = true;
			}
		}
		if (!hasSection)
		{
			return;
		}
		if (hasOther)
		{
			axis.HasMixedTypes = true;
			ChartType2[] types = new ChartType2[] { ChartType2.Type14, ChartType2.Type64 };
			if (HasAllSeriesTypes(list, types))
			{
				axis.CombinedKind = AxisKind4.Combined;
			}
		}
		else
		{
			axis.SetCrossBetween(false);
			axis.IsSectionOnly = true;
		}
	}

	/// <summary>
	/// Uses the same scan as ApplySectionFlags but only reports the result. It is true when the
	/// list has at least one Type60 display type and nothing else, so an empty list gives false.
	/// </summary>
	private static bool HasOnlyHeaderRows(FormatConditionList list)
	{
		bool hasSection = false;
		bool hasOther = false;
		foreach (ChartSeriesNode node in list)
		{
			if (node.GetDisplayType() == ChartType2.Type60)
			{
				hasSection = true;
			}
			else
			{
				hasOther = true;
			}
		}
		return hasSection && !hasOther;
	}

	/// <summary>
	/// Writes the value into the fill pattern, as a double, only when the fill type is Solid; any
	/// other fill is left unchanged. This lets ApplyFillColor call it without checking the fill
	/// type itself.
	/// </summary>
	private static void SetNumericValue(LineStyle style, int value)
	{
		if (style.GetFillType() != ChartLayoutOption.Solid)
		{
			return;
		}
		style.GetPattern().SetValue((double)value);
	}

	/// <summary>
	/// Asks the palette for one color per chart point, with the count forced to 3 for Type78
	/// because ApplyKindColors reads indexes 0 to 2. The first three entries are then replaced by
	/// any color style items that carry a color value, converted against the target chart's
	/// workbook.
	/// </summary>
	private static System.Drawing.Color[] GetPaletteColors(ChartTitle chart)
	{
		int count = chart.GetPoints().Count;
		if (chart.GetChartKind() == ChartType2.Type78)
		{
			count = 3;
		}
		System.Drawing.Color[] colors = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), count);
		if (chart.GetTargetChart().GetColorStyle() != null)
		{
			// The colors.Length bound guards against a palette that returns fewer than three
			// colors.
			for (int i = 0; i < 3 && i < colors.Length; i++)
			{
				ChartItem2 item = chart.GetTargetChart().GetColorStyle().GetItem(i);
				if (item != null && item.ColorValue != null)
				{
					colors[i] = item.ColorValue.ToColor(chart.GetTargetChart().Worksheet.Workbook);
				}
			}
		}
		return colors;
	}

	/// <summary>
	/// Step function of the style count: up to 8 gives 7, 9 to 24 gives 9, 25 to 32 gives 13, 33 to
	/// 48 gives 9, and above 48 gives 0, which callers treat as having no default. Zero or negative
	/// counts fall into the first band and give 7.
	/// </summary>
	private static int GetDefaultMarkerSize(int styleCount)
	{
		if (styleCount <= 8)
		{
			return 7;
		}
		if (styleCount <= 24)
		{
			return 9;
		}
		if (styleCount <= 32)
		{
			return 13;
		}
		if (styleCount <= 48)
		{
			return 9;
		}
		return 0;
	}

	/// <summary>
	/// Tests the raw chart type, not the display type. The eight types listed are exactly the
	/// members of the two groups that NormalizeRowKinds folds into Type44 and Type35.
	/// </summary>
	private static bool IsPieLikeType(ChartType2 type)
	{
		return type == ChartType2.Type44 || type == ChartType2.Type45 || type == ChartType2.Type48 || type == ChartType2.Type49
			|| type == ChartType2.Type47 || type == ChartType2.Type46 || type == ChartType2.Type35 || type == ChartType2.Type36;
	}

	/// <summary>
	/// With markers, sets the given color and a pattern value of 3, 5, 7 or 5 by style count band;
	/// counts above 48 get only the color. Without markers, only style counts 9 to 16, 33, 34 and
	/// 35 to 40 change the fill, and every other count leaves it as it was. For example, a count of
	/// 20 without markers changes nothing.
	/// </summary>
	private static void ApplyFillColor(ChartTitle chart, LineStyle fill, System.Drawing.Color color, System.Drawing.Color background, System.Drawing.Color baseColor, bool hasMarkers, bool shadeSingleColor)
	{
		int styleCount = chart.GetSeriesCount();
		if (hasMarkers)
		{
			fill.SetForeColor(color);
			if (styleCount <= 8)
			{
				SetNumericValue(fill, 3);
			}
			else if (styleCount <= 24)
			{
				SetNumericValue(fill, 5);
			}
			else if (styleCount <= 32)
			{
				SetNumericValue(fill, 7);
			}
			else if (styleCount <= 48)
			{
				SetNumericValue(fill, 5);
			}
			return;
		}
		if (styleCount >= 9 && styleCount <= 16)
		{
			// FromArgb(255, ...) forces full opacity on the color returned by BalanceColorChannels
			// for the background.
			fill.SetForeColor(System.Drawing.Color.FromArgb(255, BalanceColorChannels(background)));
			SetNumericValue(fill, 1);
		}
		else if (styleCount == 33)
		{
			// The base color is tinted by 0.925, then forced to full opacity.
			System.Drawing.Color tint = chart.GetShapeRenderer().GetPalette().Tint(baseColor, 0.925);
			tint = System.Drawing.Color.FromArgb(255, tint);
			fill.SetForeColor(tint);
			SetNumericValue(fill, 1);
		}
		else if (styleCount == 34)
		{
			// Callers pass true for a series' own area fill and pass !ownColor for points. As a
			// result, at style count 34 a point with its own color keeps that color unshaded.
			if (shadeSingleColor)
			{
				System.Drawing.Color shade = chart.GetShapeRenderer().GetPalette().Shade(color, 0.5);
				shade = System.Drawing.Color.FromArgb(255, shade);
				fill.SetForeColor(shade);
			}
			else
			{
				fill.SetForeColor(color);
			}
			SetNumericValue(fill, 1);
		}
		if (styleCount >= 35 && styleCount <= 40)
		{
			// Style count 35 gives accent index 1, and 40 gives 6. The index is appended as text
			// to a name from the string table to look up a palette color, which is then shaded by
			// 0.5 and made opaque.
			int accentIndex = styleCount - 34;
			System.Drawing.Color accent = chart.GetShapeRenderer().GetPalette().GetColor(StringTable.GetString(-301419611) + accentIndex.ToString());
			accent = chart.GetShapeRenderer().GetPalette().Shade(accent, 0.5);
			accent = System.Drawing.Color.FromArgb(255, accent);
			fill.SetForeColor(accent);
			SetNumericValue(fill, 1);
		}
	}

	/// <summary>
	/// Uses colors[1] when the point's margin is negative, otherwise colors[0]. The fill color is
	/// set only when the line format is automatic, but the line color is always set. A mirrored
	/// point then has both overwritten with colors[2], so colors needs at least three entries. For
	/// example, margin -2 and not mirrored gives colors[1].
	/// </summary>
	private static void ApplyKindColors(ChartElement3 point, System.Drawing.Color[] colors)
	{
		System.Drawing.Color color = point.GetMargin() < 0d ? colors[1] : colors[0];
		if (point.GetLineFormat().IsAutomatic())
		{
			point.GetFillFormat().SetForeColor(color);
		}
		point.GetLineFormat().SetColor(color);
		if (point.GetMirrored())
		{
			if (point.GetLineFormat().IsAutomatic())
			{
				point.GetFillFormat().SetForeColor(colors[2]);
			}
			point.GetLineFormat().SetColor(colors[2]);
		}
	}

	/// <summary>
	/// When the stacked flag is set, all work goes to the fallback path. Otherwise each series
	/// except Type77 gets label, area fill, marker and point colors, and then the passes for
	/// Type78, Type73, Type77/Type76 and Type75 run. Because those later passes run last, their
	/// colors win over the colors set in the first pass.
	/// </summary>
	internal static void ApplyColorScheme(ChartTitle chart)
	{
		if (chart.IsStackedFlag())
		{
			ApplyColorSchemeFallback(chart);
			return;
		}
		FormatConditionList seriesList = chart.GetCanvas();
		int seriesCount = seriesList.Count;
		// This array is indexed by palette index, first point index and vary color index, so those
		// indexes must stay below GetDimension().
		System.Drawing.Color[] seriesColors = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), seriesList.GetDimension());
		System.Drawing.Color background = chart.GetShapeRenderer().GetPalette().GetColor(StringTable.GetString(-301367593));
		System.Drawing.Color baseColor = chart.GetShapeRenderer().GetPalette().GetColor(StringTable.GetString(-301075144));
		for (int i = 0; i < seriesCount; i++)
		{
			ChartSeriesNode series = seriesList.GetConditionAt(i);
			int paletteIndex = series.GetPaletteIndex();
			ChartType2 type = series.GetChartType();
			// Type77 series are skipped here, but the later Type77/Type76 chart-kind pass still
			// reaches them.
			if (type == ChartType2.Type77)
			{
				continue;
			}
			System.Drawing.Color seriesColor;
			// A Type73 series whose first drawing object has a label is colored by its first point
			// index instead of its palette index.
			if (type == ChartType2.Type73 && series.GetDrawingObjects().Count != 0 && series.GetDrawingObjects()[0].GetLabel() != null)
			{
				seriesColor = seriesColors[series.GetFirstPointIndex()];
			}
			else
			{
				seriesColor = seriesColors[paletteIndex];
			}
			series.GetDataLabels().SetColor(seriesColor);
			ApplyFillColor(chart, series.GetAreaFill(), seriesColor, background, baseColor, series.HasMarkers(), true);
			if (series.HasMarkers())
			{
				series.GetErrorBars().GetFill().SetForeColor(seriesColor);
				int defaultSize = GetDefaultMarkerSize(chart.GetSeriesCount());
				if (defaultSize > 0)
				{
					series.GetErrorBars().SetSize(defaultSize);
				}
				series.GetErrorBars().SetSize(LegendLayout.GetMarkerSize(series, paletteIndex));
				int markerStyle = (int)series.GetErrorBars().GetStyle();
				// Marker styles 5, 6 and 8 get an empty border color; every other style gets a
				// border in the series color.
				if (markerStyle == 5 || markerStyle == 6 || markerStyle == 8)
				{
					series.GetErrorBars().GetBorder().SetColor(System.Drawing.Color.Empty);
				}
				else
				{
					series.GetErrorBars().GetBorder().SetColor(seriesColor);
				}
			}
			DataPointCollection points = series.GetSeriesCollection();
			// The point palette is sized to the point count, so pointColors[j] is in range for
			// every j in the loop below.
			System.Drawing.Color[] pointColors = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), points.Count);
			bool isPieLike = IsPieLikeType(series.GetChartType());
			int pointCount = points.Count;
			for (int j = 0; j < pointCount; j++)
			{
				ChartElement3 point = points.GetItem(j);
				if (point == null)
				{
					continue;
				}
				// Because && binds tighter than ||, a point gets its own color when the series is
				// smooth and pie-like, or smooth in a chart with exactly one series. For example,
				// two smooth series that are not pie-like use the series color.
				bool ownColor = isPieLike && series.IsSmooth() || !isPieLike && series.IsSmooth() && seriesCount == 1;
				System.Drawing.Color pointColor = ownColor ? pointColors[j] : seriesColor;
				// The marker size lookup uses the point index for points with their own color, and
				// the series palette index for all others.
				int markerIndex = ownColor ? j : paletteIndex;
				point.GetLineFormat().SetColor(pointColor);
				ApplyFillColor(chart, (LineStyle)point.GetFillFormat(), pointColor, background, baseColor, series.HasMarkers(), !ownColor);
				if (series.HasMarkers())
				{
					point.GetTextFormat().GetFill().SetForeColor(pointColor);
					int defaultSize = GetDefaultMarkerSize(chart.GetSeriesCount());
					if (defaultSize > 0)
					{
						point.GetTextFormat().SetSize(defaultSize);
					}
					point.GetTextFormat().SetSize(LegendLayout.GetMarkerSize(series, markerIndex));
					int markerStyle = (int)point.GetTextFormat().GetStyle();
					if (markerStyle == 5 || markerStyle == 6 || markerStyle == 8)
					{
						point.GetTextFormat().GetBorder().SetColor(System.Drawing.Color.Empty);
					}
					else
					{
						point.GetTextFormat().GetBorder().SetColor(pointColor);
					}
				}
			}
		}
		// For Type78 charts, every non-null point is recolored from the three-entry array,
		// replacing the colors set in the loop above.
		if (chart.GetChartKind() == ChartType2.Type78)
		{
			System.Drawing.Color[] kindColors = GetPaletteColors(chart);
			for (int i = 0; i < seriesCount; i++)
			{
				DataPointCollection points = seriesList.GetConditionAt(i).GetSeriesCollection();
				int pointCount = points.Count;
				for (int j = 0; j < pointCount; j++)
				{
					ChartElement3 point = points.GetItem(j);
					if (point != null)
					{
						ApplyKindColors(point, kindColors);
					}
				}
			}
		}
		else if (chart.GetChartKind() == ChartType2.Type73)
		{
			// For Type73 charts, only the first point of a series that has drawing objects is
			// recolored. The color is indexed by series position i, and both colors are set only
			// when the line format is automatic.
			System.Drawing.Color[] kindColors = GetPaletteColors(chart);
			for (int i = 0; i < seriesCount; i++)
			{
				ChartSeriesNode series = seriesList.GetConditionAt(i);
				if (series.GetDrawingObjects().Count != 0 && series.GetSeriesCollection().GetItem(0) != null)
				{
					ChartElement3 first = series.GetSeriesCollection().GetItem(0);
					if (first.GetLineFormat().IsAutomatic())
					{
						first.GetFillFormat().SetForeColor(kindColors[i]);
					}
					if (first.GetLineFormat().IsAutomatic())
					{
						first.GetLineFormat().SetColor(kindColors[i]);
					}
				}
			}
		}
		// For these kinds, area and point fills take the background color and point lines take
		// per-point palette colors.
		if (chart.GetChartKind() == ChartType2.Type77 || chart.GetChartKind() == ChartType2.Type76)
		{
			for (int i = 0; i < seriesCount; i++)
			{
				ChartSeriesNode series = seriesList.GetConditionAt(i);
				series.GetAreaFill().SetForeColor(background);
				DataPointCollection points = series.GetSeriesCollection();
				int pointCount = points.Count;
				System.Drawing.Color[] pointColors = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), pointCount);
				for (int j = 0; j < pointCount; j++)
				{
					ChartElement3 point = points.GetItem(j);
					if (point != null)
					{
						point.GetLineFormat().SetColor(pointColors[j]);
						point.GetFillFormat().SetForeColor(background);
					}
				}
			}
		}
		// Only series that report a vary color index get that palette color on the format returned
		// by secondaryAxis().
		if (chart.GetChartKind() == ChartType2.Type75)
		{
			for (int i = 0; i < seriesCount; i++)
			{
				ChartSeriesNode series = seriesList.GetConditionAt(i);
				if (series.HasVaryColorIndex())
				{
					series.secondaryAxis().SetForeColor(seriesColors[series.GetVaryColorIndex()]);
				}
			}
		}
	}

	/// <summary>
	/// Follows the same structure as ApplyColorScheme, but fills and markers use a black outline
	/// color instead of the series color. Labels, lines and borders that are automatic or themed
	/// get a theme color by index; the others have their theme color cleared and are forced to a
	/// solid outline fill. The chart-kind passes also clear theme colors and call ResetColor after
	/// recoloring.
	/// </summary>
	private static void ApplyColorSchemeFallback(ChartTitle chart)
	{
		FormatConditionList seriesList = chart.GetCanvas();
		int seriesCount = seriesList.Count;
		System.Drawing.Color[] seriesColors = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), seriesList.GetDimension());
		System.Drawing.Color background = chart.GetShapeRenderer().GetPalette().GetColor(StringTable.GetString(-301367593));
		System.Drawing.Color baseColor = chart.GetShapeRenderer().GetPalette().GetColor(StringTable.GetString(-301075144));
		for (int i = 0; i < seriesCount; i++)
		{
			ChartSeriesNode series = seriesList.GetConditionAt(i);
			int paletteIndex = series.GetPaletteIndex();
			if (series.GetChartType() == ChartType2.Type77)
			{
				continue;
			}
			System.Drawing.Color seriesColor = seriesColors[paletteIndex];
			System.Drawing.Color outline = System.Drawing.Color.Black;
			series.GetDataLabels().SetColor(seriesColor);
			// Remembered so that, in the point loop, points without their own color take the
			// series theme index i.
			bool themed = false;
			if (series.GetDataLabels().IsAutomatic() || series.GetDataLabels().IsThemed())
			{
				themed = true;
				series.GetDataLabels().ApplyThemeColor(i);
				// On the themed branch, a fill of type None stays None. The non-themed branch
				// forces a solid fill without that check.
				if (series.GetAreaFill().GetFillType() != ChartLayoutOption.None)
				{
					series.GetAreaFill().SetFillType(ChartLayoutOption.Solid);
					series.GetAreaFill().SetForeColor(outline);
				}
			}
			else
			{
				series.GetDataLabels().ClearThemeColor();
				series.GetAreaFill().SetFillType(ChartLayoutOption.Solid);
				series.GetAreaFill().SetForeColor(outline);
			}
			ApplyFillColor(chart, series.GetAreaFill(), outline, background, baseColor, series.HasMarkers(), true);
			if (series.HasMarkers())
			{
				series.GetErrorBars().GetFill().SetForeColor(outline);
				int defaultSize = GetDefaultMarkerSize(chart.GetSeriesCount());
				if (defaultSize > 0)
				{
					series.GetErrorBars().SetSize(defaultSize);
				}
				series.GetErrorBars().SetSize(LegendLayout.GetMarkerSize(series, paletteIndex));
				int markerStyle = (int)series.GetErrorBars().GetStyle();
				if (markerStyle == 5 || markerStyle == 6 || markerStyle == 8)
				{
					series.GetErrorBars().GetBorder().SetColor(System.Drawing.Color.Empty);
				}
				else
				{
					series.GetErrorBars().GetBorder().SetColor(outline);
					if (series.GetErrorBars().GetBorder().IsAutomatic() || series.GetErrorBars().GetBorder().IsThemed())
					{
						series.GetErrorBars().GetBorder().ApplyThemeColor(i);
					}
					else
					{
						series.GetErrorBars().GetBorder().ClearThemeColor();
						((LineStyle)series.GetErrorBars().GetFill()).SetFillType(ChartLayoutOption.Solid);
						series.GetErrorBars().GetFill().SetForeColor(outline);
					}
				}
			}
			DataPointCollection points = series.GetSeriesCollection();
			System.Drawing.Color[] pointColors = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), points.Count);
			bool isPieLike = IsPieLikeType(series.GetChartType());
			int pointCount = points.Count;
			for (int j = 0; j < pointCount; j++)
			{
				ChartElement3 point = points.GetItem(j);
				if (point == null)
				{
					continue;
				}
				bool ownColor = isPieLike && series.IsSmooth() || !isPieLike && series.IsSmooth() && seriesCount == 1;
				// Points with their own color use point index j as their theme index, and all
				// other points use series index i.
				if (ownColor)
				{
					point.GetLineFormat().SetColor(pointColors[j]);
					if (point.GetLineFormat().IsAutomatic() || point.GetLineFormat().IsThemed())
					{
						point.GetLineFormat().ApplyThemeColor(j);
					}
					else
					{
						point.GetLineFormat().ClearThemeColor();
					}
					((LineStyle)point.GetFillFormat()).SetFillType(ChartLayoutOption.Solid);
					point.GetFillFormat().SetForeColor(outline);
				}
				else
				{
					point.GetLineFormat().SetColor(seriesColor);
					if (themed)
					{
						point.GetLineFormat().ApplyThemeColor(i);
						if (point.GetFillFormat().GetFillType() != ChartLayoutOption.None)
						{
							((LineStyle)point.GetFillFormat()).SetFillType(ChartLayoutOption.Solid);
							point.GetFillFormat().SetForeColor(outline);
						}
					}
					else
					{
						point.GetLineFormat().ClearThemeColor();
						((LineStyle)point.GetFillFormat()).SetFillType(ChartLayoutOption.Solid);
						point.GetFillFormat().SetForeColor(outline);
					}
				}
				ApplyFillColor(chart, (LineStyle)point.GetFillFormat(), outline, background, baseColor, series.HasMarkers(), !ownColor);
				if (series.HasMarkers())
				{
					point.GetTextFormat().GetFill().SetForeColor(outline);
					int defaultSize = GetDefaultMarkerSize(chart.GetSeriesCount());
					if (defaultSize > 0)
					{
						point.GetTextFormat().SetSize(defaultSize);
					}
					point.GetTextFormat().SetSize(LegendLayout.GetMarkerSize(series, ownColor ? j : paletteIndex));
					int markerStyle = (int)point.GetTextFormat().GetStyle();
					if (markerStyle == 5 || markerStyle == 6 || markerStyle == 8)
					{
						point.GetTextFormat().GetBorder().SetColor(System.Drawing.Color.Empty);
					}
					else
					{
						point.GetTextFormat().GetBorder().SetColor(outline);
						if (point.GetTextFormat().GetBorder().IsAutomatic() || point.GetTextFormat().GetBorder().IsThemed())
						{
							// The border theme index is always the series index i, even for points
							// that have their own color.
							point.GetTextFormat().GetBorder().ApplyThemeColor(i);
						}
						else
						{
							point.GetTextFormat().GetBorder().ClearThemeColor();
							((LineStyle)point.GetTextFormat().GetFill()).SetFillType(ChartLayoutOption.Solid);
							point.GetTextFormat().GetFill().SetForeColor(outline);
						}
					}
				}
			}
		}
		if (chart.GetChartKind() == ChartType2.Type78)
		{
			System.Drawing.Color[] kindColors = GetPaletteColors(chart);
			for (int i = 0; i < seriesCount; i++)
			{
				ChartSeriesNode series = seriesList.GetConditionAt(i);
				// After the kind colors are applied, the label theme color is cleared and
				// ResetColor is called on the area fill. Every point gets the same treatment on
				// its line and fill.
				series.GetDataLabels().ClearThemeColor();
				series.GetAreaFill().ResetColor();
				DataPointCollection points = series.GetSeriesCollection();
				int pointCount = points.Count;
				for (int j = 0; j < pointCount; j++)
				{
					ChartElement3 point = points.GetItem(j);
					if (point != null)
					{
						ApplyKindColors(point, kindColors);
						point.GetLineFormat().ClearThemeColor();
						point.GetFillFormat().ResetColor();
					}
				}
			}
		}
		// Matches the non-stacked Type77/Type76 pass, and then clears theme colors and calls
		// ResetColor on each area fill and each point.
		if (chart.GetChartKind() == ChartType2.Type77 || chart.GetChartKind() == ChartType2.Type76)
		{
			for (int i = 0; i < seriesCount; i++)
			{
				ChartSeriesNode series = seriesList.GetConditionAt(i);
				series.GetAreaFill().SetForeColor(background);
				series.GetAreaFill().ResetColor();
				DataPointCollection points = series.GetSeriesCollection();
				int pointCount = points.Count;
				System.Drawing.Color[] pointColors = chart.GetShapeRenderer().GetPalette().GetColors(chart.GetSeriesCount(), pointCount);
				for (int j = 0; j < pointCount; j++)
				{
					ChartElement3 point = points.GetItem(j);
					if (point != null)
					{
						point.GetLineFormat().SetColor(pointColors[j]);
						point.GetFillFormat().SetForeColor(background);
						point.GetLineFormat().ClearThemeColor();
						point.GetFillFormat().ResetColor();
					}
				}
			}
		}
		// The theme color clear and ResetColor on labels and area fill run for every series, not
		// only for those with a vary color index.
		if (chart.GetChartKind() == ChartType2.Type75)
		{
			for (int i = 0; i < seriesCount; i++)
			{
				ChartSeriesNode series = seriesList.GetConditionAt(i);
				if (series.HasVaryColorIndex())
				{
					series.secondaryAxis().SetForeColor(seriesColors[series.GetVaryColorIndex()]);
					series.secondaryAxis().ResetColor();
				}
				series.GetDataLabels().ClearThemeColor();
				series.GetAreaFill().ResetColor();
			}
		}
	}
}
