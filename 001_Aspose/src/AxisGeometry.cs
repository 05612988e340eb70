/*
 * Lays out and then draws a chart whose plotting floor is projected by a rotation angle
 * (GetRotation) and an elevation angle (GetGap). LayoutSeriesLabels starts from the element bounds
 * minus fixed margins and passes one plot rectangle through a fixed sequence of steps: chart
 * title, legend or title block, border, overlay bounds, axis scaling, axis titles, the grid table,
 * and label overhang on each axis. After each step the rectangle is grown or shrunk, and in most
 * steps LabelLayout.LayoutLabels is re-run with the new rectangle. GetLabelCorners, GetLabelEdges
 * and GetLabelAnchor all rebuild the same four projected corners from the centre and sizes read
 * from GetPaletteHolder, and each returns a different selection of them. RenderChart runs the
 * layout first and then draws series, axis labels, axis titles, the chart title, the grid table
 * and the legend, in that order.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Aspose.Cells;

/// <summary>
/// Holds only static members, so it has no instance state. Every method works on the ChartContext2
/// it is given, or on an axis taken from it.
/// </summary>
internal struct AxisGeometry
{
	/// <summary>
	/// Gap in pixels between the element edges and the starting plot rectangle, applied on all four
	/// sides. A 400x300 element starts with a 380x280 rectangle at (10,10).
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int OuterMargin = 10;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int LabelGap = 8;

	/// <summary>
	/// Pixel inset taken off each side of the plot rectangle once the axes have been laid out. It
	/// is also added between axis titles and the bottom edge, and to the grid-table shifts in
	/// octants 0, 3, 4, 7 and 8.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int InnerPadding = 2;

	/// <summary>
	/// Computes every layout rectangle that RenderChart later draws into. It returns early when
	/// there is nothing to plot, and it throws a CellsException when ResetEmptySeriesLabels reports
	/// an error. Later steps read values written by earlier ones (title sizes, the grid table
	/// rectangle ytg, the axis label lists), so the order of the blocks below must be kept. Most
	/// blocks come in two mirrored forms: when the overlay's aofb() is false and IsAutoSizedFlag()
	/// is true, the plot rectangle grows by the space a label needs. Otherwise it shrinks by that
	/// space, and LabelLayout.LayoutLabels is re-run.
	/// </summary>
	internal static void LayoutSeriesLabels(ChartContext2 context)
	{
		RenderContext graphics = context.Mode();
		// Nothing is laid out when the series collection is empty or no series has a point.
		// RenderChart repeats this same test after calling this method, so it also draws nothing
		// in that case.
		if (context.GetMeter().Count == 0 || ChartAxisLayout.CountMaxPoints(context.GetMeter().bqau()) == 0)
		{
			return;
		}
		// Non-empty point lists on the context switch on the matching bqag and bqah flags of the
		// series collection before its own item lists are rewritten below.
		if (context.GetPoints().bqam().Count > 0)
		{
			context.GetMeter().bqag = true;
		}
		if (context.GetPoints().bqan().Count > 0)
		{
			context.GetMeter().bqah = true;
		}
		// Each item list is first passed through NormalizeItemKinds and then through
		// HasOnlyMarkerItems, and the result is stored back each time. The second call therefore
		// sees the output of the first.
		context.GetMeter().bqam(ChartAxisLayout.NormalizeItemKinds(context.GetMeter().bqam()));
		context.GetMeter().bqan(ChartAxisLayout.NormalizeItemKinds(context.GetMeter().bqan()));
		context.GetMeter().bqam(ChartAxisLayout.HasOnlyMarkerItems(context.GetMeter().bqam()));
		context.GetMeter().bqan(ChartAxisLayout.HasOnlyMarkerItems(context.GetMeter().bqan()));
		// An empty string means success. Any other text becomes the message of the thrown chart
		// exception, and layout stops.
		string error = ChartAxisLayout.ResetEmptySeriesLabels(context);
		if (error != string.Empty)
		{
			throw new CellsException(ExceptionType.Chart, error);
		}
		// Type defaults run before the bar-type clamp below. For const_45 and const_48 they force
		// the elevation into 1..90, and ApplyTopPadding then sets the top padding for const_4 and
		// const_5.
		ApplyTypeDefaults(context);
		ChartAxisLayout.anmu(context);
		ApplyTopPadding(context);
		ErrorBarRenderer.ApplyLogScale(context.GetButtonA(), context.GetSlider(), context.GetMeter(), context.GetMeter().bzoj(0));
		bool isBarType = ChartAxisLayout.anmp(context.GetChartKind());
		bool hasDepthAxis = LabelLayout.IsCompactSeries(context);
		// For bar types, elevation and rotation are both clamped to 0..44, so a rotation of 60
		// becomes 44 and an elevation of -10 becomes 0. This keeps the octant (rotation / 45) at 0
		// for every bar chart.
		if (isBarType)
		{
			if (context.GetGap() < 0)
			{
				context.zsf(0);
			}
			if (context.GetGap() > 44)
			{
				context.zsf(44);
			}
			if (context.GetRotation() < 0)
			{
				context.SetRotation(0);
			}
			if (context.GetRotation() > 44)
			{
				context.SetRotation(44);
			}
		}
		// Without a depth axis, the GetTrackA axis title text is cleared and bsjx(false) is
		// applied. This happens before any step that measures titles.
		if (!hasDepthAxis)
		{
			context.GetTrackA().GetCharts().ows(string.Empty);
			context.GetTrackA().bsjx(false);
		}
		int spacing = 8;
		// Only the height is clamped below. An element narrower than 2 * OuterMargin leaves a
		// negative width.
		Rectangle plotArea = new Rectangle(OuterMargin, OuterMargin, ((ChartElement)context).Width - OuterMargin * 2, ((ChartElement)context).Height - OuterMargin * 2);
		if (plotArea.Height < 0)
		{
			plotArea.Height = 0;
		}
		// The chart title is measured within 80% of the plot rectangle, centred horizontally in
		// the element and placed at the top margin. The plot then moves down by the title height
		// plus 8: a 30-pixel title moves Y from 10 to 48 and takes 38 off the height.
		if (context.GetIndicator().oxb())
		{
			SizeF maxTitleSize = new SizeF(plotArea.Width * 0.8f, (float)plotArea.Height * 0.8f);
			Size titleSize = context.GetIndicator().bcom(maxTitleSize);
			context.GetIndicator().bcom().aodv.X = (((ChartElement)context).Width - titleSize.Width) / 2;
			context.GetIndicator().bcom().aodv.Y = OuterMargin;
			context.GetIndicator().bcom().aodv.Size = titleSize;
			plotArea.Y += titleSize.Height + spacing;
			plotArea.Height -= titleSize.Height + spacing;
		}
		// The single-labelled result is stored on GetLayout2().bosb. RenderChart reads it there to
		// choose between DrawSeriesLegend and DrawLegend, matching the branch taken here.
		bool singleLabelled = SeriesPainter2.IsSingleLabelledSeries(context);
		context.GetLayout2().bosb = singleLabelled;
		ChartAxisLayout.anmt(context);
		// Both branches pass plotArea by reference, so the legend or title block can take space
		// from it. Kinds const_45 and const_48, and single-labelled charts, build items from the
		// first series only.
		if (context.HasTitleFlag())
		{
			if ((context.GetChartKind() == ChartType2.const_48 || context.GetChartKind() == ChartType2.const_45) | singleLabelled)
			{
				ChartSeries firstSeries = (ChartSeries)context.GetMeter().bqav()[0];
				ChartAxisLayout.AddPointItems(context, firstSeries);
				SeriesPainter2.PositionLegend(graphics, context.GetLayout2(), firstSeries, ref plotArea);
			}
			else
			{
				ChartAxisLayout.BuildDataItems(context);
				SeriesPainter2.PositionTitle(graphics, context.GetLayout2(), ref plotArea);
			}
		}
		// The border step can change plotArea before it is copied into the overlay rectangle.
		ChartLayout3.ApplyBorder(context, ref plotArea);
		context.GetOverlay().aodv = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
		// When aofb() is false, the plot rectangle is taken from the overlay's own position and
		// size instead of the margins computed so far.
		if (!context.GetOverlay().aofb())
		{
			context.SetBounds(true, context.GetOverlay().aoer().X, context.GetOverlay().aoer().Y, context.GetOverlay().aoer().Width, context.GetOverlay().aoer().Height);
			// Keeps each offset-plus-size pair within 1.0 by lowering the first member. With
			// aoes() = 0.8 and aoeu() = 0.3, aebt is called with 0.2.
			if (context.GetOverlay().aoeu() + context.GetOverlay().aoes() > 1.0)
			{
				context.GetOverlay().aebt(1.0 - context.GetOverlay().aoes());
			}
			if (context.GetOverlay().aoev() + context.GetOverlay().aoet() > 1.0)
			{
				context.GetOverlay().aebv(1.0 - context.GetOverlay().aoet());
			}
			// The overlay rectangle is shifted 5 pixels right and down. Its width and height are
			// then cut so the right and bottom edges stay 5 pixels inside the element. With an
			// element width of 400, X = 305 and width 100, the width becomes 400 - 5 - 305 = 90.
			plotArea.X = context.GetOverlay().aofj();
			plotArea.Y = context.GetOverlay().aofk();
			plotArea.Width = context.GetOverlay().aofh();
			plotArea.Height = context.GetOverlay().aofi();
			plotArea.X += 5;
			plotArea.Y += 5;
			if (plotArea.Right + 5 > ((ChartElement)context).Width)
			{
				plotArea.Width = ((ChartElement)context).Width - 5 - plotArea.X;
			}
			if (plotArea.Bottom + 5 > ((ChartElement)context).Height)
			{
				plotArea.Height = ((ChartElement)context).Height - 5 - plotArea.Y;
			}
			// For const_45 and const_48, the rectangle is first fitted to the rotated shape. The
			// outer bounds are then set 5 pixels up and left, with each size scaled by (1 - 10 /
			// element size).
			if (context.GetChartKind() == ChartType2.const_45 || context.GetChartKind() == ChartType2.const_48)
			{
				ChartLayout3.FitRotatedBounds(ref plotArea, context, 0);
				int inset = 5;
				// Worked numbers: a width of 380 in a 400-wide element gives 380 * (1 - 10/400) =
				// 370.5 before RoundToInt.
				context.SetBounds(false, plotArea.X - inset, plotArea.Y - inset, DrawingUtils.RoundToInt((double)((float)plotArea.Width * (1f - 2f * (float)inset / (float)((ChartElement)context).Width))), DrawingUtils.RoundToInt((double)((float)plotArea.Height * (1f - 2f * (float)inset / (float)((ChartElement)context).Height))));
			}
			context.GetOverlay().aodv = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
		}
		else
		{
			// This is the same inset rule used for const_45 and const_48 above, here applied to
			// the margin-based rectangle when aofb() is true.
			int inset = 5;
			context.SetBounds(false, plotArea.X - inset, plotArea.Y - inset, DrawingUtils.RoundToInt((double)((float)plotArea.Width * (1f - 2f * (float)inset / (float)((ChartElement)context).Width))), DrawingUtils.RoundToInt((double)((float)plotArea.Height * (1f - 2f * (float)inset / (float)((ChartElement)context).Height))));
		}
		// The float bounds and the overlay rectangle are both set from the current rectangle.
		// GetBounds is read later when the value labels are checked.
		context.SetBounds(new RectangleF(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height));
		context.GetOverlay().aodv = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
		// The value range and four axis flags are captured before the first LayoutAxis call. If
		// the labels turn out longer than the axis, the second pass near the end restores these
		// flags and lays the axis out again with the same range.
		bool hasRange = ChartAxisLayout.GetSeriesValueRange(context.GetMeter().bqau(), out var rangeStart, out var rangeEnd, context.GetSlider());
		bool rescaleEnabled = context.GetSlider().bslh();
		bool savedAutoFlag = context.GetSlider().bsli();
		bool savedMajorFlag = context.GetSlider().bslf();
		bool savedMinorFlag = context.GetSlider().bslg();
		// These keep the range in the order LayoutAxis receives it (end first, then start).
		// ApplyAutoScale gets them in that same order.
		double scaleFirst = rangeEnd;
		double scaleSecond = rangeStart;
		ChartAxisLayout.LayoutAxis(graphics, context.GetSlider(), rangeEnd, rangeStart, hasRange, context.GetSlider().bshk, context.GetChartKind(), plotArea, isBarType, context.GetMeter().bzoj(0));
		ChartAxisLayout.BuildAxisLabels(graphics, context.GetButtonA(), context.GetButtonA().bshk, plotArea, context.GetChartKind(), context.GetMeter(), isBarType);
		// The depth axis gets one label per series, taken from the series titles.
		if (hasDepthAxis)
		{
			FillSeriesAxisLabels(context);
		}
		// Takes 2 pixels off every side, so a 380x280 rectangle becomes 376x276 at an offset of
		// (2,2).
		plotArea.X += InnerPadding;
		plotArea.Y += InnerPadding;
		plotArea.Width -= 2 * InnerPadding;
		plotArea.Height -= 2 * InnerPadding;
		LabelLayout.LayoutLabels(context, plotArea, isBarType);
		AxisRenderer.ResetHiddenSeries(context);
		// This snapshot of the padded rectangle stays fixed while ReserveAxisTitleSpace shrinks
		// plotArea. It is the left reference for the free-space test on side titles.
		Rectangle titleBounds = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
		// Each axis title takes space only while the rectangle is not empty, the axis has a title
		// (oxb()) and bskr() is true. Once a step empties the rectangle, the later steps are
		// skipped.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetButtonA().GetCharts().oxb() && context.GetButtonA().bskr())
		{
			ReserveAxisTitleSpace(graphics, context.GetButtonA(), titleBounds, ref plotArea, isBarType);
		}
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetSlider().GetCharts().oxb() && context.GetSlider().bskr())
		{
			ReserveAxisTitleSpace(graphics, context.GetSlider(), titleBounds, ref plotArea, isBarType);
		}
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && hasDepthAxis && context.GetTrackA().GetCharts().oxb() && context.GetTrackA().bskr())
		{
			ReserveDepthAxisTitleSpace(graphics, context.GetTrackA(), ref plotArea);
		}
		// This stays false for the whole method, so the value-label step always subtracts the
		// value-axis title width from the free width.
		bool titleAlreadyCounted = false;
		// Rotations 0..359 give octants 0..7. A rotation of 360 gives 8, which is why 8 is always
		// grouped with 0. A rotation of 100 gives octant 2.
		int octant = context.GetRotation() / 45;
		// The grid table height is its header height plus the grid height, stored in ytg.Height.
		// The header width is the left indent of the table.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.IsLegendVisible())
		{
			ChartAxisLayout.AddSeriesItems(context);
			Size headerSize = GridPainter.MeasureGridSize(graphics, context.GetScroller());
			context.GetScroller().ytp(headerSize);
			int gridHeight = GridPainter.ComputeGridHeight(graphics, context.GetScroller(), plotArea);
			context.GetScroller().ytp(gridHeight);
			int tableHeight = headerSize.Height + gridHeight;
			context.GetScroller().ytg.Height = tableHeight;
			GetLabelCorners(context);
			// The non-short-circuit | evaluates both sides. The table goes directly under the plot
			// when the elevation is not positive or the chart is a bar type.
			if ((context.GetGap() <= 0) | isBarType)
			{
				// In the auto-sized case, ytg is positioned at the current bottom before the
				// height grows, so the table keeps the old bottom edge. In the other case, the
				// height shrinks first and the table fills the strip that was freed.
				if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
				{
					context.GetScroller().ytg.X = plotArea.X + headerSize.Width;
					context.GetScroller().ytg.Y = plotArea.Bottom;
					context.GetScroller().ytg.Width = plotArea.Width - headerSize.Width;
					plotArea.Height += tableHeight;
				}
				else
				{
					plotArea.Height -= tableHeight;
					context.GetScroller().ytg.X = plotArea.X + headerSize.Width;
					context.GetScroller().ytg.Y = plotArea.Bottom;
					context.GetScroller().ytg.Width = plotArea.Width - headerSize.Width;
				}
			}
			else
			{
				// Uses the same octant grouping as GetLabelCorners, where octants 0, 3, 4, 7 and 8
				// use the unswapped front and depth sizes.
				switch (octant)
				{
				case 0:
				case 3:
				case 4:
				case 7:
				case 8:
					// Here the plot is indented by the header width but ytg is not positioned. The
					// final block of this method sets its X, Y and width from the front corners,
					// because this branch means the elevation is positive and the chart is not a
					// bar type.
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						plotArea.Height += tableHeight + InnerPadding;
						plotArea.X -= headerSize.Width;
						plotArea.Width += headerSize.Width;
					}
					else
					{
						plotArea.Height -= tableHeight + InnerPadding;
						plotArea.X += headerSize.Width;
						plotArea.Width -= headerSize.Width;
					}
					// The GetButtonA axis gets label position const_3 and tick-mark type const_2
					// whenever the table sits along these octants. Later steps skip label overhang
					// for an axis whose position is const_3.
					context.GetButtonA().bsjs(LabelPosition.const_3);
					context.GetButtonA().bsjs(TickMarkType2.const_2);
					context.GetButtonA().bskc(TickMarkType2.const_2);
					break;
				case 1:
				case 2:
				case 5:
				case 6:
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						context.GetScroller().ytg.X = plotArea.X + headerSize.Width;
						context.GetScroller().ytg.Y = plotArea.Bottom;
						context.GetScroller().ytg.Width = plotArea.Width - headerSize.Width;
						plotArea.Height += tableHeight;
					}
					else
					{
						plotArea.Height -= tableHeight;
						context.GetScroller().ytg.X = plotArea.X + headerSize.Width;
						context.GetScroller().ytg.Y = plotArea.Bottom;
						context.GetScroller().ytg.Width = plotArea.Width - headerSize.Width;
					}
					break;
				}
			}
			// In the auto-sized case the labels are not laid out again here.
			if (context.GetOverlay().aofb() || !context.IsAutoSizedFlag())
			{
				LabelLayout.LayoutLabels(context, plotArea, isBarType);
			}
		}
		// Fixed reference rectangle for the label-overhang tests below. Overflow is always
		// measured against it, even after plotArea has been changed.
		Rectangle outerArea = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
		int categoryCount = context.GetMeter().bzoj();
		// The depth label size and tick length are measured now but used only when the depth-axis
		// title is placed near the end.
		Size depthLabelSize = AxisRenderer.MeasureLabelBlock(graphics, context.GetTrackA(), plotArea, context.GetMeter().Count, false, context.GetMeter().bzoj(0));
		int depthTickLength = (int)context.GetTrackA().GetSortState().bpcp();
		// The trailing & makes hasDepthAxis a required condition, evaluated along with the other
		// three.
		if ((!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetTrackA().bslb() != LabelPosition.const_3 && context.GetTrackA().bskr()) & hasDepthAxis)
		{
			Rectangle depthLabelBounds = AxisRenderer.MeasureLabelBounds(graphics, context.GetTrackA(), categoryCount, isBarType);
			// Each side whose labels come within 8 pixels of outerArea is adjusted by exactly the
			// overflow. If outerArea.Right is 390 and the label right edge is 395, the overflow is
			// 395 - 382 = 13.
			if (!depthLabelBounds.IsEmpty && depthLabelBounds.Width > 0 && depthLabelBounds.Height > 0)
			{
				int margin = spacing;
				if (depthLabelBounds.Right > outerArea.Right - margin)
				{
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						plotArea.Width += depthLabelBounds.Right - (outerArea.Right - margin);
					}
					else
					{
						plotArea.Width -= depthLabelBounds.Right - (outerArea.Right - margin);
					}
				}
				if (depthLabelBounds.Bottom > outerArea.Bottom - margin)
				{
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						plotArea.Height += depthLabelBounds.Bottom - (outerArea.Bottom - margin);
					}
					else
					{
						plotArea.Height -= depthLabelBounds.Bottom - (outerArea.Bottom - margin);
					}
				}
				if (depthLabelBounds.X < outerArea.X + margin)
				{
					int overlapX = outerArea.X + margin - depthLabelBounds.X;
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						plotArea.X -= overlapX;
						plotArea.Width += overlapX;
					}
					else
					{
						plotArea.X += overlapX;
						plotArea.Width -= overlapX;
					}
				}
				// A top overflow always shrinks the rectangle from the top. There is no auto-sized
				// growth branch for this side.
				if (depthLabelBounds.Y < outerArea.Y + margin)
				{
					int overlapY = outerArea.Y + margin - depthLabelBounds.Y;
					plotArea.Y += overlapY;
					plotArea.Height -= overlapY;
				}
			}
			// In the auto-sized case the labels are not laid out again here.
			if (context.GetOverlay().aofb() || !context.IsAutoSizedFlag())
			{
				LabelLayout.LayoutLabels(context, plotArea, false);
			}
		}
		// This measurement is also passed to PositionAxisTitle later, so it serves both the
		// overhang test and the title placement.
		Size valueLabelSize = AxisRenderer.MeasureLabels(graphics, context.GetSlider(), context.GetMeter().bzoj(0), isBarType);
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetSlider().bslb() != LabelPosition.const_3 && context.GetSlider().bskr())
		{
			// For non-bar charts, the anchor corner decides the side. Left of the centre X (alqy),
			// the free width is the distance from the plot's left edge to the anchor, minus the
			// title width. On the right, the free width is the distance from the anchor to the
			// plot's right edge.
			if (!isBarType)
			{
				PointF anchor = GetLabelAnchor(context);
				if (anchor.X < context.GetPaletteHolder().alqy())
				{
					int freeWidth = (int)(anchor.X - (float)plotArea.X);
					if (!titleAlreadyCounted)
					{
						freeWidth -= context.GetSlider().GetCharts().bcom().aodv.Size.Width;
					}
					// When the value labels do not fit, the rectangle moves or narrows by the full
					// label width, not just by the shortfall.
					if (freeWidth < valueLabelSize.Width)
					{
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.X -= valueLabelSize.Width;
							plotArea.Width += valueLabelSize.Width;
						}
						else
						{
							plotArea.X += valueLabelSize.Width;
							plotArea.Width -= valueLabelSize.Width;
						}
					}
				}
				else if ((int)((float)plotArea.Right - anchor.X) < valueLabelSize.Width)
				{
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						plotArea.Width += valueLabelSize.Width;
					}
					else
					{
						plotArea.Width -= valueLabelSize.Width;
					}
				}
				// With a non-negative elevation, the test is the space under the anchor down to
				// the bottom of GetBounds(). With a negative elevation, it is the space above the
				// anchor raised by alqx(). In both cases the limit is half the label height, and
				// integer division makes a 15-pixel label give 7.
				if (context.GetGap() >= 0)
				{
					// The comparison and the adjustment both use half the label height computed
					// with integer division, so both sides agree.
					if (context.GetBounds().Bottom - anchor.Y < (float)(valueLabelSize.Height / 2))
					{
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.Height += valueLabelSize.Height / 2;
						}
						else
						{
							plotArea.Height -= valueLabelSize.Height / 2;
						}
					}
				}
				else
				{
					// The label top is the anchor raised by the value alqx().
					float labelTop = anchor.Y - context.GetPaletteHolder().alqx();
					RectangleF bounds = context.GetBounds();
					if (labelTop - bounds.Y < (float)(valueLabelSize.Height / 2))
					{
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.Y -= valueLabelSize.Height / 2;
							plotArea.Height += valueLabelSize.Height / 2;
						}
						else
						{
							plotArea.Y += valueLabelSize.Height / 2;
							plotArea.Height -= valueLabelSize.Height / 2;
						}
					}
				}
			}
			else
			{
				// For bar charts, only the bottom is checked, against front corner 0. With a
				// bottom of 300, a corner Y of 290 and a label height of 15, the deficit is 5.
				PointF[] corners = GetLabelCorners(context);
				int labelHeight = valueLabelSize.Height;
				if (plotArea.Bottom - (int)corners[0].Y < labelHeight)
				{
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						plotArea.Height += labelHeight - (plotArea.Bottom - (int)corners[0].Y);
					}
					else
					{
						plotArea.Height -= labelHeight - (plotArea.Bottom - (int)corners[0].Y);
					}
				}
			}
			// In the auto-sized case the labels are not laid out again here.
			if (context.GetOverlay().aofb() || !context.IsAutoSizedFlag())
			{
				LabelLayout.LayoutLabels(context, plotArea, isBarType);
			}
		}
		// Bar charts with rescaling enabled re-run ApplyAutoScale with the captured range and
		// flags, once bskp() is false. They then measure the labels again, but the result of that
		// measurement is not kept, so valueLabelSize still holds the earlier size.
		if (isBarType && rescaleEnabled && !context.GetSlider().bskp())
		{
			ChartAxisLayout.ApplyAutoScale(context.GetSlider(), scaleFirst, scaleSecond, context.GetChartKind(), context.GetPaletteHolder().alqv(), isBarType, context.GetMeter().bzoj(0), savedMajorFlag, savedMinorFlag, rescaleEnabled);
			AxisRenderer.MeasureLabels(graphics, context.GetSlider(), context.GetMeter().bzoj(0), isBarType);
		}
		// The category label block is measured against the rectangle as it stands after the
		// value-label step.
		Size categoryLabelSize = AxisRenderer.MeasureLabelBlock(graphics, context.GetButtonA(), plotArea, categoryCount, isBarType, context.GetMeter().bzoj(0));
		int categoryTickLength = (int)context.GetButtonA().GetSortState().bpcp();
		// The tick length is scaled by one plus the entry count of bqaq(). A tick of 5 with two
		// entries becomes 15.
		if (context.GetMeter().bqaq() != null)
		{
			categoryTickLength += categoryTickLength * context.GetMeter().bqaq().Length;
		}
		// The non-bar branch uses the same overflow-against-outerArea rule as the depth labels,
		// except that the top side here also has an auto-sized growth branch. The bar branch
		// checks only the left side.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetButtonA().bslb() != LabelPosition.const_3 && context.GetButtonA().bskr())
		{
			if (!isBarType)
			{
				Rectangle categoryLabelBounds = AxisRenderer.MeasureLabelBounds(graphics, context.GetButtonA(), categoryCount, isBarType);
				if (!categoryLabelBounds.IsEmpty && categoryLabelBounds.Width > 0 && categoryLabelBounds.Height > 0)
				{
					int margin = spacing;
					if (categoryLabelBounds.Right > outerArea.Right - margin)
					{
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.Width += categoryLabelBounds.Right - (outerArea.Right - margin);
						}
						else
						{
							plotArea.Width -= categoryLabelBounds.Right - (outerArea.Right - margin);
						}
					}
					if (categoryLabelBounds.Bottom > outerArea.Bottom - margin)
					{
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.Height += categoryLabelBounds.Bottom - (outerArea.Bottom - margin);
						}
						else
						{
							plotArea.Height -= categoryLabelBounds.Bottom - (outerArea.Bottom - margin);
						}
					}
					if (categoryLabelBounds.X < outerArea.X + margin)
					{
						int overlapX = outerArea.X + margin - categoryLabelBounds.X;
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.X -= overlapX;
							plotArea.Width += overlapX;
						}
						else
						{
							plotArea.X += overlapX;
							plotArea.Width -= overlapX;
						}
					}
					if (categoryLabelBounds.Y < outerArea.Y + margin)
					{
						int overlapY = outerArea.Y + margin - categoryLabelBounds.Y;
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.Y -= overlapY;
							plotArea.Height += overlapY;
						}
						else
						{
							plotArea.Y += overlapY;
							plotArea.Height -= overlapY;
						}
					}
				}
			}
			else
			{
				// Needs room for the labels plus ticks between outerArea's left edge and the
				// anchor. If the anchor is 50 pixels in and 60 are needed, the rectangle moves by
				// the full 60.
				PointF anchor = GetLabelAnchor(context);
				int requiredWidth = categoryLabelSize.Width + categoryTickLength;
				if ((int)(anchor.X - (float)outerArea.X) < requiredWidth)
				{
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						plotArea.X -= requiredWidth;
						plotArea.Width += requiredWidth;
					}
					else
					{
						plotArea.X += requiredWidth;
						plotArea.Width -= requiredWidth;
					}
				}
			}
			// In the auto-sized case the labels are not laid out again here.
			if (context.GetOverlay().aofb() || !context.IsAutoSizedFlag())
			{
				LabelLayout.LayoutLabels(context, plotArea, isBarType);
			}
		}
		// The grid is measured again against the final rectangle. Only growth past the stored
		// height yub() is handled; a smaller result leaves the table unchanged.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.IsLegendVisible())
		{
			int newGridHeight = GridPainter.ComputeGridHeight(graphics, context.GetScroller(), plotArea);
			// The table height grows by the same amount, and ytg is moved down (auto-sized) or up
			// (otherwise) so it stays against the plot's bottom edge.
			if (newGridHeight > context.GetScroller().yub())
			{
				int growth = newGridHeight - context.GetScroller().yub();
				context.GetScroller().ytp(newGridHeight);
				context.GetScroller().ytg.Height += growth;
				GetLabelCorners(context);
				if ((context.GetGap() <= 0) | isBarType)
				{
					if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
					{
						context.GetScroller().ytg.Y += growth;
						plotArea.Height += growth;
					}
					else
					{
						plotArea.Height -= growth;
						context.GetScroller().ytg.Y -= growth;
					}
				}
				else
				{
					// Same octant grouping as the first table placement. Octants 0, 3, 4, 7 and 8
					// add InnerPadding and reset the GetButtonA label and tick settings again.
					switch (octant)
					{
					case 0:
					case 3:
					case 4:
					case 7:
					case 8:
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							plotArea.Height += growth + InnerPadding;
						}
						else
						{
							plotArea.Height -= growth + InnerPadding;
						}
						context.GetButtonA().bsjs(LabelPosition.const_3);
						context.GetButtonA().bsjs(TickMarkType2.const_2);
						context.GetButtonA().bskc(TickMarkType2.const_2);
						break;
					case 1:
					case 2:
					case 5:
					case 6:
						if (!context.GetOverlay().aofb() && context.IsAutoSizedFlag())
						{
							context.GetScroller().ytg.Y += growth;
							plotArea.Height += growth;
						}
						else
						{
							plotArea.Height -= growth;
							context.GetScroller().ytg.Y -= growth;
						}
						break;
					}
				}
				// In the auto-sized case the labels are not laid out again here.
				if (context.GetOverlay().aofb() || !context.IsAutoSizedFlag())
				{
					LabelLayout.LayoutLabels(context, plotArea, isBarType);
				}
			}
		}
		// This is the second layout pass for the value axis.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetSlider().bskr())
		{
			int labelLength = ChartAxisLayout.MeasureLabelLength(graphics, context.GetSlider(), isBarType, context.GetMeter().bzoj(0), plotArea);
			int axisLength = 0;
			// Bar charts compare the labels against the rounded-up alqv(); other charts use
			// alqx().
			axisLength = ((!isBarType) ? DrawingUtils.CeilingToInt((double)context.GetPaletteHolder().alqx()) : DrawingUtils.CeilingToInt((double)context.GetPaletteHolder().alqv()));
			// The axis is laid out again only when rescaling is on, there are more than three
			// labels, the labels are longer than the axis, and the axis length is not zero. The
			// label list is cleared and the flags captured at the start are restored. The chart
			// kind now comes from the first series' aqgw() instead of the context.
			if (rescaleEnabled && context.GetSlider().bshk.Count > 3 && labelLength > axisLength && axisLength != 0)
			{
				context.GetSlider().bshk.Clear();
				context.GetSlider().bska(rescaleEnabled);
				context.GetSlider().bskb(savedAutoFlag);
				context.GetSlider().bsjy(savedMajorFlag);
				context.GetSlider().bsjz(savedMinorFlag);
				ChartAxisLayout.LayoutAxis(graphics, context.GetSlider(), rangeEnd, rangeStart, hasRange, context.GetSlider().bshk, context.GetMeter().bzoj(0).aqgw(), plotArea, isBarType, context.GetMeter().bzoj(0));
			}
		}
		// Titles are positioned only after every size adjustment, using the sizes measured
		// earlier.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetButtonA().GetCharts().oxb() && context.GetButtonA().bskr())
		{
			PositionAxisTitle(context.GetButtonA(), plotArea, isBarType, valueLabelSize, categoryLabelSize, categoryTickLength);
		}
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetSlider().GetCharts().oxb() && context.GetSlider().bskr())
		{
			PositionAxisTitle(context.GetSlider(), plotArea, isBarType, valueLabelSize, categoryLabelSize, categoryTickLength);
		}
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.GetTrackA().GetCharts().oxb() && context.GetTrackA().bskr())
		{
			// The depth title offset includes the tick length unless the labels use position
			// const_3.
			Size depthExtent = depthLabelSize;
			if (context.GetTrackA().bslb() != LabelPosition.const_3)
			{
				depthExtent.Width += depthTickLength;
			}
			PointF[] edge = GetLabelEdges(context);
			// When the depth edge is horizontal, the title is centred on the edge's midpoint, and
			// only for a non-negative elevation. Its Y is left as ReserveDepthAxisTitleSpace set
			// it.
			if (edge[0].Y == edge[1].Y)
			{
				if (context.GetGap() >= 0)
				{
					context.GetTrackA().GetCharts().bcom().aodv.X = (int)((edge[0].X + edge[1].X) / 2f - (float)(context.GetTrackA().GetCharts().bcom().aodv.Width / 2));
				}
			}
			else
			{
				// On a slanted edge, octants 0, 4 and 8 place the title to the right of the
				// midpoint by GetTitleOffset. Octants 3 and 7 place it to the left by its width
				// plus that offset. Other octants keep the X already set.
				switch (octant)
				{
				case 0:
				case 4:
				case 8:
					context.GetTrackA().GetCharts().bcom().aodv.X = (int)(Math.Abs(edge[0].X + edge[1].X) / 2f + (float)GetTitleOffset(context, depthExtent));
					break;
				case 3:
				case 7:
					context.GetTrackA().GetCharts().bcom().aodv.X = (int)(Math.Abs(edge[0].X + edge[1].X) / 2f - (float)context.GetTrackA().GetCharts().bcom().aodv.Width - (float)GetTitleOffset(context, depthExtent));
					break;
				}
				// On a slanted edge, Y is always the vertical midpoint of the edge.
				context.GetTrackA().GetCharts().bcom().aodv.Y = (int)(Math.Abs(edge[0].Y + edge[1].Y) / 2f);
			}
		}
		// Completes the table position left open for non-bar charts with a positive elevation. In
		// octants 0, 3, 4, 7 and 8 the table starts at the leftmost front corner and spans the
		// front edge. The other octants keep the position set earlier.
		if (!DrawingUtils.IsEmptyRectangle(plotArea) && context.IsLegendVisible() && !isBarType)
		{
			PointF[] corners = GetLabelCorners(context);
			if (context.GetGap() > 0)
			{
				switch (octant)
				{
				case 0:
				case 3:
				case 4:
				case 7:
				case 8:
				{
					// Picks the front corner with the smaller X. Equal X picks corner 1.
					int index = ((!(corners[0].X < corners[1].X)) ? 1 : 0);
					context.GetScroller().ytg.X = (int)corners[index].X;
					context.GetScroller().ytg.Y = (int)corners[index].Y;
					context.GetScroller().ytg.Width = (int)Math.Abs(corners[1].X - corners[0].X);
					break;
				}
				case 1:
				case 2:
				case 5:
				case 6:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Layout runs first. The early-exit test is then repeated, because the layout may have
	/// returned without doing anything. The graphics hint is switched to anti-aliased text around
	/// the axis labels, the grid and the legend, and restored after each.
	/// </summary>
	internal static void RenderChart(ChartContext2 context)
	{
		LayoutSeriesLabels(context);
		RenderContext graphics = context.Mode();
		if (context.GetMeter().Count == 0 || ChartAxisLayout.CountMaxPoints(context.GetMeter().bqau()) == 0)
		{
			return;
		}
		GraphicsState state = null;
		bool stateSaved = false;
		bool isBarType = ChartAxisLayout.anmp(context.GetChartKind());
		context.GetOverlay().aofg();
		int categoryCount = context.GetMeter().bzoj();
		// The value origin uses alqt() and alqv(). The category origin and both GetButtonA calls
		// use (alqu() - alqx()) and alqx(). The results of the two GetButtonA calls are not kept.
		float valueOrigin = ChartAxisLayout.anmp(context.GetSlider(), context.GetPaletteHolder().alqt(), context.GetPaletteHolder().alqv(), isBarType);
		double valueScale = context.GetSlider().bskm();
		float categoryOrigin = ChartAxisLayout.anmp(context.GetSlider(), context.GetPaletteHolder().alqu() - context.GetPaletteHolder().alqx(), context.GetPaletteHolder().alqx(), isBarType);
		ChartAxisLayout.anmp(context.GetButtonA(), context.GetPaletteHolder().alqu() - context.GetPaletteHolder().alqx(), context.GetPaletteHolder().alqx(), isBarType, context.GetMeter());
		ChartAxisLayout.anmp(context.GetButtonA(), context.GetPaletteHolder().alqt(), context.GetPaletteHolder().alqv(), isBarType, context.GetMeter());
		ChartSeries firstSeries = (ChartSeries)context.GetMeter().bqav()[0];
		if (firstSeries.aqhh())
		{
			context.GetOverlay().aebx();
		}
		else
		{
			ChartDrawing.bguu(graphics, context.GetOverlay());
		}
		Rectangle overlayBounds = context.GetOverlay().aoec;
		// Every series label and every point label gets the overlay's current aoec width and
		// height. The inner count comes from aqfl(), while the label itself comes from
		// GetAxisSetting().bynd(j).
		for (int i = 0; i < context.GetMeter().Count; i++)
		{
			ChartLabel seriesLabel = (ChartLabel)(object)context.GetMeter().bzoj(i).aqet();
			seriesLabel.GetShapeNode().aoew(context.GetOverlay().aoec.Width);
			seriesLabel.GetShapeNode().aoey(context.GetOverlay().aoec.Height);
			for (int j = 0; j < context.GetMeter()[i].aqfl().Count; j++)
			{
				ChartLabel pointLabel = context.GetMeter().bzoj(i).GetAxisSetting().bynd(j).ajdh();
				pointLabel.GetShapeNode().aoew(context.GetOverlay().aoec.Width);
				pointLabel.GetShapeNode().aoey(context.GetOverlay().aoec.Height);
			}
		}
		// The 3D bar pass runs before any series drawing, whatever the chart kind.
		LabelLayout.DrawBar3D(graphics, context, isBarType);
		// Series are drawn only when aofg() is false. Each group of four kind constants shares one
		// renderer, and kinds not listed draw no series here.
		if (!context.GetOverlay().aofg())
		{
			switch (context.GetChartKind())
			{
			case ChartType2.const_17:
			case ChartType2.const_27:
			case ChartType2.const_34:
			case ChartType2.const_56:
				ArcRenderer.PlaceCategoryLabels(graphics, context, categoryOrigin, valueScale, categoryCount);
				break;
			case ChartType2.const_18:
			case ChartType2.const_21:
			case ChartType2.const_28:
			case ChartType2.const_50:
				ArcRenderer.LayoutBarSeries(graphics, context, categoryOrigin, valueScale, categoryCount);
				break;
			case ChartType2.const_19:
			case ChartType2.const_22:
			case ChartType2.const_29:
			case ChartType2.const_51:
				ArcRenderer.LayoutLineSeries(graphics, context, valueScale, categoryCount);
				break;
			case ChartType2.const_20:
			case ChartType2.const_23:
			case ChartType2.const_30:
			case ChartType2.const_52:
				ArcRenderer.LayoutPercentSeries(graphics, context, valueScale, categoryCount);
				break;
			case ChartType2.const_9:
			case ChartType2.const_24:
			case ChartType2.const_31:
			case ChartType2.const_53:
				ChartSeriesRenderer.PlotLineSeriesIndexed(graphics, context, valueOrigin, valueScale, categoryCount);
				break;
			case ChartType2.const_10:
			case ChartType2.const_25:
			case ChartType2.const_32:
			case ChartType2.const_54:
				ChartSeriesRenderer.apyn(graphics, context, valueScale, categoryCount);
				break;
			case ChartType2.const_11:
			case ChartType2.const_26:
			case ChartType2.const_33:
			case ChartType2.const_55:
				ChartSeriesRenderer.PlotPercentAreaSeries(graphics, context, valueScale, categoryCount);
				break;
			case ChartType2.const_43:
				ArcRenderer.PlaceGroupedLabels(graphics, context, categoryOrigin, valueScale, categoryCount);
				break;
			case ChartType2.const_45:
			case ChartType2.const_48:
				ChartLayout3.DrawChartSeries(graphics, context);
				break;
			// const_3, const_4 and const_5 share bffc but call it with no flag, false and true
			// respectively. const_4 and const_5 are also the kinds that get a top padding of 20
			// during layout.
			case ChartType2.const_3:
				LinePainter.bffc(graphics, context, categoryOrigin, valueScale, categoryCount);
				break;
			case ChartType2.const_4:
				LinePainter.bffc(graphics, context, categoryOrigin, valueScale, categoryCount, false);
				break;
			case ChartType2.const_5:
				LinePainter.bffc(graphics, context, categoryOrigin, valueScale, categoryCount, true);
				break;
			}
		}
		state = null;
		stateSaved = false;
		// Text is switched to anti-aliased only when both axdn().acqb() flags are true and the
		// current hint differs. stateSaved records whether Save ran, so RestoreState runs only
		// after a matching Save.
		if (context.GetFrame().axdn().acqb() && context.GetOverlay().axdn().acqb() && context.Mode().TextHint() != TextRenderingHint.AntiAlias)
		{
			state = context.Mode().Save();
			stateSaved = true;
			context.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
		}
		// Bar charts draw their value labels with DrawValueLabels2; other charts use
		// DrawValueLabels.
		if (context.GetSlider().bskr())
		{
			if (isBarType)
			{
				AxisRenderer.DrawValueLabels2(graphics, context.GetSlider());
			}
			else
			{
				AxisRenderer.DrawValueLabels(graphics, context.GetSlider());
			}
		}
		// Bar charts draw category labels with DrawAxisLabels and other charts with DrawAxisLine.
		// Both use the overlay rectangle captured before the series were drawn.
		if (context.GetButtonA().bskr())
		{
			if (isBarType)
			{
				AxisRenderer.DrawAxisLabels(graphics, context.GetButtonA(), categoryCount, overlayBounds);
			}
			else
			{
				AxisRenderer.DrawAxisLine(graphics, context.GetButtonA(), categoryCount, overlayBounds, isBarType);
			}
		}
		if (context.GetTrackA().bskr())
		{
			AxisRenderer.DrawAxis(graphics, context.GetTrackA());
		}
		if (context.GetFrame().axdn().acqb() && context.GetOverlay().axdn().acqb() && stateSaved)
		{
			context.Mode().RestoreState(state);
		}
		// Axis titles are drawn after the state is restored, so they use the original text hint.
		if (context.GetSlider().GetCharts().oxb() && context.GetSlider().bskr())
		{
			DrawAxisTitle(context, graphics, context.GetSlider());
		}
		if (context.GetButtonA().GetCharts().oxb() && context.GetButtonA().bskr())
		{
			DrawAxisTitle(context, graphics, context.GetButtonA());
		}
		if (context.GetTrackA().GetCharts().oxb() && context.GetTrackA().bskr())
		{
			DrawAxisTitle(context, graphics, context.GetTrackA());
		}
		if (context.GetIndicator().oxb())
		{
			context.GetIndicator().bcop();
		}
		// The grid table is drawn at the ytg position and width found during layout, with its own
		// save and restore of the text hint.
		if (context.IsLegendVisible())
		{
			state = null;
			stateSaved = false;
			if (context.GetFrame().axdn().acqb() && context.GetOverlay().axdn().acqb() && context.Mode().TextHint() != TextRenderingHint.AntiAlias)
			{
				state = context.Mode().Save();
				stateSaved = true;
				context.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			}
			GridPainter.DrawGrid(graphics, context.GetScroller(), context.GetScroller().ytg.X, context.GetScroller().ytg.Y, context.GetScroller().ytg.Width, isBarType, false);
			if (context.GetFrame().axdn().acqb() && context.GetOverlay().axdn().acqb() && stateSaved)
			{
				context.Mode().RestoreState(state);
			}
		}
		// This block checks the acqb() flag of the layout's bxwu() instead of the overlay's before
		// switching the text hint.
		if (context.HasTitleFlag())
		{
			state = null;
			stateSaved = false;
			if (context.GetFrame().axdn().acqb() && context.GetLayout2().bxwu().axdn().acqb() && context.Mode().TextHint() != TextRenderingHint.AntiAlias)
			{
				state = context.Mode().Save();
				stateSaved = true;
				context.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			}
			// The same condition that chose the layout branch, read back through bosb, so drawing
			// matches the positions computed earlier.
			if (context.GetChartKind() == ChartType2.const_48 || context.GetChartKind() == ChartType2.const_45 || context.GetLayout2().bosb)
			{
				SeriesPainter2.DrawSeriesLegend(graphics, context.GetLayout2(), firstSeries);
			}
			else
			{
				SeriesPainter2.DrawLegend(graphics, context.GetLayout2(), isBarType, false, firstSeries);
			}
			if (context.GetFrame().axdn().acqb() && context.GetLayout2().bxwu().axdn().acqb() && stateSaved)
			{
				context.Mode().RestoreState(state);
			}
		}
	}

	/// <summary>
	/// Only kinds const_45 and const_48 are changed.
	/// </summary>
	private static void ApplyTypeDefaults(ChartContext2 context)
	{
		ChartType2 chartType = context.GetChartKind();
		if (chartType == ChartType2.const_45 || chartType == ChartType2.const_48)
		{
			// For each series, aqfa(true) is set when aqft() holds. The settings that follow are
			// context-wide but sit inside the loop, so they run once per series.
			foreach (ChartSeries series in context.GetMeter())
			{
				if (series.aqft())
				{
					series.aqfa(true);
				}
				context.SetLegendVisible(false);
				context.GetButtonA().bsjx(false);
				context.GetButtonA().GetCharts().ows(string.Empty);
				context.GetSlider().bsjx(false);
				context.GetSlider().GetCharts().ows(string.Empty);
				((LineStyle)context.GetButtonA().GetFonts()).aohy(ChartLayoutOption.const_0);
				((LineStyle)context.GetButtonA().GetBorders()).aohy(ChartLayoutOption.const_0);
				((LineStyle)context.GetSlider().GetFonts()).aohy(ChartLayoutOption.const_0);
				((LineStyle)context.GetSlider().GetBorders()).aohy(ChartLayoutOption.const_0);
			}
			// The elevation is clamped to 1..90, so 0 becomes 1 and 120 becomes 90.
			if (context.GetGap() < 1)
			{
				context.zsf(1);
			}
			if (context.GetGap() > 90)
			{
				context.zsf(90);
			}
		}
	}

	/// <summary>
	/// Projects the plot floor as a parallelogram centred on (alqy(), alqu()). Its front edge has
	/// length `front`. The depth side is offset horizontally by depth * sin(folded rotation) and
	/// vertically by depth * sin(elevation). With rotation 30, front 200, depth 100 and elevation
	/// 20: slant = 50 and rise ≈ 34.2. In octant 0, corner 0 is at (cx - 125, cy + 17.1) and corner
	/// 1 is at (cx + 75, cy + 17.1).
	/// </summary>
	internal static PointF[] GetLabelCorners(ChartContext2 context)
	{
		PointF center = new PointF(context.GetPaletteHolder().alqy(), context.GetPaletteHolder().alqu());
		// Folds the rotation into 0..45. Rotation 30 stays 30, 60 becomes 30, 100 becomes 10, and
		// 135 becomes 45.
		int angle = context.GetRotation() % 90;
		if (angle >= 45)
		{
			angle = 90 - angle;
		}
		int octant = context.GetRotation() / 45;
		float front;
		float depth;
		// Octants 0, 3, 4, 7 and 8 use alqv() as the front length and alqw() as the depth. The
		// remaining octants swap the two.
		switch (octant)
		{
		case 0:
		case 3:
		case 4:
		case 7:
		case 8:
			front = context.GetPaletteHolder().alqv();
			depth = context.GetPaletteHolder().alqw();
			break;
		default:
			front = context.GetPaletteHolder().alqw();
			depth = context.GetPaletteHolder().alqv();
			break;
		}
		float slant = depth * (float)Math.Sin((double)angle * Math.PI / 180.0);
		float rise = depth * (float)Math.Sin((double)context.GetGap() * Math.PI / 180.0);
		PointF[] corners = new PointF[4];
		PointF[] result = new PointF[4];
		// ProcessPoints runs on both arrays before they are filled. A rotation of 405 or more, or
		// a negative one, gives an octant with no case, and the arrays are returned as
		// ProcessPoints left them.
		DrawingUtils.ProcessPoints(corners);
		DrawingUtils.ProcessPoints(result);
		switch (octant)
		{
		case 0:
		case 8:
			corners[0].X = center.X - (front + slant) / 2f;
			corners[1].X = corners[0].X + front;
			corners[2].X = corners[1].X + slant;
			corners[3].X = corners[0].X + slant;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y - rise;
			corners[3].Y = corners[2].Y;
			// In octants 0 and 8, entries 0 and 1 of the result are the lower front edge, left to
			// right. Entries 2 and 3 are the raised back edge, also left to right.
			result[0] = corners[0];
			result[1] = corners[1];
			result[2] = corners[3];
			result[3] = corners[2];
			break;
		case 1:
			corners[0].X = center.X - (front + slant) / 2f;
			corners[1].X = corners[0].X + slant;
			corners[2].X = corners[1].X + front;
			corners[3].X = corners[0].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y + rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[0];
			result[1] = corners[1];
			result[2] = corners[3];
			result[3] = corners[2];
			break;
		case 2:
			corners[1].X = center.X - (front + slant) / 2f;
			corners[0].X = corners[1].X + slant;
			corners[2].X = corners[1].X + front;
			corners[3].X = corners[0].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y + rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[3];
			result[1] = corners[2];
			result[2] = corners[0];
			result[3] = corners[1];
			break;
		case 3:
			corners[1].X = center.X - (front + slant) / 2f;
			corners[0].X = corners[1].X + front;
			corners[2].X = corners[1].X + slant;
			corners[3].X = corners[2].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y + rise;
			corners[3].Y = corners[2].Y;
			result[0] = corners[3];
			result[1] = corners[2];
			result[2] = corners[0];
			result[3] = corners[1];
			break;
		case 4:
			corners[0].X = center.X + (front + slant) / 2f;
			corners[1].X = corners[0].X - front;
			corners[2].X = corners[1].X - slant;
			corners[3].X = corners[2].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y + rise;
			corners[3].Y = corners[2].Y;
			result[0] = corners[3];
			result[1] = corners[2];
			result[2] = corners[0];
			result[3] = corners[1];
			break;
		case 5:
			corners[0].X = center.X + (front + slant) / 2f;
			corners[1].X = corners[0].X - slant;
			corners[2].X = corners[1].X - front;
			corners[3].X = corners[0].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y - rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[3];
			result[1] = corners[2];
			result[2] = corners[0];
			result[3] = corners[1];
			break;
		case 6:
			corners[1].X = center.X + (front + slant) / 2f;
			corners[0].X = corners[1].X - slant;
			corners[2].X = corners[1].X - front;
			corners[3].X = corners[0].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y - rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[0];
			result[1] = corners[1];
			result[2] = corners[3];
			result[3] = corners[2];
			break;
		case 7:
			corners[1].X = center.X + (front + slant) / 2f;
			corners[0].X = corners[1].X - front;
			corners[2].X = corners[1].X - slant;
			corners[3].X = corners[2].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y - rise;
			corners[3].Y = corners[2].Y;
			result[0] = corners[0];
			result[1] = corners[1];
			result[2] = corners[3];
			result[3] = corners[2];
			break;
		}
		return result;
	}

	/// <summary>
	/// Uses the same corner construction as GetLabelCorners but returns just two corners. Octants 0
	/// to 3 return corners 1 and 2; octants 4 to 7 return corners 0 and 3. The depth-axis title
	/// steps use this edge for space reservation and for final placement.
	/// </summary>
	internal static PointF[] GetLabelEdges(ChartContext2 context)
	{
		PointF center = new PointF(context.GetPaletteHolder().alqy(), context.GetPaletteHolder().alqu());
		int angle = context.GetRotation() % 90;
		if (angle >= 45)
		{
			angle = 90 - angle;
		}
		int octant = context.GetRotation() / 45;
		float front;
		float depth;
		switch (octant)
		{
		case 0:
		case 3:
		case 4:
		case 7:
		case 8:
			front = context.GetPaletteHolder().alqv();
			depth = context.GetPaletteHolder().alqw();
			break;
		default:
			front = context.GetPaletteHolder().alqw();
			depth = context.GetPaletteHolder().alqv();
			break;
		}
		float slant = depth * (float)Math.Sin((double)angle * Math.PI / 180.0);
		float rise = depth * (float)Math.Sin((double)context.GetGap() * Math.PI / 180.0);
		PointF[] corners = new PointF[4];
		PointF[] result = new PointF[2];
		DrawingUtils.ProcessPoints(corners);
		DrawingUtils.ProcessPoints(result);
		switch (octant)
		{
		case 0:
		case 8:
			corners[0].X = center.X - (front + slant) / 2f;
			corners[1].X = corners[0].X + front;
			corners[2].X = corners[1].X + slant;
			corners[3].X = corners[0].X + slant;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y - rise;
			corners[3].Y = corners[2].Y;
			// For octants 0 and 8, this is the right end of the front edge and the raised corner
			// behind it, so the edge is slanted whenever the elevation is non-zero.
			result[0] = corners[1];
			result[1] = corners[2];
			break;
		case 1:
			corners[0].X = center.X - (front + slant) / 2f;
			corners[1].X = corners[0].X + slant;
			corners[2].X = corners[1].X + front;
			corners[3].X = corners[0].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y + rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[1];
			result[1] = corners[2];
			break;
		case 2:
			corners[1].X = center.X - (front + slant) / 2f;
			corners[0].X = corners[1].X + slant;
			corners[2].X = corners[1].X + front;
			corners[3].X = corners[0].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y + rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[1];
			result[1] = corners[2];
			break;
		case 3:
			corners[1].X = center.X - (front + slant) / 2f;
			corners[0].X = corners[1].X + front;
			corners[2].X = corners[1].X + slant;
			corners[3].X = corners[2].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y + rise;
			corners[3].Y = corners[2].Y;
			result[0] = corners[1];
			result[1] = corners[2];
			break;
		case 4:
			corners[0].X = center.X + (front + slant) / 2f;
			corners[1].X = corners[0].X - front;
			corners[2].X = corners[1].X - slant;
			corners[3].X = corners[2].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y + rise;
			corners[3].Y = corners[2].Y;
			result[0] = corners[0];
			result[1] = corners[3];
			break;
		case 5:
			corners[0].X = center.X + (front + slant) / 2f;
			corners[1].X = corners[0].X - slant;
			corners[2].X = corners[1].X - front;
			corners[3].X = corners[0].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y - rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[0];
			result[1] = corners[3];
			break;
		case 6:
			corners[1].X = center.X + (front + slant) / 2f;
			corners[0].X = corners[1].X - slant;
			corners[2].X = corners[1].X - front;
			corners[3].X = corners[0].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y - rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result[0] = corners[0];
			result[1] = corners[3];
			break;
		case 7:
			corners[1].X = center.X + (front + slant) / 2f;
			corners[0].X = corners[1].X - front;
			corners[2].X = corners[1].X - slant;
			corners[3].X = corners[2].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y - rise;
			corners[3].Y = corners[2].Y;
			result[0] = corners[0];
			result[1] = corners[3];
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns one projected corner per octant: 0/8 → 0, 1 → 2, 2 → 1, 3 → 3, 4 → 2, 5 → 0, 6 → 3,
	/// 7 → 1. Callers compare its X with the centre X to decide whether labels or titles belong on
	/// the left or the right side. An octant with no case returns PointF.Empty.
	/// </summary>
	internal static PointF GetLabelAnchor(ChartContext2 context)
	{
		PointF center = new PointF(context.GetPaletteHolder().alqy(), context.GetPaletteHolder().alqu());
		int angle = context.GetRotation() % 90;
		if (angle >= 45)
		{
			angle = 90 - angle;
		}
		int octant = context.GetRotation() / 45;
		float front;
		float depth;
		switch (octant)
		{
		case 0:
		case 3:
		case 4:
		case 7:
		case 8:
			front = context.GetPaletteHolder().alqv();
			depth = context.GetPaletteHolder().alqw();
			break;
		default:
			front = context.GetPaletteHolder().alqw();
			depth = context.GetPaletteHolder().alqv();
			break;
		}
		float slant = depth * (float)Math.Sin((double)angle * Math.PI / 180.0);
		float rise = depth * (float)Math.Sin((double)context.GetGap() * Math.PI / 180.0);
		PointF[] corners = new PointF[4];
		PointF result = PointF.Empty;
		DrawingUtils.ProcessPoints(corners);
		switch (octant)
		{
		case 0:
		case 8:
			corners[0].X = center.X - (front + slant) / 2f;
			corners[1].X = corners[0].X + front;
			corners[2].X = corners[1].X + slant;
			corners[3].X = corners[0].X + slant;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y - rise;
			corners[3].Y = corners[2].Y;
			result = corners[0];
			break;
		case 1:
			corners[0].X = center.X - (front + slant) / 2f;
			corners[1].X = corners[0].X + slant;
			corners[2].X = corners[1].X + front;
			corners[3].X = corners[0].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y + rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result = corners[2];
			break;
		case 2:
			corners[1].X = center.X - (front + slant) / 2f;
			corners[0].X = corners[1].X + slant;
			corners[2].X = corners[1].X + front;
			corners[3].X = corners[0].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y + rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result = corners[1];
			break;
		case 3:
			corners[1].X = center.X - (front + slant) / 2f;
			corners[0].X = corners[1].X + front;
			corners[2].X = corners[1].X + slant;
			corners[3].X = corners[2].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y + rise;
			corners[3].Y = corners[2].Y;
			result = corners[3];
			break;
		case 4:
			corners[0].X = center.X + (front + slant) / 2f;
			corners[1].X = corners[0].X - front;
			corners[2].X = corners[1].X - slant;
			corners[3].X = corners[2].X + front;
			corners[0].Y = center.Y - rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y + rise;
			corners[3].Y = corners[2].Y;
			result = corners[2];
			break;
		case 5:
			corners[0].X = center.X + (front + slant) / 2f;
			corners[1].X = corners[0].X - slant;
			corners[2].X = corners[1].X - front;
			corners[3].X = corners[0].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y - rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result = corners[0];
			break;
		case 6:
			corners[1].X = center.X + (front + slant) / 2f;
			corners[0].X = corners[1].X - slant;
			corners[2].X = corners[1].X - front;
			corners[3].X = corners[0].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y - rise;
			corners[2].Y = corners[1].Y;
			corners[3].Y = corners[0].Y;
			result = corners[3];
			break;
		case 7:
			corners[1].X = center.X + (front + slant) / 2f;
			corners[0].X = corners[1].X - front;
			corners[2].X = corners[1].X - slant;
			corners[3].X = corners[2].X - front;
			corners[0].Y = center.Y + rise / 2f;
			corners[1].Y = corners[0].Y;
			corners[2].Y = corners[1].Y - rise;
			corners[3].Y = corners[2].Y;
			result = corners[1];
			break;
		}
		return result;
	}

	/// <summary>
	/// Draws the axis title through bcop() only when the overlay of the axis's container reports
	/// aofg() false. This is the same test RenderChart applies before drawing series.
	/// </summary>
	private static void DrawAxisTitle(ChartContext2 context, RenderContext graphics, SheetComponentSet axis)
	{
		if (!axis.GetContainer().GetOverlay().aofg())
		{
			axis.GetCharts().bcop();
		}
	}

	/// <summary>
	/// Returns how far a slanted-edge title sits from the edge midpoint: the label length plus
	/// depth * sin(folded rotation), truncated. A 40x12 label at rotation 30 gives 40 + 6 = 46. In
	/// octants 1, 2, 5 and 6 the width and height swap roles.
	/// </summary>
	private static int GetTitleOffset(ChartContext2 context, Size labelSize)
	{
		int angle = context.GetRotation() % 90;
		if (angle >= 45)
		{
			angle = 90 - angle;
		}
		int octant = context.GetRotation() / 45;
		int length;
		int depth;
		switch (octant)
		{
		case 0:
		case 3:
		case 4:
		case 7:
		case 8:
			length = labelSize.Width;
			depth = labelSize.Height;
			break;
		default:
			length = labelSize.Height;
			depth = labelSize.Width;
			break;
		}
		int slant = (int)(depth * Math.Sin((double)angle * Math.PI / 180.0));
		return length + slant;
	}

	/// <summary>
	/// Measures an axis title and removes room for it from plotArea before the label overhang is
	/// handled. An axis of kind const_1 flips the orientation flag, so its title goes to the side
	/// on non-bar charts and along the bottom on bar charts. With a negative elevation, the bottom
	/// path clears the title text instead of reserving space.
	/// </summary>
	private static void ReserveAxisTitleSpace(RenderContext graphics, SheetComponentSet axis, Rectangle bounds, ref Rectangle plotArea, bool isBarType)
	{
		bool originalBarType = isBarType;
		if (axis.bskj() == AxisKind5.const_1)
		{
			isBarType = !isBarType;
		}
		// Side path: the title is measured within 80% of the plot. If it sits left of the centre
		// and the room between the anchor and bounds.X is too small, the plot moves right by the
		// full title width. On the right, the title is placed against the plot's right edge,
		// centred vertically, and the width shrinks.
		if (isBarType)
		{
			SizeF maxSize = new SizeF((float)plotArea.Width * 0.8f, (float)plotArea.Height * 0.8f);
			Size titleSize = axis.GetCharts().bcom(maxSize);
			axis.GetCharts().bcom().aodv.Size = titleSize;
			PointF anchor = GetLabelAnchor(axis.GetContainer());
			if (anchor.X < axis.GetContainer().GetPaletteHolder().alqy())
			{
				if ((int)(anchor.X - (float)bounds.X) < titleSize.Width)
				{
					plotArea.X += titleSize.Width;
					plotArea.Width -= titleSize.Width;
				}
			}
			else if ((int)((float)plotArea.Right - anchor.X) < titleSize.Width)
			{
				axis.GetCharts().bcom().aodv.X = plotArea.Right - titleSize.Width;
				axis.GetCharts().bcom().aodv.Y = plotArea.Y + (plotArea.Height - titleSize.Height) / 2;
				plotArea.Width -= titleSize.Width;
			}
			LabelLayout.LayoutLabels(axis.GetContainer(), plotArea, isBarType);
			return;
		}
		// Bottom path: the front corners decide whether the title sits under a level edge or
		// beside a slanted one.
		PointF[] corners = GetLabelCorners(axis.GetContainer());
		if (axis.GetContainer().GetGap() == 0)
		{
			SizeF maxSize = new SizeF((float)plotArea.Width * 0.8f, (float)plotArea.Height * 0.7f);
			Size titleSize = axis.GetCharts().bcom(maxSize);
			axis.GetCharts().bcom().aodv.Size = titleSize;
			// With elevation 0, the title is pinned to the plot bottom and the height shrinks only
			// by the shortfall. With a bottom of 300, a corner Y of 280 and a 25-pixel title, free
			// = 20 and the shrink is 25 + 2 - 20 = 7.
			axis.GetCharts().bcom().aodv.Y = plotArea.Bottom - titleSize.Height - InnerPadding;
			int freeHeight = plotArea.Bottom - (int)corners[0].Y;
			if (freeHeight < titleSize.Height + InnerPadding)
			{
				plotArea.Height -= titleSize.Height + InnerPadding - freeHeight;
			}
		}
		else if (axis.GetContainer().GetGap() > 0)
		{
			if (corners[0].Y == corners[1].Y)
			{
				SizeF maxSize = new SizeF((float)plotArea.Width * 0.8f, (float)plotArea.Height * 0.7f);
				Size titleSize = axis.GetCharts().bcom(maxSize);
				axis.GetCharts().bcom().aodv.Size = titleSize;
				int freeHeight = 0;
				// originalBarType holds the value before the const_1 flip. Non-bar charts pin the
				// title 8 pixels above the bottom of the fixed bounds snapshot instead of the
				// current plot bottom.
				if (originalBarType)
				{
					axis.GetCharts().bcom().aodv.Y = plotArea.Bottom - titleSize.Height - InnerPadding;
				}
				else
				{
					axis.GetCharts().bcom().aodv.Y = bounds.Bottom - titleSize.Height - InnerPadding * 4;
				}
				freeHeight = plotArea.Bottom - (int)corners[0].Y;
				if (freeHeight < titleSize.Height + InnerPadding)
				{
					plotArea.Height -= titleSize.Height + InnerPadding - freeHeight;
				}
			}
			else
			{
				// For a slanted edge the title is limited to 30% of the plot. Octants 2 and 6
				// check for room right of the edge midpoint, and octants 1 and 5 check for room to
				// its left.
				SizeF maxSize = new SizeF((float)plotArea.Width * 0.3f, (float)plotArea.Height * 0.3f);
				Size titleSize = axis.GetCharts().bcom(maxSize);
				axis.GetCharts().bcom().aodv.Size = titleSize;
				switch (axis.GetContainer().GetRotation() / 45)
				{
				case 2:
				case 6:
					// The midpoint is the absolute X sum cast to int and then halved with integer
					// division, so (101.6 + 200.2) gives 301 / 2 = 150.
					if (plotArea.Right - (int)Math.Abs(corners[0].X + corners[1].X) / 2 < titleSize.Width)
					{
						int overflow = titleSize.Width - (plotArea.Right - (int)Math.Abs(corners[0].X + corners[1].X) / 2);
						plotArea.Width -= overflow;
					}
					break;
				case 1:
				case 5:
					if ((int)Math.Abs(corners[0].X + corners[1].X) / 2 - plotArea.X < titleSize.Width)
					{
						int overflow = titleSize.Width - ((int)Math.Abs(corners[0].X + corners[1].X) / 2 - plotArea.X);
						plotArea.X += overflow;
						plotArea.Width -= overflow;
					}
					break;
				}
				// The test uses only the title height, but the shrink adds InnerPadding. With 10
				// pixels free and a 20-pixel title, the height drops by 20 + 2 - 10 = 12.
				if (plotArea.Bottom - (int)Math.Abs(corners[0].Y + corners[1].Y) / 2 < titleSize.Height)
				{
					plotArea.Height -= titleSize.Height + InnerPadding - (plotArea.Bottom - (int)Math.Abs(corners[0].Y + corners[1].Y) / 2);
				}
			}
			LabelLayout.LayoutLabels(axis.GetContainer(), plotArea, isBarType);
		}
		else
		{
			axis.GetCharts().ows(string.Empty);
		}
	}

	/// <summary>
	/// Works like the bottom path of ReserveAxisTitleSpace but uses the depth edge from
	/// GetLabelEdges. On a slanted edge, octants 0, 4 and 8 check room on the right and 3 and 7 on
	/// the left. The labels are always re-laid out with the bar flag false.
	/// </summary>
	private static void ReserveDepthAxisTitleSpace(RenderContext graphics, SheetComponentSet axis, ref Rectangle plotArea)
	{
		PointF[] edge = GetLabelEdges(axis.GetContainer());
		if (axis.GetContainer().GetGap() == 0)
		{
			SizeF maxSize = new SizeF((float)plotArea.Width * 0.8f, (float)plotArea.Height * 0.7f);
			Size titleSize = axis.GetCharts().bcom(maxSize);
			axis.GetCharts().bcom().aodv.Size = titleSize;
			axis.GetCharts().bcom().aodv.Y = plotArea.Bottom - titleSize.Height - InnerPadding;
			int freeHeight = plotArea.Bottom - (int)edge[0].Y;
			if (freeHeight < titleSize.Height + InnerPadding)
			{
				plotArea.Height -= titleSize.Height + InnerPadding - freeHeight;
			}
		}
		else if (axis.GetContainer().GetGap() > 0)
		{
			if (edge[0].Y == edge[1].Y)
			{
				SizeF maxSize = new SizeF((float)plotArea.Width * 0.8f, (float)plotArea.Height * 0.7f);
				Size titleSize = axis.GetCharts().bcom(maxSize);
				axis.GetCharts().bcom().aodv.Size = titleSize;
				int freeHeight = 0;
				axis.GetCharts().bcom().aodv.Y = plotArea.Bottom - titleSize.Height - InnerPadding;
				freeHeight = plotArea.Bottom - (int)edge[0].Y;
				if (freeHeight < titleSize.Height + InnerPadding)
				{
					plotArea.Height -= titleSize.Height + InnerPadding - freeHeight;
				}
			}
			else
			{
				SizeF maxSize = new SizeF((float)plotArea.Width * 0.3f, (float)plotArea.Height * 0.3f);
				Size titleSize = axis.GetCharts().bcom(maxSize);
				axis.GetCharts().bcom().aodv.Size = titleSize;
				switch (axis.GetContainer().GetRotation() / 45)
				{
				case 0:
				case 4:
				case 8:
					if (plotArea.Right - (int)Math.Abs(edge[0].X + edge[1].X) / 2 < titleSize.Width)
					{
						int overflow = titleSize.Width - (plotArea.Right - (int)Math.Abs(edge[0].X + edge[1].X) / 2);
						plotArea.Width -= overflow;
					}
					break;
				case 3:
				case 7:
					if ((int)Math.Abs(edge[0].X + edge[1].X) / 2 - plotArea.X < titleSize.Width)
					{
						int overflow = titleSize.Width - ((int)Math.Abs(edge[0].X + edge[1].X) / 2 - plotArea.X);
						plotArea.X += overflow;
						plotArea.Width -= overflow;
					}
					break;
				}
				if (plotArea.Bottom - (int)Math.Abs(edge[0].Y + edge[1].Y) / 2 < titleSize.Height)
				{
					plotArea.Height -= titleSize.Height + InnerPadding - (plotArea.Bottom - (int)Math.Abs(edge[0].Y + edge[1].Y) / 2);
				}
			}
			LabelLayout.LayoutLabels(axis.GetContainer(), plotArea, false);
		}
		else
		{
			// With a negative elevation, the depth title text is cleared instead of taking space.
			axis.GetCharts().ows(string.Empty);
		}
	}

	/// <summary>
	/// Places an axis title after the final plot size is known, using the sizes it reserved
	/// earlier. Kind const_1 uses the value-label size and flips the side flag. Other axes use the
	/// category-label size, widened by the tick length unless the labels use position const_3.
	/// </summary>
	private static void PositionAxisTitle(SheetComponentSet axis, Rectangle plotArea, bool isBarType, Size valueLabelSize, Size categoryLabelSize, int tickLength)
	{
		bool sideTitle = isBarType;
		Size labelExtent = Size.Empty;
		ChartContext2 context = axis.GetContainer();
		if (axis.bskj() == AxisKind5.const_1)
		{
			labelExtent = valueLabelSize;
			sideTitle = !isBarType;
		}
		else
		{
			labelExtent = categoryLabelSize;
			if (axis.bslb() != LabelPosition.const_3)
			{
				labelExtent.Width += tickLength;
			}
		}
		if (sideTitle)
		{
			Size titleSize = axis.GetCharts().bcom().aodv.Size;
			PointF anchor = GetLabelAnchor(context);
			// Left of the centre, the title ends where the labels begin: anchor X minus label
			// extent minus title width, or just minus the title width when the labels are const_3.
			// Y centres the title on the anchor raised by half of alqx().
			if (anchor.X < context.GetPaletteHolder().alqy())
			{
				axis.GetCharts().bcom().aodv.X = ((axis.bslb() != LabelPosition.const_3) ? ((int)(anchor.X - (float)labelExtent.Width - (float)titleSize.Width)) : ((int)(anchor.X - (float)titleSize.Width)));
				axis.GetCharts().bcom().aodv.Y = (int)(anchor.Y - context.GetPaletteHolder().alqx() / 2f - (float)(titleSize.Height / 2));
			}
			else if ((int)((float)plotArea.Right - anchor.X) >= titleSize.Width)
			{
				// On the right side, the title is placed only when the plot has room for it.
				// Otherwise the position set during reservation stands.
				axis.GetCharts().bcom().aodv.X = ((axis.bslb() != LabelPosition.const_3) ? ((int)(anchor.X + (float)labelExtent.Width)) : ((int)anchor.X));
				axis.GetCharts().bcom().aodv.Y = (int)(anchor.Y - context.GetPaletteHolder().alqx() / 2f - (float)(titleSize.Height / 2));
			}
		}
		else
		{
			PointF[] corners = GetLabelCorners(context);
			// A level front edge centres the title's X on the edge midpoint when the elevation is
			// not negative. It returns without touching Y, which keeps the Y set during
			// reservation.
			if (corners[0].Y == corners[1].Y)
			{
				if (context.GetGap() >= 0)
				{
					axis.GetCharts().bcom().aodv.X = (int)((corners[0].X + corners[1].X) / 2f - (float)(axis.GetCharts().bcom().aodv.Width / 2));
				}
				return;
			}
			// Rotations in [45, 90) or [225, 270) put the title left of the slanted edge's
			// midpoint by its width plus GetTitleOffset. All other rotations put it to the right
			// of the midpoint by that offset.
			if (context.GetRotation() >= 45 && context.GetRotation() < 90 || context.GetRotation() >= 225 && context.GetRotation() < 270)
			{
				axis.GetCharts().bcom().aodv.X = (int)(Math.Abs(corners[0].X + corners[1].X) / 2f - (float)axis.GetCharts().bcom().aodv.Width - (float)GetTitleOffset(context, labelExtent));
			}
			else
			{
				axis.GetCharts().bcom().aodv.X = (int)(Math.Abs(corners[0].X + corners[1].X) / 2f + (float)GetTitleOffset(context, labelExtent));
			}
			axis.GetCharts().bcom().aodv.Y = (int)(Math.Abs(corners[0].Y + corners[1].Y) / 2f);
		}
	}

	/// <summary>
	/// Appends one label per series, in series order, to the existing GetTrackA label list without
	/// clearing it first. It then sets the axis numbers: bsjz(0), bsjv(series count), bsju(bsle())
	/// and bsjy(bsku() / 2). Three series give bsjv(3.0).
	/// </summary>
	private static void FillSeriesAxisLabels(ChartContext2 context)
	{
		SheetComponentSet seriesAxis = context.GetTrackA();
		ArrayList labels = context.GetTrackA().bshk;
		IList seriesList = context.GetMeter().bqav();
		for (int i = 0; i < seriesList.Count; i++)
		{
			ChartSeries series = (ChartSeries)seriesList[i];
			labels.Add(series.GetTitleText());
		}
		seriesAxis.bsjz(0.0);
		seriesAxis.bsjv((double)seriesList.Count);
		seriesAxis.bsju((double)seriesAxis.bsle());
		seriesAxis.bsjy(seriesAxis.bsku() / 2.0);
	}

	/// <summary>
	/// Only kinds const_4 and const_5 get a top padding of 20. Layout applies this after
	/// ChartAxisLayout.anmu and before the log-scale step.
	/// </summary>
	private static void ApplyTopPadding(ChartContext2 context)
	{
		if (context.GetChartKind() == ChartType2.const_4 || context.GetChartKind() == ChartType2.const_5)
		{
			context.SetPaddingTop(20);
		}
	}
}
