/*
 * Legend renderer for 2007-style charts that derives its layout metrics from the fonts of its
 * displayed entries. MaxEntryFont is the largest-sized font among the frame and the displayed
 * entries. MaxEntryFontHeight is the tallest measured height. Most spacing values scale one of
 * these and clamp it to a pixel range, with extra room for treemap charts. IsVerticalInternal
 * chooses between a single column and a row layout from the chart width. AllLegendHeight sums the
 * LegendItemSize list.
 */
namespace Aspose.Cells.Rendering
{
	using System;
	using System.Collections;

	using System.Drawing;

	using Aspose.Cells.Charts;
	using Aspose.Cells.FormulaModel;
	

	internal class LegendRender2007 : LegendRender
	{
		private bool isFrameBlankWide = false;
		private int m_maxItemCount = 0;

		internal ArrayList LegendItemSize = new ArrayList();
		internal LegendRender2007(ChartRender chart, object parent, AreaParentTypeChart frameType)
		{
			this.chartFrame = new ChartFrameRender2007((ChartRender2007)chart, parent, AreaParentTypeChart.Legend, LineParentTypeChart.Legend);
			this.position = LegendPositionTypeChart.Right;
			this.changedEntries = new LegendEntrieCollectionRender2007(chart);
			this.displayEntries = new LegendEntrieCollectionRender2007(chart);
		}
		internal ChartFrameRender2007 ChartFrameInternal => (ChartFrameRender2007)this.chartFrame;
		internal LegendEntrieCollectionRender2007 DisPlayLegendEntries => (LegendEntrieCollectionRender2007)this.displayEntries;
		internal LegendEntrieCollectionRender2007 LegendEntriesInternal => (LegendEntrieCollectionRender2007)this.changedEntries;
		internal bool IsVerticalInternal
		{
			get
			{
				// Top, bottom and undocked horizontal legends stay horizontal only if at least 2.1
				// of the widest key-plus-text entries fit across the chart width minus two text
				// spans. For example, width 400, span 3 and entry width 180 give 394/180 ≈ 2.19,
				// so the legend stays horizontal. Every other position is vertical.
				if ((this.LegendPosition == LegendPositionTypeChart.Top || this.LegendPosition == LegendPositionTypeChart.Bottom) || (this.LegendPosition == LegendPositionTypeChart.NotDocked && !this.IsVertical))
				{
					SizeF legendKeySizeTrend = LegendHelperChart2007.GetLegendKeySizeTrend(((ChartFrameRender2007)this.ChartFrameInternal).Chart.Graphics, this);
					Size size = new Size(((ChartFrameRender2007)this.ChartFrameInternal).Chart.OriginalWidth, ((ChartFrameRender2007)this.ChartFrameInternal).Chart.OriginalHeight);
					SizeF max = new SizeF(size.Width, size.Height);
					SizeF maxSizeOfEntry = LegendHelperChart2007.GetMaxSizeOfEntry(((ChartFrameRender2007)this.ChartFrameInternal).Chart.Graphics, this, max);
					int width = UtilDrawing.ToCeilingInt(legendKeySizeTrend.Width + maxSizeOfEntry.Width);
					if ((float) (size.Width - 2 * this.TextSpan) / (float) width < 2.1)
					{
						return true;
					}
					return false;
				}
				return true;
			}
		}
		internal bool IsFrameBlankWide
		{
			get => this.isFrameBlankWide;
			set
			{
				this.isFrameBlankWide = value;
			}
		}
		/// <summary>
		/// A fifth of the tallest entry font height, at least 3, plus 5 for treemaps. For example,
		/// height 20 gives 4, or 9 for a treemap. The result is 0 when there is no font.
		/// </summary>
		internal int FrameBlank
		{
			get
			{
				int num = 0;
				if (this.MaxEntryFont != null)
				{
					num = UtilDrawing.ToGeneralInt((float) this.MaxEntryFontHeight * 0.2f);
				}
				else
				{
					return 0;
				}
				if (num < 3)
				{
					num = 3;
				}
				if (this.ChartFrameInternal.Chart.Type == ChartTypeChart.Treemap)
				{
					num += 5;
				}
				return num;
			}
		}
		internal int HeightBlank
		{
			get
			{
				if (this.ChartFrameInternal.Chart.Type == ChartTypeChart.Treemap)
				{
					return 12;
				}
				return 7;
			}
		}
		/// <summary>
		/// The same fifth of the font height, clamped to the range 2 to 13. For example, height 80
		/// gives 16, which is clamped to 13.
		/// </summary>
		internal int TextSpan
		{
			get
			{
				int num = 0;
				if (this.MaxEntryFont != null)
				{
					num = UtilDrawing.ToGeneralInt((float) this.MaxEntryFontHeight * 0.2f);
				}
				else
				{
					return 0;
				}
				if (num < 2)
				{
					num = 2;
				}
				if (num > 13)
				{
					num = 13;
				}
				return num;
			}
		}
		/// <summary>
		/// Fonts up to 8 points use a fixed table; for example, a 5-point font gives 4. Larger
		/// fonts use 0.465 of the ceiled font height, rounded by ToGeneralInt and at least 3;
		/// height 19 gives about 8.8 before rounding.
		/// </summary>
		internal override int KeyHeight
		{
			get
			{
				int num = 0;
				float proportion = 0f;
				Font maxEntryFont = this.MaxEntryFont;
				float size = maxEntryFont.Size;
				if (size <= 1f)
				{
					num = 1;
				}
				else if (size <= 3f)
				{
					num = 2;
				}
				else if (size <= 4f)
				{
					num = 3;
				}
				else if (size <= 6f)
				{
					num = 4;
				}
				else if (size <= 7f)
				{
					num = 5;
				}
				else if (size <= 8f)
				{
					num = 6;
				}
				else
				{
					proportion = 0.465f;
					if (maxEntryFont != null)
					{
						float value = UtilDrawing.ToCeilingInt(((ChartFrameRender2007)this.ChartFrameInternal).Chart.Graphics.GraphicsTools.Font_GetHeight(maxEntryFont));
						num = UtilDrawing.ToGeneralInt(value * proportion);
					}
					else
					{
						return 0;
					}
					if (num < 3)
					{
						return 3;
					}
				}
				if (this.ChartFrameInternal.Chart.Type == ChartTypeChart.Treemap)
				{
					num += 2;
				}
				return num;
			}
		}
		internal override int WideKeyWidth
		{
			get
			{
				if (IsMoreWide())
				{
					return 36;
				}
				return 26;
			}
		}
		/// <summary>
		/// A wide key is WideKeyWidth across and as tall as the tallest entry font.
		/// </summary>
		internal SizeF WideKeySize => new SizeF(WideKeyWidth, this.MaxEntryFontHeight);
		/// <summary>
		/// Measures each displayed entry's original font with the chart's graphics, rounds up, and
		/// keeps the largest. The result is never less than the frame's own font height.
		/// </summary>
		internal float MaxEntryFontHeight
		{
			get
			{
				int num = 0;
				foreach (LegendEntryRender2007 entry in this.displayEntries)
				{
					int num2 = UtilDrawing.ToCeilingInt(((ChartFrameRender2007)ChartFrameInternal).Chart.Graphics.GraphicsTools.Font_GetHeight(entry.OriginalFont));
					if (num2 > num)
					{
						num = num2;
					}
				}
				float result = this.chartFrame.FontHeight;
				if (num > result)
				{
					return num;
				}
				return result;
			}
		}
		/// <summary>
		/// Compares point sizes, not measured heights, so it can differ from the font behind
		/// MaxEntryFontHeight. On ties the earlier font is kept, starting with the frame's.
		/// </summary>
		internal Font MaxEntryFont
		{
			get
			{
				Font originalFont = this.chartFrame.OriginalFont;
				foreach (LegendEntryRender2007 entry in this.displayEntries)
				{
					Font originalFont2 = entry.OriginalFont;
					if (originalFont2.Size > originalFont.Size)
					{
						originalFont = originalFont2;
					}
				}
				return originalFont;
			}
		}
		/// <summary>
		/// Returned as a negative offset: a quarter of the font height, at least 2. For example,
		/// height 12 gives -3.
		/// </summary>
		internal float OneColumnSpan
		{
			get
			{
				float value = 0f;
				if (this.MaxEntryFont != null)
				{
					value = (float) this.MaxEntryFontHeight * 0.25f;
				}
				else
				{
					return 0f;
				}
				if (value < 2f)
				{
					value = 2f;
				}
				return (-value);
			}
		}
		/// <summary>
		/// The factor is 0 for fonts of 6 points or less, and otherwise 0.01 plus 0.02 per point.
		/// For example, a 10-point font with height 16 gives 16 × 0.21 = 3.36, returned as -3.36.
		/// The magnitude is capped at 10.
		/// </summary>
		internal float MultiColumnSpan
		{
			get
			{
				float value = 0f;
				float num = 0.01f;
				if (this.MaxEntryFont.Size <= 6f)
				{
					num = 0f;
				}
				else
				{
					num += this.MaxEntryFont.Size * 0.02f;
				}
				if (this.chartFrame.Font != null)
				{
					value = (float) this.MaxEntryFontHeight * num;
				}
				else
				{
					return 0f;
				}
				if (value > 10f)
				{
					value = 10f;
				}
				return (-value);
			}
		}
		internal int MaxItemCount
		{
			get => this.m_maxItemCount;
			set
			{
				this.m_maxItemCount = value;
			}
		}

		/// <summary>
		/// Sums the heights in LegendItemSize and gives 0 until that list is filled. Each element
		/// must be a SizeF, or the cast in the foreach fails.
		/// </summary>
		internal float AllLegendHeight
		{
			get
			{
				float result = 0f;
				foreach (SizeF legendItemSize in this.LegendItemSize)
				{
					result += legendItemSize.Height;
				}
				return result;
			}
		}

	}
}
