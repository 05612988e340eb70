/*
 * Renders a single chart point for 2007-style charts. It holds the point's y value and an optional
 * x value, and builds its area, border, marker and data-label renderers only when they are first
 * read. When the border and marker are first built, they take defaults from the series type of the
 * owning point collection, so a line or radar series without markers gets a 3-point rounded line
 * and no marker. The point also keeps lazily created lists of top, bottom and category-axis
 * points. The GetInternal methods return the raw fields, which stay null until the matching
 * property has been read once.
 */
namespace Aspose.Cells.Rendering
{
	using System;
	using System.Collections;

	using System.Drawing;


	using Aspose.Cells.Charts;
	using Aspose.Cells.Drawing;
	using Aspose.Cells.Rendering.Properties;
	

	internal class ChartPointRender2007 : ChartPointRender
	{
		private ArrayList _topPoints;
		private ArrayList _bottomPoints;
		private ArrayList _onCategoryAxisPoints;

		internal ChartPointRender2007(ChartRender chart) : base(chart) {}
		/// <summary>
		/// Applies series-type defaults to the border. It reads this.border directly, so InitBorder
		/// must assign the border before calling it. It does nothing while the point has no
		/// collection or the collection has no series.
		/// </summary>
		internal void InitBorderByType()
		{
			if (this.chartPoints == null || this.chartPoints.ASeriesBase == null)
			{
				return;
			}
			ChartTypeChart type = this.chartPoints.ASeriesBase.Type;
			switch (type)
			{
				case ChartTypeChart.Line:				
				case ChartTypeChart.LineStacked:
				case ChartTypeChart.Line100PercentStacked:
				case ChartTypeChart.Radar:
				case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker: 
				case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
				{	
					this.border.LineStyleInternal.SetInternalWidth(3.0);
					break;
				}
				case ChartTypeChart.Scatter:
				{
					this.border.Formatting = FormattingTypeChart.None;
					break;
				}
			}
			// This second switch runs after the first, so marker-less line types get width 3.0
			// twice and then rounded caps and joins. Plain Scatter only has its formatting cleared
			// in the first switch.
			switch (this.chartPoints.ASeriesBase.Type)
			{
				case ChartTypeChart.Line:
				case ChartTypeChart.LineStacked:
				case ChartTypeChart.Line100PercentStacked:
				case ChartTypeChart.LineWithDataMarkers:
				case ChartTypeChart.LineStackedWithDataMarkers:
				case ChartTypeChart.Line100PercentStackedWithDataMarkers:
				case ChartTypeChart.Radar:
				case ChartTypeChart.RadarWithDataMarkers:
				case ChartTypeChart.ScatterConnectedByCurvesWithDataMarker:
				case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker: 
				case ChartTypeChart.ScatterConnectedByLinesWithDataMarker:
				case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
				{
					this.border.LineStyleInternal.SetInternalWidth(3.0);
					this.border.LineStyle.LineCap = LineCapTypeChart.Round;
					this.border.LineStyle.LineJoin = LineJoinTypeChart.Round;
					break;
				}
				case ChartTypeChart.ParetoLine:
				case ChartTypeChart.Histogram:
				{
					// Pareto line and histogram borders get white as their automatic colour
					// instead of a width change.
					this.border.SetAutomaticLineColor(Color.White);
					this.border.LineStyle.LineCap = LineCapTypeChart.Round;
					this.border.LineStyle.LineJoin = LineJoinTypeChart.Round;
					break;
				}
			}
		}
		/// <summary>
		/// Hides the marker for line, radar and connected-scatter types that have no data markers.
		/// Every other type keeps what the MarkerRender2007 constructor set up.
		/// </summary>
		internal void InitMarkerByType()
		{
			if (this.chartPoints == null || this.chartPoints.ASeriesBase == null)
			{
				return;
			}
			switch (this.chartPoints.ASeriesBase.Type)
			{
				case ChartTypeChart.Line:
				case ChartTypeChart.LineStacked:
				case ChartTypeChart.Line100PercentStacked:
				case ChartTypeChart.Radar:
				case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker: 
				case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
				{
					this.marker.MarkerStyle = ChartMarkerTypeChart.None;
					break;
				}
			}
		}
		
