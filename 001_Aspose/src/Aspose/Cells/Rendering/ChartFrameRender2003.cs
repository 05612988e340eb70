/*
 * Positions, sizes and supplies the font for one chart element drawn in the older chart format: a
 * plot area, legend, chart title, axis title, data label, display unit or trendline label.
 * Position and size are stored as fractions of the chart, and the int properties convert them to
 * and from a 4000-unit scale. For plot areas and legends those values are clamped so the frame
 * cannot start before the chart or run past its far edge. SetActualRect and SetActualRectFraction
 * start from DefaultRect, apply any manually set offsets in pixels, and keep label-type frames 5
 * pixels inside the chart. GetBoundFraction runs SetActualRect and turns the result back into
 * fractions of the padded chart, and GetDefaultBoundFraction does the same for DefaultRect with
 * the scale chosen by getScaleFraction and the get*ScaleLength methods.
 */
using System.Drawing;

using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	///22.3 CChartFormat Module
	/// </summary>
	internal class ChartFrameRender2003 : ChartFrameRender
	{
        /// <summary>
        /// When true, label-type frames (axis titles, data labels, display units, trendline labels)
        /// are measured against the whole chart: scale 4000, fraction 1.0 and the padded chart
        /// width. For BarStacked data labels it also turns off the swap of x and y offsets in the
        /// positioning methods.
        /// </summary>
        private bool _useCrtLayout12Position = false;

        /// <summary>
        /// Cached 70% copy of m_font for sub- and superscript text; m_scaledFontSource records
        /// which m_font it was built from so a replaced font triggers a rebuild.
        /// </summary>
        private System.Drawing.Font m_scaledFont;
        private System.Drawing.Font m_scaledFontSource;

		/// <summary>
		/// The area and border renderers are created here as the 2003 types, which the AreaInternal
		/// and BorderInternal casts rely on.
		/// </summary>
		internal ChartFrameRender2003(ChartRender2003 chart, object parent, AreaParentTypeChart frameType) : base(chart, parent)
		{
			this.area = new AreaRender2003(chart);
			this.border  = new LineRender2003(chart);
			this.fontColor = Color.Black;
			this.areaParentType = frameType;
		}

		internal ChartRender2003 Chart
		{
			get
			{
				return (ChartRender2003) this.chart;
			} 
		}

		internal AreaRender2003 AreaInternal
		{
			get
			{
				return (AreaRender2003) this.area;
			}
		}

		internal LineRender2003 BorderInternal
		{
			get
			{
				return (LineRender2003) this.border;
			}
		}

		/// <summary>
		///Font render
		/// </summary>
		public override System.Drawing.Font Font
		{
			get
			{
				// The font is created lazily on first read, and that first read also overwrites
				// FontColor, so a color set before the font was first read is replaced by black or
				// by the chart's color.
				if (m_font == null)
				{
					if (areaParentType == AreaParentTypeChart.ChartArea)
					{
						m_font = UtilDrawing.CreateFont("Arial", 10.0f, FontStyle.Regular);
						this.FontColor = Color.Black;
					}
					else
					{
						m_font = UtilDrawing.CreateFont(this.chart.Font);
						this.FontColor = this.chart.FontColor;
					}
				}
				// Sub- and superscript text gets a font at 70% of the stored size, kept until the
				// stored font changes, so 10 pt becomes 7 pt. The stored font keeps its full size.
				if (this.FontEffect.IsSubscript || this.FontEffect.IsSuperscript)
				{
					if (m_scaledFont == null || m_scaledFontSource != m_font)
					{
						m_scaledFont = new System.Drawing.Font(m_font.FontFamily, 0.7f * m_font.Size, m_font.Style, GraphicsUnit.Point);
						m_scaledFontSource = m_font;
					}
					return m_scaledFont;
				}
				return m_font;
			}
			set
			{
				m_font = value;
			}
		}

		/// <summary>
		/// Shares m_font with Font, so whichever property is read first creates it; unlike Font,
		/// this property never returns the 70% sub- or superscript size.
		/// </summary>
		internal override System.Drawing.Font OriginalFont
		{
			get
			{
				if (m_font == null)
				{
					if (areaParentType == AreaParentTypeChart.ChartArea)
					{
						m_font = UtilDrawing.CreateFont("Arial", 10.0f, FontStyle.Regular);
						this.FontColor = Color.Black;
					}
					else
					{
						m_font = UtilDrawing.CreateFont(this.chart.Font);
						this.FontColor = this.chart.FontColor;
					}
				}
				return m_font;
			}
		}

		/// <summary>
		///Color render
		/// </summary>
		public override Color FontColor
		{
			get
			{
				return fontColor;
			}
			set
			{
				fontColor = value;
			}
		}

		/// <summary>
		///Width render
		/// </summary>
		public override int Width
		{
			get
			{
				switch (this.areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						// Plot areas and legends with a manual size are clipped at the chart's far
						// edge. A width that would pass it is replaced by the room left after the
						// X offset, in the same way WidthRatioToChart returns 1 minus X.
						if (!this.IsSizeAuto && widthRatioToChart + this.XRatioToChart > 1)
						{
							return 4000 - FractionToUnit4000(this.xRatioToChart);
						}
						// Other frame types return the stored width unchanged, even when it runs
						// past the chart.
						return FractionToUnit4000(widthRatioToChart);
					}
					default:
					{
						return FractionToUnit4000(widthRatioToChart);
					}
				}
			}
			set
			{
				// Width and Height share the single isSizeAuto flag, so setting either one marks
				// the whole size as manual.
				widthRatioToChart = Unit4000ToFraction(value);
				isSizeAuto = false;
			}
		}

		/// <summary>
		///Height render
		/// </summary>
		public override int Height
		{
			get
			{
				switch (this.areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						// Same far-edge clip as Width, applied vertically with the Y offset.
						if (!this.IsSizeAuto && this.heightRatioToChart + this.yRatioToChart > 1)
						{
							return 4000 - FractionToUnit4000(this.yRatioToChart);
						}
						return FractionToUnit4000(this.heightRatioToChart);
					}
					default:
					{
						return FractionToUnit4000(this.heightRatioToChart);
					}
				}
			}
			set
			{
				heightRatioToChart = Unit4000ToFraction(value);
				isSizeAuto = false;
			}
		}

		/// <summary>
		///X render
		/// </summary>
		public override int X
		{
			get
			{
				switch (this.areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						// A negative stored offset is reported as 0 for plot areas and legends.
						// Other frames pass negative offsets through, because the positioning
						// methods use them as signed pixel offsets.
						return this.xRatioToChart < 0 ? 0 : this.FractionToUnit4000(this.xRatioToChart);
					}
					default:
					{
						return FractionToUnit4000(this.xRatioToChart);
					}
				}
			}
			set
			{
				xRatioToChart = Unit4000ToFraction(value);
				isXAuto = false;
			}
		}

		/// <summary>
		///Y render
		/// </summary>
		public override int Y
		{
			get
			{
				switch (this.areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						return this.yRatioToChart < 0 ? 0 : this.FractionToUnit4000(this.yRatioToChart);
					}
					default:
					{
						return FractionToUnit4000(this.yRatioToChart);
					}
				}
			}
			set
			{
				yRatioToChart = Unit4000ToFraction(value);
				isYAuto = false;
			}
		}

		/// <summary>
		/// Titles, plot areas and legends always use the full scale of 4000. Label-type frames use
		/// 1000 unless they are edge-anchored or use the layout-12 position, which matches the 0.25
		/// that getScaleFraction returns for them (1000 / 4000).
		/// </summary>
		protected override int getScale()
		{
			switch (this.areaParentType)
			{
				case AreaParentTypeChart.PlotArea:
				case AreaParentTypeChart.ChartTitle:
				case AreaParentTypeChart.Legend:
					{
						return 4000;
					}
				case AreaParentTypeChart.AxisTitle:
				case AreaParentTypeChart.DataLabel:
				case AreaParentTypeChart.DisplayUnit:
				case AreaParentTypeChart.TrendlineDataLabel:
					{
						if (this.IsEdge || this._useCrtLayout12Position)
						{
							return 4000;
						}
						else
						{
							return 1000;
						}
					}
			}
			// Frame types not listed above fall back to the stored scaleFraction expressed in 4000
			// units.
			return FractionToUnit4000(scaleFraction);
		}

		/// <summary>
		///set ActualRect
		/// </summary>
		internal override void SetActualRect()
		{
			// Starts from the default rectangle, so any part not overridden below (auto size or
			// auto position) keeps its default value.
			ActualRect.X = DefaultRect.X;
			ActualRect.Y = DefaultRect.Y;
			ActualRect.Width = DefaultRect.Width;
			ActualRect.Height = DefaultRect.Height;
			ChartTypeChart type = this.ResembleType;
			int chartPadding = 5;
            // For data labels, the unrotated size is recorded on the parent's labels renderer
            // before any move. A parent that is neither a point nor a series leaves the default
            // rectangle untouched. Pie and doughnut labels also stop here and keep their default
            // position.
            if (areaParentType == AreaParentTypeChart.DataLabel)
            {
                DataLabelsRender render = null;

                if (Parent is ChartPointRender2003)
                    render = ((ChartPointRender2003)Parent).DataLabelsInternal;
                else if (Parent is SeriesRender2003)
                    render = ((SeriesRender2003)Parent).DataLabelsInternal;
                else
                    return;
                    
                render.SizeOfNoRotation.Width = ActualRect.Width;
                render.SizeOfNoRotation.Height = ActualRect.Height;

                if (type == ChartTypeChart.Pie || type == ChartTypeChart.Doughnut)
                    return;
            }
			// Only legends take a manual pixel size here; other frames keep the default size even
			// when isSizeAuto is false.
			if (!isSizeAuto)
			{
				if (this.areaParentType == AreaParentTypeChart.Legend)
				{
					Size size = GetPixelSize();
					ActualRect.Width = size.Width;
					ActualRect.Height = size.Height;
				}
			}
			if (!isXAuto)
			{
				// Non-edge data and trendline labels treat the stored X ratio as an offset from
				// their default position instead of an absolute position.
				if (this.areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge 
					|| this.areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge)
				{
					int pos = ActualRect.X;
                    // Bar charts swap the axes: xRatioToChart is temporarily replaced by the Y
                    // ratio so GetPixelX reads it, and the offset is subtracted. The saved value
                    // must be restored, or the frame's stored X offset would stay overwritten.
                    if (type == ChartTypeChart.Bar ||
                        ((type == ChartTypeChart.BarStacked) && !_useCrtLayout12Position) ||
                        type == ChartTypeChart.Bar100PercentStacked)
					{
						double save = xRatioToChart;
						xRatioToChart = yRatioToChart;
						pos = pos - GetPixelX();
						xRatioToChart = save;
					}
					else
					{
						pos = pos + GetPixelX();
					}
					// Keeps the label at least 5 pixels from the left. If its right edge plus 5
					// would pass the chart width, it is moved left so the right edge sits 5 pixels
					// inside. Example: chart width 400, label width 100, pos 350 gives Right 450,
					// so X becomes 400 - 5 - 100 = 295. A label wider than the chart width minus
					// 10 ends up with X below 5.
					ActualRect.X = pos >= chartPadding ? pos: chartPadding ;
					if ((ActualRect.Right + chartPadding) > chart.Width)
					{
						ActualRect.X = chart.Width - chartPadding - ActualRect.Width;
					}
				}
				else if (this.areaParentType == AreaParentTypeChart.ChartTitle && !IsEdge
					|| this.areaParentType == AreaParentTypeChart.AxisTitle && !IsEdge
					|| this.areaParentType == AreaParentTypeChart.DisplayUnit && !IsEdge)
				{
					int pos = ActualRect.X;

					// Axis titles on left or right axes move right with the offset when
					// IsTitleNear is true and left when it is false. Titles on top or bottom axes
					// read the Y ratio through the same swap-and-restore as bar labels.
					if (this.Parent is AxisRender2003 && areaParentType == AreaParentTypeChart.AxisTitle)
					{
						AxisRender2003 axis = (AxisRender2003) this.Parent;
						if (axis.AxisPositionType == AxisPositionTypeChart.Left 
							|| axis.AxisPositionType == AxisPositionTypeChart.Right)
						{
							if (axis.IsTitleNear)
							{
								pos = pos + GetPixelX();
							}
							else
							{
								pos = pos - GetPixelX();
							}
						}				
						else if (axis.AxisPositionType == AxisPositionTypeChart.Bottom 
							|| axis.AxisPositionType == AxisPositionTypeChart.Top)
						{
							double save = xRatioToChart;
							xRatioToChart = yRatioToChart;
							pos = pos + GetPixelX();
							xRatioToChart = save;
						}
						else
						{
							pos = pos + GetPixelX();
						}
					}
					else
					{
						// Non-edge chart titles and display units, and axis titles whose parent is
						// not an axis renderer, add the plain X offset to the default position.
						pos = pos + GetPixelX();
					}

					ActualRect.X = pos >= chartPadding ? pos : chartPadding;
					if ((ActualRect.Right + chartPadding) > chart.Width)
					{
						ActualRect.X = chart.Width - chartPadding - ActualRect.Width;
					}
				}
				else
				{
					// The plot area keeps its default X here. Legends and edge-anchored frames use
					// GetPixelX as an absolute position, and legends are shifted a further 5
					// pixels for the padding.
					if (areaParentType == AreaParentTypeChart.PlotArea)
					{
					}
					else if (areaParentType == AreaParentTypeChart.Legend)
					{
						ActualRect.X = GetPixelX();
						ActualRect.X += chartPadding;
					}
					else
					{
						ActualRect.X = GetPixelX();
					}
				}
			}
			if (!isYAuto)
			{
                // The vertical pass mirrors the horizontal one: bar-type labels read the X ratio
                // through a swap, subtract it and restore yRatioToChart afterwards.
                if (this.areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge 
					|| this.areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge)
				{
					int pos = ActualRect.Y;
                    if (type == ChartTypeChart.Bar ||
                        ((type == ChartTypeChart.BarStacked) && !_useCrtLayout12Position) ||
                        type == ChartTypeChart.Bar100PercentStacked)
					{
						double save = yRatioToChart;
						yRatioToChart = xRatioToChart;
						pos = pos - GetPixelY();
						yRatioToChart = save;
					}
					else
					{
						pos = pos + GetPixelY();
					}
					// Same 5-pixel clamp as for X, checked against the chart height.
					ActualRect.Y = pos >= chartPadding ? pos : chartPadding;
					if ((ActualRect.Bottom + chartPadding) > chart.Height)
					{
						ActualRect.Y = chart.Height - chartPadding - ActualRect.Height;
					}
				}
				else if (this.areaParentType == AreaParentTypeChart.ChartTitle && !IsEdge
					|| this.areaParentType == AreaParentTypeChart.AxisTitle && !IsEdge
					|| this.areaParentType == AreaParentTypeChart.DisplayUnit && !IsEdge)
				{
					int pos = ActualRect.Y;

					if (this.Parent is AxisRender2003 && areaParentType == AreaParentTypeChart.AxisTitle)
					{
						AxisRender2003 axis = (AxisRender2003)this.Parent;
						// Vertically, titles of left or right axes always move up by the offset.
						// Titles of top or bottom axes read the X ratio and move up when
						// IsTitleNear is true and down otherwise.
						if (axis.AxisPositionType == AxisPositionTypeChart.Left
							|| axis.AxisPositionType == AxisPositionTypeChart.Right)
						{
							pos = pos - GetPixelY();
						}
						else if (axis.AxisPositionType == AxisPositionTypeChart.Bottom
							|| axis.AxisPositionType == AxisPositionTypeChart.Top)
						{
							double save = yRatioToChart;
							yRatioToChart = xRatioToChart;
							if (axis.IsTitleNear)
							{
								pos = pos - GetPixelY();
							}
							else
							{
								pos = pos + GetPixelY();
							}
							yRatioToChart = save;
						}
						else
						{
							pos = pos + GetPixelY();
						}
					}
					else
					{
						pos = pos + GetPixelY();
					}

					ActualRect.Y = pos >= chartPadding ? pos : chartPadding;
					if ((ActualRect.Bottom + chartPadding) > chart.Height)
					{
						ActualRect.Y = chart.Height - chartPadding - ActualRect.Height;
					}
				}
				else
				{
					// The plot area keeps its default Y here. Legends are placed absolutely 5
					// pixels below GetPixelY, and other edge-anchored frames are placed at
					// GetPixelY.
					if (areaParentType == AreaParentTypeChart.PlotArea)
					{
					}
					else if (areaParentType == AreaParentTypeChart.Legend)
					{
						ActualRect.Y = GetPixelY();
						ActualRect.Y += chartPadding;
					}
					else
					{
						ActualRect.Y = GetPixelY();
					}
				}
			}
		}

		/// <summary>
		///WidthRatioToChart render
		/// </summary>
		public override double WidthRatioToChart
		{
			get
			{
				switch (this.areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						// Clamp example: X ratio 0.3 and width ratio 0.8 sum to 1.1, which is over
						// 1, so 1 - 0.3 = 0.7 is returned. The stored width stays 0.8.
						if (!this.IsSizeAuto && widthRatioToChart + this.XRatioToChart > 1)
						{
							return 1 - this.XRatioToChart;
						}
						return widthRatioToChart;
					}
					default:
					{
						return widthRatioToChart;
					}
				}
			}
			set
			{
                widthRatioToChart = value;
                isSizeAuto = false;
			}
		}

		/// <summary>
		///HeightRatioToChart render
		/// </summary>
		public override double HeightRatioToChart
		{
			get
			{
				switch (areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						// Same clamp as WidthRatioToChart, vertically: Y 0.6 with height 0.5
						// returns 0.4.
						if (!IsSizeAuto && heightRatioToChart + YRatioToChart > 1)
						{
							return 1 - this.YRatioToChart;
						}
						return heightRatioToChart;
					}
					default:
					{
						return heightRatioToChart;
					}
				}
			}
			set
			{
                heightRatioToChart = value;
				isSizeAuto = false;
			}
		}

		/// <summary>
		///XRatioToChart render
		/// </summary>
		public override double XRatioToChart
		{
			get
			{
				switch (this.areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						// Negative offsets read as 0 only for plot areas and legends; all other
						// frames get the raw signed value.
						if (this.xRatioToChart < 0)
						{
							return 0;
						}
						return this.xRatioToChart;
					}
					default:
					{
						return xRatioToChart;
					}
				}
			}
			set
			{
				xRatioToChart = value;
				isXAuto = false;
			}
		}

		/// <summary>
		///YRatioToChart render
		/// </summary>
		public override double YRatioToChart
		{
			get
			{
				switch (this.areaParentType)
				{
					case AreaParentTypeChart.PlotArea:
					case AreaParentTypeChart.Legend:
					{
						if (this.yRatioToChart < 0)
						{
							return 0;
						}
						return this.yRatioToChart;
					}
					default:
					{
						return this.yRatioToChart;
					}
				}
			}
			set
			{
				yRatioToChart = value;
				isYAuto = false;
			}
		}


		/// <summary>
		/// Returns the share of the chart that one full scale covers. Label-type frames that are
		/// not edge-anchored and do not use the layout-12 position get 0.25, matching the
		/// 1000-of-4000 scale in getScale.
		/// </summary>
		protected override double getScaleFraction()
		{
			switch (this.areaParentType)
			{
				case AreaParentTypeChart.PlotArea:
				case AreaParentTypeChart.ChartTitle:
				case AreaParentTypeChart.Legend:
				{
					return 1.0;
				}
				case AreaParentTypeChart.AxisTitle:
				case AreaParentTypeChart.DataLabel:
				case AreaParentTypeChart.DisplayUnit:
				case AreaParentTypeChart.TrendlineDataLabel:
				{
					if (this.IsEdge || this._useCrtLayout12Position)
					{
						return 1.0;
					}
					return 0.25;
				}
			}
			return scaleFraction;
		}

		

		/// <summary>
		///AreaBounds
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal RectangleF GetBoundFraction()
		{
			// Recomputes ActualRect first, so the result always reflects the current ratios and
			// auto flags.
			SetActualRect();
			RectangleF rect = new RectangleF(ActualRect.X, ActualRect.Y, ActualRect.Width, ActualRect.Height);
			int chartPadding = 5;
			// Removes the 5-pixel padding only when the coordinate is larger than it, so the
			// origin stays non-negative; the chart size used below is also reduced by 10.
			if (rect.X > chartPadding)
			{
				rect.X -= chartPadding;
			}
			if (rect.Y > chartPadding)
			{
				rect.Y -= chartPadding;
			}
			int h = chart.Height - 2 * chartPadding;
			int w = chart.Width - 2 * chartPadding;
            ChartTypeChart chartType = ChartTypeChart.Column;

            // Only data labels need the series chart type. A parent that is not a series is cast
            // to a point renderer, so another parent type throws here.
            if (areaParentType == AreaParentTypeChart.DataLabel)
            {
                if (parent is SeriesRender2003)
                {
                    chartType = ((SeriesRender2003) parent).ResembleType;
                }
                else
                {
                    chartType = ((ChartPointRender2003)parent).ChartPoints.ASeries.ResembleType;
                }
            }

            // Kept because rect.X is overwritten below, while bar labels still need the original X
            // for their Y fraction.
            float originalX = rect.X;

            if (areaParentType == AreaParentTypeChart.DataLabel)
            {
                // For bar data labels the axes are swapped: the X fraction comes from Y over the
                // padded height and the Y fraction from the original X over the padded width.
                // Example: chart 410 by 310 gives w 400 and h 300, and a padded rect at (100, 60)
                // yields X 0.2 and Y 0.25.
                if (chartType == ChartTypeChart.Bar)
                {
                    rect.X = (float)rect.Y / h;
                }
                else
                {
                    rect.X = (float)rect.X / w;
                }
            }
            else
            {
                rect.X = (float)rect.X / w;
            }

            if (areaParentType == AreaParentTypeChart.DataLabel)
            {
                if (chartType == ChartTypeChart.Bar)
                {
                    rect.Y = (float)originalX / w;
                }
                else
                {
                    rect.Y = (float)rect.Y / h;
                }
            }
            else
            {
                rect.Y = (float)rect.Y / h;
            }

			// Width and height are divided by the padded chart size without any swap, even for bar
			// labels.
			rect.Width = (float)rect.Width / w;
			rect.Height = (float)rect.Height / h;
			return rect;
		}

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal RectangleF GetDefaultBoundFraction()
		{
			// Works on DefaultRect only and does not call SetActualRect, so the result ignores
			// manual offsets and sizes.
			RectangleF defaultRect = new RectangleF(DefaultRect.X, DefaultRect.Y, DefaultRect.Width, DefaultRect.Height);
			int chartPadding = 5;
			if (defaultRect.X > chartPadding)
			{
				defaultRect.X -= chartPadding;
			}
			if (defaultRect.Y > chartPadding)
			{
				defaultRect.Y -= chartPadding;
			}

			// Each value is scaled by getScaleFraction and divided by the matching scale length.
			// Example: default X 105 becomes 100 after padding; for a title on a 410-pixel-wide
			// chart that gives 1.0 * 100 / 400 = 0.25.
			defaultRect.X = (float)getScaleFraction() * defaultRect.X / getXScaleLength();
			defaultRect.Y = (float)getScaleFraction() * defaultRect.Y / getYScaleLength();
			defaultRect.Width = (float)getScaleFraction() * defaultRect.Width / getXScaleLength();
			defaultRect.Height = (float)getScaleFraction() * defaultRect.Height / getYScaleLength();
			return defaultRect;
		}


		/// <summary>
		/// Modifies the actual position of the chart frame relative to the size and position of the chart.
		/// </summary>
		internal override void SetActualRectFraction()
		{
			// Follows the same steps as SetActualRect and writes the same ActualRect fields,
			// including the data-label early exits, bar-chart swaps and 5-pixel clamps.
			ActualRect.X = DefaultRect.X;
			ActualRect.Y = DefaultRect.Y;
			ActualRect.Width = DefaultRect.Width;
			ActualRect.Height = DefaultRect.Height;
			ChartTypeChart type = this.ResembleType;
			int chartPadding = 5;
			if (areaParentType == AreaParentTypeChart.DataLabel)
			{
                DataLabelsRender render = null;

                if (Parent is ChartPointRender2003)
                    render = ((ChartPointRender2003) Parent).DataLabelsInternal;
                else if (Parent is SeriesRender2003)
                    render = ((SeriesRender2003) Parent).DataLabelsInternal;
                else
                    return;

                render.SizeOfNoRotation.Width = ActualRect.Width;
                render.SizeOfNoRotation.Height = ActualRect.Height;

                if (type == ChartTypeChart.Pie || type == ChartTypeChart.Doughnut)
                    return;
			}
			if (!isSizeAuto)
			{
				if (areaParentType == AreaParentTypeChart.Legend)
				{
					Size size = GetPixelSize();
					ActualRect.Width = size.Width;
					ActualRect.Height = size.Height;
				}
			}
			if (!isXAuto)
			{
                if (this.areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge
                    || this.areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge)
				{
					// Bar-type labels read the Y ratio through GetPixelX and subtract it. The
					// saved X ratio is put back so the stored offset is not lost.
					int pos = ActualRect.X;
                    if (type == ChartTypeChart.Bar ||
                        ((type == ChartTypeChart.BarStacked) && !_useCrtLayout12Position) ||
                        type == ChartTypeChart.Bar100PercentStacked)
					{
						double save = xRatioToChart;
						xRatioToChart = yRatioToChart;
						pos = pos - GetPixelX();
						xRatioToChart = save;
					}
					else
					{
						pos = pos + GetPixelX();
					}
					// Clamp to 5 pixels from the left, then pull back inside the right edge by 5
					// pixels when needed.
					ActualRect.X = pos >= chartPadding ? pos: chartPadding;
					if ((ActualRect.Right + chartPadding) > chart.Width)
					{
						ActualRect.X = chart.Width - chartPadding - ActualRect.Width;
					}
				}
                else if (this.areaParentType == AreaParentTypeChart.ChartTitle && !IsEdge
                    || this.areaParentType == AreaParentTypeChart.AxisTitle && !IsEdge
                    || this.areaParentType == AreaParentTypeChart.DisplayUnit && !IsEdge)
				{
					int pos = ActualRect.X;

					// Axis-title X placement follows the rules in SetActualRect: near or far for
					// side axes, swapped ratio for top and bottom axes.
					if (this.Parent is AxisRender2003 && areaParentType == AreaParentTypeChart.AxisTitle)
					{
						AxisRender2003 axis = (AxisRender2003) this.Parent;
						if (axis.AxisPositionType == AxisPositionTypeChart.Left 
							|| axis.AxisPositionType == AxisPositionTypeChart.Right)
						{
							if (axis.IsTitleNear)
							{
								pos = pos + GetPixelX();
							}
							else
							{
								pos = pos - GetPixelX();
							}
						}				
						else if (axis.AxisPositionType == AxisPositionTypeChart.Bottom 
							|| axis.AxisPositionType == AxisPositionTypeChart.Top)
						{
							double save = xRatioToChart;
							xRatioToChart = yRatioToChart;
							pos = pos + GetPixelX();
							xRatioToChart = save;
						}
						else
						{
							pos = pos + GetPixelX();
						}
					}
					else
					{
						pos = pos + GetPixelX();
					}

					ActualRect.X = pos >= chartPadding ? pos : chartPadding;
					if ((ActualRect.Right + chartPadding) > chart.Width)
					{
						ActualRect.X = chart.Width - chartPadding - ActualRect.Width;
					}
				}
				else
				{
					// Plot area keeps its default X; the legend is placed absolutely with 5 pixels
					// of padding; other frames are placed absolutely.
					if (areaParentType == AreaParentTypeChart.PlotArea)
					{
					}
					else if (areaParentType == AreaParentTypeChart.Legend)
					{
						ActualRect.X = GetPixelX();
						ActualRect.X += chartPadding;
					}
					else
					{
						ActualRect.X = GetPixelX();
					}
				}
			}
			if (!isYAuto)
			{
                if (this.areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge
                    || this.areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge)
				{
					// Vertical counterpart: bar-type labels read the X ratio and subtract it, then
					// restore yRatioToChart.
					int pos = ActualRect.Y;
                    if (type == ChartTypeChart.Bar ||
                        ((type == ChartTypeChart.BarStacked) && !_useCrtLayout12Position) ||
                        type == ChartTypeChart.Bar100PercentStacked)
					{
						double save = yRatioToChart;
						yRatioToChart = xRatioToChart;
						pos = pos - GetPixelY();
						yRatioToChart = save;
					}
					else
					{
						pos = pos + GetPixelY();
					}
					ActualRect.Y = pos >= chartPadding ? pos : chartPadding;
					if ((ActualRect.Bottom + chartPadding) > chart.Height)
					{
						ActualRect.Y = chart.Height - chartPadding - ActualRect.Height;
					}
				}
                else if (this.areaParentType == AreaParentTypeChart.ChartTitle && !IsEdge
                    || this.areaParentType == AreaParentTypeChart.AxisTitle && !IsEdge
                    || this.areaParentType == AreaParentTypeChart.DisplayUnit && !IsEdge)
				{
					int pos = ActualRect.Y;

					// Side-axis titles move up by the offset; top and bottom axis titles use the
					// swapped ratio and move up when IsTitleNear is true and down otherwise.
					if (this.Parent is AxisRender2003 && areaParentType == AreaParentTypeChart.AxisTitle)
					{
						AxisRender2003 axis = (AxisRender2003)this.Parent;
						if (axis.AxisPositionType == AxisPositionTypeChart.Left
							|| axis.AxisPositionType == AxisPositionTypeChart.Right)
						{
							pos = pos - GetPixelY();
						}
						else if (axis.AxisPositionType == AxisPositionTypeChart.Bottom
							|| axis.AxisPositionType == AxisPositionTypeChart.Top)
						{
							double save = yRatioToChart;
							yRatioToChart = xRatioToChart;
							if (axis.IsTitleNear)
							{
								pos = pos - GetPixelY();
							}
							else
							{
								pos = pos + GetPixelY();
							}
							yRatioToChart = save;
						}
						else
						{
							pos = pos + GetPixelY();
						}
					}
					else
					{
						pos = pos + GetPixelY();
					}

					ActualRect.Y = pos >= chartPadding ? pos : chartPadding;
					if ((ActualRect.Bottom + chartPadding) > chart.Height)
					{
						ActualRect.Y = chart.Height - chartPadding - ActualRect.Height;
					}
				}
				else
				{
					// Plot area keeps its default Y, the legend goes 5 pixels below GetPixelY, and
					// other frames go to GetPixelY.
					if (areaParentType == AreaParentTypeChart.PlotArea)
					{
					}
					else if (areaParentType == AreaParentTypeChart.Legend)
					{
						ActualRect.Y = GetPixelY();
						ActualRect.Y += chartPadding;
					}
					else
					{
						ActualRect.Y = GetPixelY();
					}
				}
			}
		}

		/// <summary>
		/// Gets the width of the x-axis chart range.
		/// </summary>
		/// <returns></returns>
		protected override int getXScaleLength()
		{
			// Titles, plot areas and legends always measure against the chart width minus 5 pixels
			// of padding on each side, for example 400 for a 410-pixel chart.
			int chartPadding = 5;
			switch (this.areaParentType)
			{
				case AreaParentTypeChart.PlotArea:
				case AreaParentTypeChart.ChartTitle:
				case AreaParentTypeChart.Legend:
				{
					return chart.Width - 2 * chartPadding;
				}
			}

			// Label-type frames use the padded chart width only when edge-anchored or using the
			// layout-12 position; otherwise they use the stored xScaleLength.
			if (this.IsEdge ||  this._useCrtLayout12Position)
			{
				return chart.Width - 2 * chartPadding;
			}
			else
			{
				return xScaleLength;
			}
		}


		/// <summary>
		/// Gets the width of the y-axis chart range.
		/// </summary>
		/// <returns></returns>
		protected override int getYScaleLength()
		{
			int chartPadding = 5;
			switch (this.areaParentType)
			{
				case AreaParentTypeChart.PlotArea:
				case AreaParentTypeChart.ChartTitle:
				case AreaParentTypeChart.Legend:
				{
					return chart.Height - 2 * chartPadding;
				}
			}
			// Unlike getXScaleLength, only IsEdge selects the padded chart height here; the
			// layout-12 flag has no effect on this length.
			if (this.IsEdge)
			{
				return chart.Height - 2 * chartPadding;
			}
			else
			{
				return yScaleLength;
			}
		}

        /// <summary>
        /// Read by getScale, getScaleFraction and getXScaleLength, and in the bar-label checks of
        /// both positioning methods, so it should be set before positions or bounds are computed.
        /// </summary>
        internal bool UseCrtLayout12Position
        {
            get
            {
                return this._useCrtLayout12Position;
            }
            set
            {
                _useCrtLayout12Position = value;
            }
        }
	}
}
