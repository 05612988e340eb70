/*
 * Collects the distinct colours a workbook uses into an array, drawing them from fonts, cell
 * styles, differential formats and the charts on each worksheet. GatherUniqueColors visits each
 * source in turn and passes one shared ArrayList down through the overloaded GatherColors methods,
 * which descend from a chart into its frames, axes, series, points, areas and lines. Every colour
 * enters the list only through AddColor, which ignores alpha and skips any colour whose RGB is
 * already present. The list keeps first-seen order, so font colours come first, then style, format
 * and chart colours.
 */
using System;
using System.Drawing;

namespace Aspose.Cells
{
	internal class PaletteHelper
	{
		/// <summary>
		/// Returns one entry per distinct RGB value; a workbook with no coloured content yields a
		/// zero-length array.
		/// </summary>
		internal static Color[] GatherUniqueColors(Workbook workbook)
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			FontCollection fonts = workbook.Worksheets.Fonts;
			int count = fonts.Count;
			for (int i = 0; i < count; i++)
			{
				Font style = fonts[i];
				GatherColors(style, arrayList);
			}
			IStylePool stylePool = workbook.Worksheets.StylePool;
			// CeilingXF is the upper bound of style indexes, and GetRefStyle can return null
			// inside that range, so null entries are skipped.
			count = stylePool.CeilingXF;
			for (int i = 0; i < count; i++)
			{
				Style refStyle = stylePool.GetRefStyle(i);
				if (refStyle != null)
				{
					GatherColors(refStyle, arrayList);
				}
			}
			DxfCollection dxfs = workbook.Worksheets.Dxfs;
			count = dxfs.Count;
			for (int i = 0; i < count; i++)
			{
				Style style2 = dxfs[i];
				GatherDxfColors(style2, arrayList);
			}
			for (int i = 0; i < workbook.Worksheets.Count; i++)
			{
				// Charts are visited sheet by sheet in worksheet order, so their colours follow
				// all the style colours.
				Aspose.Cells.Charts.ChartCollection chartCollection = workbook.Worksheets[i].m_Charts;
				for (int j = 0; j < chartCollection.Count; j++)
				{
					GatherColors(chartCollection[j], arrayList);
				}
			}
			// Copies the untyped list into a typed array, unboxing each stored Color.
			Color[] array = new Color[arrayList.Count];
			for (int i = 0; i < arrayList.Count; i++)
			{
				array[i] = (Color)arrayList[i];
			}
			return array;
		}

		internal static void GatherColors(Style style, System.Collections.ArrayList list)
		{
			GatherColors(style.Font, list);
			// A gradient always contributes both colours, whatever its pattern.
			if (style.IsGradient)
			{
				AddColor(list, style.ForegroundColor);
				AddColor(list, style.BackgroundColor);
			}
			else
			{
				// No pattern adds nothing, a solid fill uses only the foreground colour, and every
				// other pattern mixes both colours, so both are added.
				switch (style.Pattern)
				{
					case BackgroundType.None:
						break;
					case BackgroundType.Solid:
						AddColor(list, style.ForegroundColor);
						break;
					default:
						AddColor(list, style.ForegroundColor);
						AddColor(list, style.BackgroundColor);
						break;
				}
			}
		}

		/// <summary>
		/// A differential format adds a font, foreground or background colour only when that
		/// property is flagged as modified, so unset defaults stay out of the palette. A gradient
		/// still adds both colours regardless of the flags.
		/// </summary>
		internal static void GatherDxfColors(Style style, System.Collections.ArrayList list)
		{
			if (style.IsModified(StyleModifyFlag.FontColor))
			{
				GatherColors(style.Font, list);
			}
			if (style.IsModified(StyleModifyFlag.ForegroundColor))
			{
				AddColor(list, style.ForegroundColor);
			}
			if (style.IsModified(StyleModifyFlag.BackgroundColor))
			{
				AddColor(list, style.BackgroundColor);
			}
			if (style.IsGradient)
			{
				AddColor(list, style.ForegroundColor);
				AddColor(list, style.BackgroundColor);
			}
		}

		internal static void GatherColors(Font font, System.Collections.ArrayList list)
		{
			// An empty font colour carries no value and is left out.
			if (!font.Color.IsEmpty)
			{
				AddColor(list, font.Color);
			}
		}