		internal ChartPointRender2007(ChartRender chart, double yValue) : this(chart)
		{
			this.yValue = yValue;
		}
		internal ChartPointRender2007(ChartRender chart, double yValue, double xValue) : this(chart)
		{
			this.yValue = yValue;
			this.xValue = xValue;
		}
		internal ChartPointCollectionRender2007 ChartPoints
		{
			get => (ChartPointCollectionRender2007)chartPoints;
			set
			{
				this.chartPoints = value;
			}
		}
		internal ChartRender2007 Chart => (ChartRender2007)chart;
		internal AreaRender2007 AreaInternal
		{
			get
			{
				this.InitArea();
				return (AreaRender2007) this.area;
			}
		}
		public override AreaRender Area
		{
			get
			{
				this.InitArea();
				return this.area;
			}
		}
		private void InitArea()
		{
			if (this.area == null)
			{
				this.area = new AreaRender2007((ChartRender2007)this.chart, this, AreaParentTypeChart.ChartPoint);
			}
		}
		internal LineRender2007 BorderInternal
		{
			get
			{
				this.InitBorder();
				return (LineRender2007) this.border;
			}
		}
		public override LineRender Border
		{
			get
			{
				this.InitBorder();
				return this.border;
			}
		}
		/// <summary>
		/// Type defaults are applied only when the border is created, so a later change of series
		/// type does not reapply them.
		/// </summary>
		private void InitBorder()
		{
			if (this.border == null)
			{
				this.border = new LineRender2007(this.chart, LineParentTypeChart.ChartPoint);
				this.InitBorderByType();
			}
		}
		internal MarkerRender2007 MarkerInternal
		{
			get
			{
				this.InitMarker();
				return (MarkerRender2007) this.marker;
			}
		}
		public override MarkerRender Marker
		{
			get
			{
				this.InitMarker();
				return this.marker;
			}
		}
		private void InitMarker()
		{
			if (this.marker == null)
			{
				this.marker = new MarkerRender2007((ChartRender2007)this.chart, this);
				this.InitMarkerByType();
			}
		}
		internal DataLabelsRender2007 DataLabelsInternal
		{
			get
			{
				this.InitDataLabels();
				return (DataLabelsRender2007) this.dataLabels;
			}
		}
		public override DataLabelsRender DataLabels
		{
			get
			{
				this.InitDataLabels();
				return this.dataLabels;
			}
		}
		private void InitDataLabels()
		{
			if (this.dataLabels == null)
			{
				this.dataLabels = new DataLabelsRender2007((ChartRender2007)this.chart, this, AreaParentTypeChart.DataLabel);
			}
		}

		/// <summary>
		/// A point counts as negative when its y value is below zero. It also counts as negative
		/// when the value axis has a non-zero cross type and the y value is below the crossing
		/// value; the secondary axis is used if the series plots on it. For example, y = 5 with the
		/// axis crossing at 10 counts as negative.
		/// </summary>
		internal bool IsValueNegative
		{
			get
			{
				AxisRender axisRender = (this.ChartPoints.ASeries.PlotOnSecondAxis ? this.chart.Value2Axis : this.chart.ValueAxis);
				if (this.YValue < 0.0)
				{
					return true;
				}
				else if (axisRender.OriginalCrossType != 0 && this.YValue < axisRender.CrossAt)
				{
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// The list is created on first read. GetInternalTopPoints returns the field itself, so it
		/// yields null until TopPoints has been read once.
		/// </summary>
		internal IList TopPoints => this._topPoints ?? (this._topPoints = new ArrayList());
        internal IList GetInternalTopPoints()
        {
            return _topPoints;
        }
        internal IList BottomPoints => this._bottomPoints ?? (this._bottomPoints = new ArrayList());
        internal IList GetInternalBottomPoints()
        {
            return _bottomPoints;
        }
        internal ArrayList OnCategoryAxisPoints
		{
			get
			{
				if (this._onCategoryAxisPoints == null)
				{
					this._onCategoryAxisPoints = new ArrayList();
				}
				return this._onCategoryAxisPoints;
			}
		}
        internal IList GetInternalOnCategoryAxisPoints()
        {
            return _onCategoryAxisPoints;
        }
        
	}
}
