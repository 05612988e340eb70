/*
 * Lays out and draws a pie series and builds its label strings. ShrinkForFrame insets the plot
 * rectangle for 3D pie kinds. FitPlotArea fits the rectangle to an aspect derived from the chart's
 * gap and spacing, and stores the resulting ratio with SetAngle. DrawSeries takes the first series
 * and works out colours, absolute values and texts from BuildLabelText. It fits the bounds, halves
 * large explosions for the duration of the draw, and renders through ChartRenderer.
 * RenderChartBounds calls LayoutLabels, which writes each label's Bounds. MeasureLabelOverflow
 * then reads those Bounds to shrink the pie so that outside labels fit.
 */
using System;
using System.Collections;
using System.Drawing;

internal struct ChartLayoutHelper {
	/// <summary>
	/// Nothing changes for empty bounds or for kinds other than Pie3D and Pie3DExploded. A bordered
	/// plot area loses 4 px per side. BestFit or Center labels on visible points take a further 6%
	/// of the chart's size per side. For example, a chart width of 500 takes 30 px more from each
	/// side.
	/// </summary>
	internal static void ShrinkForFrame(ChartTitle chart, ref Rectangle bounds, ChartSeriesNode chartData) {
		if ((bounds.Width <= 0) || (bounds.Height <= 0))
			return;
		if (chart.GetChartKind() != ChartType2.Pie3D && chart.GetChartKind() != ChartType2.Pie3DExploded)
			return;
		if (chart.GetSecondaryPlotArea().HasBorder()) {
			int border = 4;
			bounds.X += border;
			bounds.Y += border;
			bounds.Width -= 2 * border;
			bounds.Height -= 2 * border;
			if (chartData.HasVisiblePoints()) {
				if (chartData.GetLabelOptions().GetPosition() == LabelPosition2.BestFit || chartData.GetLabelOptions().GetPosition() == LabelPosition2.Center) {
					int fInsetX = DrawingUtils.CeilingToInt(((ChartElement) (chart)).Width / 100.0f * 6);
					int fInsetY = DrawingUtils.CeilingToInt(((ChartElement) (chart)).Height / 100.0f * 6);
					bounds.X += fInsetX;
					bounds.Y += fInsetY;
					bounds.Width -= 2 * fInsetX;
					bounds.Height -= 2 * fInsetY;
				}
			}
		}
	}

	private static void FitPlotArea(ref Rectangle bounds, ChartTitle chart) {
		// The margin is 0.75% of each dimension, rounded up. For example, a width of 400 gives 3.
		int border = DrawingUtils.CeilingToInt(bounds.Width / 400.0f * 3.0f);
		int border2 = DrawingUtils.CeilingToInt(bounds.Height / 400.0f * 3.0f);
		bounds.X += border;
		bounds.Y += border2;
		bounds.Width -= 2 * border;
		bounds.Height -= 2 * border2;
		// bEstim is (1/7) / cos(10°), about 0.145. It scales the spacing term that is added to the
		// gap's sine.
		double bEstim = (double)(1.0f / 7) / Math.Cos((double)10 * System.Math.PI / 180);
		double angle = chart.GetGap() * System.Math.PI / 180;
		double height = bounds.Width * (Math.Sin(angle) + bEstim * chart.GetSpacing() / 100 * Math.Cos(angle));
		double width = bounds.Height / (Math.Sin(angle) + bEstim * chart.GetSpacing() / 100 * Math.Cos(angle));
		// The pie takes the full width when the height this needs fits. Otherwise it takes the
		// full height, and it is centred on the axis that shrinks. At a gap of 90°, cos is 0, so
		// the area becomes square.
		if (height <= bounds.Height) {
			bounds.Y = DrawingUtils.RoundToInt(bounds.Y + bounds.Height / 2.0f - height / 2.0);
			bounds.Height = DrawingUtils.RoundToInt(height);
		} else {
			bounds.X = DrawingUtils.RoundToInt(bounds.X + bounds.Width / 2.0f - width / 2.0);
			bounds.Width = DrawingUtils.RoundToInt(width);
		}
		double est_depth_new = ((double)(bounds.Width * bEstim * chart.GetSpacing() / 100 * Math.Cos(angle)) / bounds.Height);
		// The depth-to-height ratio of the fitted rectangle is stored with SetAngle. DrawSeries
		// later reads it back through GetAngle.
		chart.SetAngle((float)est_depth_new);
	}