		internal static void GatherColors(Aspose.Cells.Charts.Chart chart, System.Collections.ArrayList list)
		{
			GatherColors(chart.ChartArea, list);
			GatherColors(chart.PlotArea, list);
			GatherColors(chart.Legend, list);
			if (chart.GetInternalChartDataTable() != null)
			{
			}
			if (chart.GetInternalTitle() != null)
			{
				GatherColors(chart.GetInternalTitle(), list);
			}
			// Hidden axes contribute nothing; the series axis is only read after its internal
			// object is found to exist.
			if (chart.CategoryAxis.IsVisible)
			{
				GatherColors(chart.CategoryAxis, list);
			}
			if (chart.ValueAxis.IsVisible)
			{
				GatherColors(chart.ValueAxis, list);
			}
			if (chart.GetInternalSeriesAxis() != null && chart.SeriesAxis.IsVisible)
			{
				GatherColors(chart.SeriesAxis, list);
			}
			if (chart.SecondCategoryAxis.IsVisible)
			{
				GatherColors(chart.SecondCategoryAxis, list);
			}
			if (chart.SecondValueAxis.IsVisible)
			{
				GatherColors(chart.SecondValueAxis, list);
			}
			for (int i = 0; i < chart.NSeries.Count; i++)
			{
				Aspose.Cells.Charts.Series series = chart.NSeries[i];
				GatherColors(series, list);
			}
			// Floor and walls are examined only for chart types that Is3D accepts.
			if (Aspose.Cells.Charts.ChartObjUtil.Is3D(chart.Type))
			{
				if (chart.GetInternalFloor() != null) GatherColors(chart.GetInternalFloor(), list);
				if (chart.GetInternalWalls() != null) GatherColors(chart.GetInternalWalls(), list);
			}
		}

		internal static void GatherColors(Aspose.Cells.Charts.Floor floor, System.Collections.ArrayList list)
		{
			// The cast selects the Area overload, so the floor's fill is recorded before its
			// border.
			GatherColors((Aspose.Cells.Drawing.Area)floor, list);
			if (floor.m_border != null) GatherColors(floor.m_border, list);
		}

		internal static void GatherColors(Aspose.Cells.Charts.ChartDataTable dt, System.Collections.ArrayList list)
		{
			if (dt.GetInternalFont() != null) GatherColors(dt.GetInternalFont(), list);
			if (dt.GetInternalBorder() != null)
			{
				GatherColors(dt.GetInternalBorder(), list);
			}
		}

		internal static void GatherColors(Aspose.Cells.Charts.Series series, System.Collections.ArrayList list)
		{
			if (series.dataLabels != null)
			{
				GatherColors(series.dataLabels, list);
			}
			if (series.GetInternalArea() != null)
			{
				GatherColors(series.GetInternalArea(), list);
			}
			if (series.GetInternalLine() != null)
			{
				GatherColors(series.GetInternalLine(), list);
			}
			if (series.GetInternalPoints() != null)
			{
				// Points are read straight from the underlying list, and each element is cast to
				// ChartPoint.
				System.Collections.ArrayList internalList = series.GetInternalPoints().InnerList;
				for (int i = 0; i < internalList.Count; i++)
				{
					Aspose.Cells.Charts.ChartPoint p = (Aspose.Cells.Charts.ChartPoint)internalList[i];
					GatherColors(p, list);
				}
			}
		}

		internal static void GatherColors(Aspose.Cells.Charts.ChartPoint p, System.Collections.ArrayList list)
		{
			if (p.GetInternalDataLabels() != null)
			{
				GatherColors(p.GetInternalDataLabels(), list);
			}
			if (p.GetInternalArea() != null)
			{
				GatherColors(p.GetInternalArea(), list);
			}
			if (p.GetInternalBorder() != null)
			{
				GatherColors(p.GetInternalBorder(), list);
			}
		}

		internal static void GatherColors(Aspose.Cells.Charts.Axis axis, System.Collections.ArrayList list)
		{
			GatherColors(axis.GetInternalTitle(), list);
		}

		internal static void GatherColors(Aspose.Cells.Charts.ChartFrame chartFrame, System.Collections.ArrayList list)
		{
			// Null frames are ignored, so callers may pass optional titles or legends directly.
			if (chartFrame == null) return;
			if (chartFrame.GetDisplayFont() != null)
			{
				GatherColors(chartFrame.Font, list);
			}
			if (chartFrame.GetInternalArea() != null)
			{
				GatherColors(chartFrame.GetInternalArea(), list);
			}
			if (chartFrame.GetInternalBorder() != null)
			{
				GatherColors(chartFrame.GetInternalBorder(), list);
			}
		}

		internal static void GatherColors(Aspose.Cells.Drawing.Line line, System.Collections.ArrayList list)
		{
			// Invisible lines and automatic line colours add nothing.
			if (line.IsVisible && !line.IsAutomaticColor)
			{
				AddColor(list, line.Color);
			}
		}

		internal static void GatherColors(Aspose.Cells.Drawing.Area area, System.Collections.ArrayList list)
		{
			// The double negation reduces to Formatting == Custom, so only custom-formatted areas
			// add their foreground colour.
			if (!(area.Formatting != Aspose.Cells.Charts.FormattingType.Custom))
			{
				AddColor(list, area.ForegroundColor);
			}
		}

		internal static void AddColor(System.Collections.ArrayList list, Color c)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// Masking with 0xFFFFFF drops alpha: opaque red 0xFFFF0000 and half-transparent
				// red 0x80FF0000 both give 0xFF0000, so whichever arrives second is discarded. The
				// scan is linear, making the whole gathering quadratic in the number of distinct
				// colours.
				if ((((Color)list[i]).ToArgb() & 0xFFFFFF) == (c.ToArgb() & 0xFFFFFF))
				{
					return;
				}
			}
			list.Add(c);
		}
	}
}
