/*
 * Legend entry renderer for 2007-style charts. It carries rich-text runs, the series or trendline
 * it stands for, and a cell font taken from its legend. SetBlackAndWhite turns the font colour,
 * the rich runs, and the series' area and line to gray.
 */
namespace Aspose.Cells.Rendering
{
	using System.Drawing;

	using Aspose.Cells.Charts;
	using Aspose.Cells.Drawing;
	using Aspose.Cells.FormulaModel;
	using Aspose.Cells.Rendering.Properties;
	

	internal class LegendEntryRender2007 : LegendEntryRender
	{
		private RichCharactersCollection richCharactersList = new RichCharactersCollection();
		private Font m_cellFont;
		private bool mIsRtl = false;
		internal int parentCount = 0;
		internal LegendEntryRender2007(ChartRender c, object parentFrame, int id) : base(c, parentFrame, id)
		{
		}
		internal ChartRender2007 Chart => (ChartRender2007)this.chart;
		/// <summary>
		/// The setter appends instead of replacing. Each incoming run keeps only its text and is
		/// added with this entry's font, colour and effect, so assigning twice doubles the runs.
		/// </summary>
		public IRichCharactersCollection RichCharactersList
		{
			get => this.richCharactersList;
			set
			{
				for (int i = 0; i < value.Count; i++)
				{
					IRichCharactersChart richCharactersChart = value[i];
					richCharactersList.Add(richCharactersChart.Text, this.Font, this.FontColor, this.FontEffect, RichTextTypeChart.Word, 0.0);
				}
			}
		}
		public bool IsRtl
		{
			get { return UtilDrawing.IsRTL(this.name); }
		    set { this.mIsRtl = value;}
		}

		/// <summary>
		/// An entry counts as rich text as soon as any run has been added.
		/// </summary>
		internal bool IsRichText => this.richCharactersList.Count > 0;
		internal SeriesRender2007 ASeries
		{
			get => (SeriesRender2007)this.series;
			set
			{
				this.series = value;
			}
		}
		internal TrendlineRender2007 TrendlineInternal
		{
			get => (TrendlineRender2007) this.trendline;
			set
			{
				this.trendline = value;
			}
		}
		/// <summary>
		/// Read lazily from the legend's frame and then cached. It stays null when the parent frame
		/// is not a LegendRender2007, and the lookup is tried again on the next read.
		/// </summary>
		public override Font CellFont
		{
			get
			{
				if (this.m_cellFont == null)
				{
					if (this.parentFrame is LegendRender2007)
					{
						this.m_cellFont = ((LegendRender2007)this.parentFrame).ChartFrameInternal.CellFont;
					}
				}
				return this.m_cellFont;
			}
			set
			{
				this.m_cellFont = value;
			}
		}
		internal override void SetBlackAndWhite()
		{
			fontColor = ChartUtil.ColorToGrayColor(fontColor);
			richCharactersList.SetBlackAndWhite();
			// Series colours are converted only when the entry stands for a series.
			if (series != null)
			{
				series.Area.SetBlackAndWhite();
				series.LineInternal.SetBlackAndWhite();
			}
		}
	}
}