	internal static void DrawSeries(RenderContext gr, ChartTitle chart) {
		// Only the first series in the list is drawn.
		ChartSeriesNode chartData = (ChartSeriesNode) chart.GetCanvas().GetSeriesList()[0];
		DataPointCollection rowData = chartData.GetSeriesCollection();
		Color[] colors = new Color[rowData.Count];
		var palette = chart.GetShapeRenderer().GetPalette();
		int k;
		Color[] tmp_colors = palette.GetColors(chart.GetSeriesCount(), rowData.Count);
		for (k = 0; k < rowData.Count; k++) {
			ChartElement3 row = rowData.GetItem(k);
			// IsSmooth chooses between palette colours per point and the single colour of the data
			// labels. Either way, the colour is written onto the point before it is read back.
			if (chartData.IsSmooth())
				row.GetLineFormat().SetColor (tmp_colors[k]);
			else
				row.GetLineFormat().SetColor (chartData.GetDataLabels().GetColor());
			colors[k] = row.GetLineFormat().GetColor();
		}


		double[] values = new double[rowData.Count];
		int i;
		double total = 0;

		for (i = 0; i < rowData.Count; i++) {
			ChartElement3 row = rowData.GetItem(i);
			values[i] = System.Math.Abs(row.GetMargin());
		}

		string[] separators = new string[rowData.Count];
		for (i = 0; i < rowData.Count; i++) {
			total += System.Math.Abs(rowData[i].GetMargin());
		}
		// With every value at zero, the method returns before drawing, but the point colours set
		// above stay in place.
		if (total == 0)
			return;

		for (i = 0; i < rowData.Count; i++) {
			double value = System.Math.Abs(rowData.GetItem(i).GetMargin());
			double percent = 0;
			if (total != 0)
				percent = value / total;
			separators[i] = BuildLabelText(chartData, i, percent);
		}

		Rectangle cbounds = chart.GetSecondaryPlotArea().PlotBounds;
		FitPlotArea(ref cbounds, chart);
		// Explosions above 1 are halved for the draw, and the original is kept in SavedValue. For
		// example, 20 is drawn as 10 and then restored to 20.
		double explosionRatio = 0.5;
		for (k = 0; k < rowData.Count; k++) {
			ChartElement3 currentData = rowData.GetItem(k);
			if (currentData.GetFillFormat().HasExplosion() && currentData.GetFillFormat().GetExplosion().GetValue() >1) {
				currentData.GetFillFormat().GetExplosion().SavedValue = currentData.GetFillFormat().GetExplosion().GetValue();
				currentData.GetFillFormat().GetExplosion().SetValue(currentData.GetFillFormat().GetExplosion().GetValue() * explosionRatio);
			}
		}

		System.Drawing.Drawing2D.GraphicsState state = gr.Save();
		gr.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		// The renderer takes the angle that FitPlotArea just stored, so the fit has to happen
		// first.
		ChartRenderer layout = new ChartRenderer(
			(float)cbounds.X, (float)cbounds.Y, (float)cbounds.Width, (float)cbounds.Height,
			values, colors, chart.GetAngle(), separators, rowData
		);

		try {
			// Prepare must run before Draw and DrawLabels.
			layout.Prepare(chartData);
			layout.Draw (gr);
			layout.DrawLabels(gr, chartData);
		} finally {
			((IDisposable) layout).Dispose ();
		}

		for (k = 0; k < rowData.Count; k++) {
			ChartElement3 currentData = rowData.GetItem(k);
			// A SavedValue of 0 means nothing was saved. It is cleared after the restore, so a
			// later draw starts from the same state.
			if (currentData.GetFillFormat().HasExplosion() && currentData.GetFillFormat().GetExplosion().SavedValue != 0) {
				currentData.GetFillFormat().GetExplosion().SetValue(currentData.GetFillFormat().GetExplosion().SavedValue);
				currentData.GetFillFormat().GetExplosion().SavedValue = 0;
			}
		}
		gr.RestoreState(state);
	}

	private static string BuildLabelText(ChartSeriesNode chartData, int index, double percent) {
		ChartTitle chart = chartData.GetHost();
		DataPointCollection rowData = chartData.GetSeriesCollection();
		ChartElement3 data = rowData.GetItem(index);
		ArrayList categories = chart.GetCanvas().GetCategoryNodes();

		// Hidden points get an empty label.
		if (PieChartRenderer.IsHidden(data))
			return string.Empty;

		DataLabel3 linkage = data.GetLabel2();
		string sep = chartData.GetSeriesName();
		// Percentage labels are treated like source-linked ones for category and value formatting.
		bool plugLinkage = linkage.IsSourceLinked();
		if (linkage.ShowPercentage())
			plugLinkage = true;
		string plugValue = linkage.ShowPercentage() || (plugLinkage) ? string.Empty : linkage.GetNumberFormat();
		string category;
		{
			if (plugLinkage) {
				// A linked category uses the category node's format and text flag. An index
				// outside either list falls back to the chart description.
				plugValue = (index >= 0 && (index < categories.Count)) ? ((ChildNode2) categories[index]).GetFormat() : string.Empty;
				bool textField = (index >= 0 && (index < categories.Count)) ? ((ChildNode2) categories[index]).IsTextFormat() : false;
				category = (index >= 0 && (index < chart.GetPrimaryAxis().CategoryValues.Count)) ? DataLabelRenderer.FormatValue(chart.GetPrintSettings(),
					 chart.GetPrimaryAxis().CategoryValues[index], plugValue, textField, chart.IsEnabledFlag()) : chart.GetDescription();
			} else {
				category = (index == -1 || index >= chart.GetPrimaryAxis().CategoryValues.Count ? chart.GetDescription() : DataLabelRenderer.FormatValue(chart.GetPrintSettings(),
					 chart.GetPrimaryAxis().CategoryValues[index], plugValue, linkage.ShowCategoryName(), chart.IsEnabledFlag()));
			}
		}

		bool usePlugValue = linkage.IsSourceLinked();
		if (linkage.ShowPercentage())
			usePlugValue = true;
		string linkagePlugValue = linkage.ShowPercentage() ? string.Empty : linkage.GetNumberFormat();
		string singleValue;
		{
			// A linked value is formatted with the point's own caption. Otherwise it uses the
			// label's number format, or no format when the percentage is shown.
			if (usePlugValue)
				singleValue = DataLabelRenderer.FormatValue(chart.GetPrintSettings(),
					 data.GetMargin(), data.GetCaption(), data.GetShowCaption(), chart.IsEnabledFlag());
			else
				singleValue = DataLabelRenderer.FormatValue(chart.GetPrintSettings(),
					 data.GetMargin(), linkagePlugValue, linkage.IsTextFormat(), chart.IsEnabledFlag());
		}

		string percentValue;
		{
			// Source-linked labels, an empty number format, and one particular table format all
			// use the default percent format. Other formats apply the label's own format.
			if (linkage.IsSourceLinked() || (linkage.GetNumberFormat() == string.Empty || (linkage.GetNumberFormat() == StringTable.Get(-301360344)))) {
				percentValue = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), percent,
					 StringTable.Get(-301414678), false, chart.IsEnabledFlag());
			} else {
				string plugValueFormat = linkage.GetNumberFormat() == string.Empty ?
					 StringTable.Get(-301414678) : linkage.GetNumberFormat();
				percentValue = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), percent,
					 plugValueFormat, linkage.IsTextFormat(), chart.IsEnabledFlag());
			}
		}
		string linebreak = linkage.GetSeparator();

		string label = string.Empty;
		// A label with no text is built in a fixed order: series name, category, value,
		// percentage. The shown parts are joined by the label's separator, so series name plus
		// value gives name, separator, value.
		if (linkage.GetText() == null)
		{
			if (linkage.ShowSeriesName())
			{
				label += sep;
			}
			if (linkage.ShowCategoryName())
			{
				if (label != string.Empty)
					label += linebreak;
				label += category;
			}
			if (linkage.ShowValue())
			{
				if (label != string.Empty)
					label += linebreak;
				label += singleValue;
			}
			if (linkage.ShowPercentage())
			{
				if (label != string.Empty)
					label += linebreak;
				label += percentValue;
			}
		}
		else if (linkage.IsRichText())
		{
			string labelTemp = string.Empty;
			// In each rich-text run, only the first placeholder kind found is replaced, because
			// the checks form an else-if chain.
			for (int index1 = 0; index1 < linkage.GetCharacters().Count; ++index1)
			{
				ITextStyle rt = linkage.GetCharacters()[index1];
				string title = rt.Title();
				if (title.IndexOf(StringTable.Get(-301373656)) >= 0)
					title = title.Replace(StringTable.Get(-301373656), sep);
				else if (title.IndexOf(StringTable.Get(-301373668)) >= 0)
					title = title.Replace(StringTable.Get(-301373668), category);
				else if (title.IndexOf(StringTable.Get(-301373690)) >= 0)
					title = title.Replace(StringTable.Get(-301373690), singleValue);
				else if (title.IndexOf(StringTable.Get(-301128758)) >= 0)
					title = title.Replace(StringTable.Get(-301128758), percentValue);
				labelTemp += title;
			}
			label = labelTemp;
		}
		else
		{
			label = linkage.GetText();
			if (label == string.Empty) return string.Empty;//只有标签为空才隐藏，否则只搜索字符串替换

			// As in the rich-text branch, only the first matching placeholder kind is replaced.
			// The last two table entries map to category and value.
			if (label.IndexOf(StringTable.Get(-301373656)) >= 0)
				label = label.Replace(StringTable.Get(-301373656), sep);
			else if (label.IndexOf(StringTable.Get(-301373668)) >= 0)
				label = label.Replace(StringTable.Get(-301373668), category);
			else if (label.IndexOf(StringTable.Get(-301373690)) >= 0)
				label = label.Replace(StringTable.Get(-301373690), singleValue);
			else if (label.IndexOf(StringTable.Get(-301128728)) >= 0)
				label = label.Replace(StringTable.Get(-301128728), category);
			else if (label.IndexOf(StringTable.Get(-301128743)) >= 0)
				label = label.Replace(StringTable.Get(-301128743), singleValue);
		}
		return label;
	}

	/// <summary>
	/// The returned rectangle is the input rectangle unless the chart has outside labels.
	/// </summary>
	internal static Rectangle RenderChartBounds(RenderContext gr, ChartSeriesNode chartData, Rectangle bounds, double[] values, Color[] colors, string[] separators) {
		ChartTitle chart = chartData.GetHost();
		DataPointCollection rowData = chartData.GetSeriesCollection();

		ChartRenderer layout = new ChartRenderer(
			(float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height,
			values, colors, chart.GetAngle(), separators, rowData
		);

		try {
			layout.Prepare(chartData);
			Rectangle pieBounds = new Rectangle();
			pieBounds = bounds;
			// The returned list is not used. What matters is that each label's Bounds is set for
			// MeasureLabelOverflow.
			LayoutLabels(gr, layout);

			if (chart.GetSecondaryPlotArea().HasOutsideLabels()) {
				SizeF pad = MeasureLabelOverflow(bounds, chartData);

				// The overflow is capped at 30% of each dimension and removed from both sides. For
				// example, a width of 400 with a pad of 150 is capped at 120, which leaves a width
				// of 160.
				if (pad.Width > bounds.Width * 0.3f) {
					pad.Width = bounds.Width * 0.3f;
				}
				if (pad.Height > bounds.Height * 0.3f) {
					pad.Height = bounds.Height * 0.3f;
				}

				pieBounds.X = bounds.X + (int) pad.Width;
				pieBounds.Width = bounds.Width - 2 * (int) pad.Width;
				pieBounds.Y = bounds.Y + (int) pad.Height;
				pieBounds.Height = bounds.Height - 2 * (int) pad.Height;
				FitPlotArea(ref pieBounds, chart);
			}

			return pieBounds;
		} finally {
			((IDisposable) layout).Dispose ();
		}
	}

	private static ArrayList LayoutLabels(RenderContext gr, ChartRenderer layout) {
		StringFormat sf = new StringFormat();
		sf.Alignment = StringAlignment.Center;
		sf.LineAlignment = StringAlignment.Center;

		float angle;
		ChartTitle chart = layout.GetSeries().GetChart();
		double total = 0;
		foreach (double value in layout.GetValues())
			total += value;

		ChartElement3 row;
		float _margin;

		DataLabel3 linkage;
		ArrayList chartRects = new ArrayList ();
		// Slices that are null or have no points get no label bounds.
		foreach (DataLabel2 huntPoint in layout.GetSlices()) {
			if (huntPoint != null && huntPoint.GetPoints().Length >= 1) {
				row = huntPoint.GetDataPoint();
				ChartSeriesNode chartData = row.GetSource().GetOwner();
				linkage = row.GetLabel2 ();
				// The percentage is based on the sum of the renderer's values, and is 0 when that
				// sum is zero.
				double percent = total == 0 ? 0 : System.Math.Abs(row.GetMargin()) / total;
				if (chart.GetSecondaryPlotArea().HasOutsideLabels()) {
					if (linkage.GetParent().GetFillFormat().HasExplosion())
						_margin = ((ChartElement) chart).Width * 0.175f;
					else
						_margin = ((ChartElement) chart).Width * 0.2f;
				} else {
					if (linkage.GetParent().GetFillFormat().HasExplosion())
						_margin = ((ChartElement) chart).Width * 0.175f;
					else
						_margin = ((ChartElement) chart).Width * 0.2f;
				}
				float yMargin = ((ChartElement) chart).Height;
				SizeF size = PieChartRenderer.MeasureLabelSize(gr, chart.GetCanvas(), chartData.GetIndex(), row.GetIndex(), percent, _margin, yMargin, 0);
				RectangleF rect = RectangleF.Empty;
				PointF loc;
				LabelPosition2 linkagePosition = linkage.GetPosition();
				switch (linkagePosition) {
				// An InsideBase label is centred on the point a quarter of the way out.
				case LabelPosition2.InsideBase:
					loc = huntPoint.GetLabelPoint(0.25f, out angle);
					loc.X -= size.Width / 2;
					loc.Y -= size.Height / 2;
					break;
				case LabelPosition2.OutsideEnd:
					loc = huntPoint.GetLabelPoint(0.5f, out angle);
					double _angle = angle * System.Math.PI / 180;
					// For OutsideEnd, angles in the right half shift the label left by width *
					// cos, and angles between 0 and 180 shift it up by height * sin.
					if ((angle > 270) || (angle < 90)) {
						loc.X = (float) (loc.X - size.Width * System.Math.Cos(_angle));
					}
					if ((angle > 0) && (angle < 180)) {
						loc.Y = (float) (loc.Y - size.Height * System.Math.Sin(_angle));
					}
					break;
				default:
					loc = huntPoint.GetLabelPoint(0.5f, out angle);
					// Other positions blend the label's horizontal offset. From 67.5° to 112.5° it
					// grows from 0 to the full width, for example half the width at 90°. It stays
					// at the full width up to 247.5° and falls back to 0 by 292.5°.
					if ((angle > 67.5) && (angle < 112.5)) {
						loc.X = (float) (loc.X - (angle - 67.5) * size.Width / 45);
					} else if ((angle >= 112.5) && (angle <= 247.5)) {
						loc.X = loc.X - size.Width;
					} else if ((angle > 247.5) && (angle < 292.5)) {
						loc.X = (float) (loc.X - size.Width + (angle - 247.5) * size.Width / 45);
					}

					// For the vertical offset, angles from 0 to 180 move the label down by one
					// line height. Beyond 180 the upward shift grows from half the height toward
					// the full height, holds the full height from 225 to 315, and returns to 0 at
					// 360.
					if ((angle >= 0) && (angle <= 180)) {
						loc.Y += huntPoint.GetLineHeight();
					} else if ((angle < 225) && (angle > 180)) {
						loc.Y = (float) (loc.Y - (angle - 135) * size.Height / 90);
					} else if ((angle >= 225) && (angle <= 315)) {
						loc.Y = loc.Y - size.Height;
					} else if ((angle > 315) && (angle <= 360)) {
						loc.Y = (float) (loc.Y - size.Height + (angle - 315) * size.Height / 90);
					}
					break;

				}
				rect = new RectangleF(loc, size);

				// This stored rectangle is what MeasureLabelOverflow reads later.
				linkage.Bounds = new RectangleF (rect.X, rect.Y, rect.Width, rect.Height);
				chartRects.Add(rect);
			}
		}
		return chartRects;
	}

	private static SizeF MeasureLabelOverflow(Rectangle bounds, ChartSeriesNode chartData) {
		return MeasureLabelOverflow(DrawingUtils.ToRectangleF (bounds), chartData);
	}

	private static SizeF MeasureLabelOverflow(RectangleF bounds, ChartSeriesNode chartData) {
		SizeF pad = new SizeF(0, 0);
		for (int i = 0; i < chartData.GetSeriesCollection().Count; i++) {
			DataLabel3 itemLinkage = chartData.GetSeriesCollection().GetItem(i).GetLabel2();
			// Only Center, BestFit and Moved labels count toward the overflow.
			switch (itemLinkage.GetPosition()) {
			case LabelPosition2.Center:
			case LabelPosition2.BestFit:
			case LabelPosition2.Moved:
				ExpandPadding(bounds, itemLinkage.Bounds, ref pad);
				break;
			default:
				break;
			}
		}
		return pad;
	}

	private static void ExpandPadding (RectangleF bounds, RectangleF rf, ref SizeF pad)
	{
		// Empty rectangles are ignored. Overflow on each side is measured on its own, and the
		// largest per axis is kept. For example, a label left edge of -12 against a bounds left
		// edge of 0 gives a width pad of 12.
		if (rf.IsEmpty) {
			return;
		}
		if (rf.Left < bounds.Left) {
			float padX = bounds.Left - rf.Left;
			if (padX > pad.Width) {
				pad.Width = padX;
			}
		}
		if (rf.Right > bounds.Right) {
			float padX = rf.Right - bounds.Right;
			if (padX > pad.Width) {
				pad.Width = padX;
			}
		}
		if (rf.Top < bounds.Top) {
			float padY = bounds.Top - rf.Top;
			if (padY > pad.Height) {
				pad.Height = padY;
			}
		}
		if (rf.Bottom > bounds.Bottom) {
			float padY = rf.Bottom - bounds.Bottom;
			if (padY > pad.Height) {
				pad.Height = padY;
			}
		}
	}
}
