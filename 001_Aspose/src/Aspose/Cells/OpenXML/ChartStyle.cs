/*
 * Holds a style for each of thirty chart elements, from axes and data points to walls. Each one is
 * a ChartElementStyle created lazily by its getter and bound to the chart passed to the
 * constructor. Copy walks the source's fields, and for each element the source has created it
 * forces the matching element into existence on this instance and copies into it. Elements the
 * source never touched are neither created nor cleared, so a target keeps any it already had.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.OpenXML
{
	internal class ChartStyle
	{
		/// <summary>
		/// The target's own chart is kept: element styles created during the copy are bound to this
		/// instance's chart, not the source's. The options are passed unchanged to each element
		/// copy.
		/// </summary>
		internal void Copy(ChartStyle source, CopyOptions options)
		{
			// Each check reads the source field rather than its getter, so copying never adds
			// empty element styles to the source.
			if (source._axisTitle != null)
			{
				this.AxisTitle.Copy(source._axisTitle, options);
			}
			if (source._categoryAxis != null)
			{
				this.CategoryAxis.Copy(source._categoryAxis, options);
			}
			if (source._chartArea != null)
			{
				this.ChartArea.Copy(source._chartArea, options);
			}
			if (source._dataLabel != null)
			{
				this.DataLabel.Copy(source._dataLabel, options);
			}
			if (source._dataLabelCallout != null)
			{
				this.DataLabelCallout.Copy(source._dataLabelCallout, options);
			}
			// Like every block here, this copies into the target's DataPoint after the getter has
			// created it if needed. A null source field leaves the target's element as it was.
			if (source._dataPoint != null)
			{
				this.DataPoint.Copy(source._dataPoint, options);
			}
			if (source._dataPoint3D != null)
			{
				this.DataPoint3D.Copy(source._dataPoint3D, options);
			}
			if (source._dataPointLine != null)
			{
				this.DataPointLine.Copy(source._dataPointLine, options);
			}
			if (source._dataPointMarker != null)
			{
				this.DataPointMarker.Copy(source._dataPointMarker, options);
			}
			if (source._dataPointWireframe != null)
			{
				this.DataPointWireframe.Copy(source._dataPointWireframe, options);
			}
			if (source._dataTable != null)
			{
				this.DataTable.Copy(source._dataTable, options);
			}
			if (source._downBar != null)
			{
				this.DownBar.Copy(source._downBar, options);
			}
			if (source._dropLine != null)
			{
				this.DropLine.Copy(source._dropLine, options);
			}
			if (source._errorBar != null)
			{
				this.ErrorBar.Copy(source._errorBar, options);
			}
			if (source._floor != null)
			{
				this.Floor.Copy(source._floor, options);
			}
			if (source._gridlineMajor != null)
			{
				this.GridlineMajor.Copy(source._gridlineMajor, options);
			}
			if (source._gridlineMinor != null)
			{
				this.GridlineMinor.Copy(source._gridlineMinor, options);
			}
			if (source._hiLoLine != null)
			{
				this.HiLoLine.Copy(source._hiLoLine, options);
			}
			if (source._leaderLine != null)
			{
				this.LeaderLine.Copy(source._leaderLine, options);
			}
			if (source._legend != null)
			{
				this.Legend.Copy(source._legend, options);
			}
			if (source._plotArea != null)
			{
				this.PlotArea.Copy(source._plotArea, options);
			}
			if (source._plotArea3D != null)
			{
				this.PlotArea3D.Copy(source._plotArea3D, options);
			}
			if (source._seriesAxis != null)
			{
				this.SeriesAxis.Copy(source._seriesAxis, options);
			}
			if (source._seriesLine != null)
			{
				this.SeriesLine.Copy(source._seriesLine, options);
			}
			if (source._title != null)
			{
				this.Title.Copy(source._title, options);
			}
			if (source._trendline != null)
			{
				this.Trendline.Copy(source._trendline, options);
			}
			if (source._trendlineLabel != null)
			{
				this.TrendlineLabel.Copy(source._trendlineLabel, options);
			}
			if (source._upBar != null)
			{
				this.UpBar.Copy(source._upBar, options);
			}
			if (source._valueAxis != null)
			{
				this.ValueAxis.Copy(source._valueAxis, options);
			}
			if (source._wall != null)
			{
				this.Wall.Copy(source._wall, options);
			}
		}

		/// <summary>
		/// The chart that every lazily created element style is bound to. The constructor sets it
		/// once and Copy never changes it.
		/// </summary>
		[CXXRawPointerMember]
		private Chart _chart;
		/// <summary>
		/// Each element field stays null until its getter is first read or until Copy finds the
		/// matching source field set.
		/// </summary>
		private ChartElementStyle _axisTitle;
		private ChartElementStyle _categoryAxis;
		private ChartElementStyle _chartArea;
		private ChartElementStyle _dataLabel;
		private ChartElementStyle _dataLabelCallout;
		private ChartElementStyle _dataPoint;
		private ChartElementStyle _dataPoint3D;
		private ChartElementStyle _dataPointLine;
		private ChartElementStyle _dataPointMarker;
		private ChartElementStyle _dataPointWireframe;
		private ChartElementStyle _dataTable;
		private ChartElementStyle _downBar;
		private ChartElementStyle _dropLine;
		private ChartElementStyle _errorBar;
		private ChartElementStyle _floor;
		private ChartElementStyle _gridlineMajor;
		private ChartElementStyle _gridlineMinor;
		private ChartElementStyle _hiLoLine;
		private ChartElementStyle _leaderLine;
		private ChartElementStyle _legend;
		private ChartElementStyle _plotArea;
		private ChartElementStyle _plotArea3D;
		private ChartElementStyle _seriesAxis;
		private ChartElementStyle _seriesLine;
		private ChartElementStyle _title;
		private ChartElementStyle _trendline;
		private ChartElementStyle _trendlineLabel;
		private ChartElementStyle _upBar;
		private ChartElementStyle _valueAxis;
		private ChartElementStyle _wall;
		public ChartStyle(Chart chart)
		{
			this._chart = chart;
		}

		/// <summary>
		/// Once created, the same instance is returned on every read, so changes made through the
		/// result persist in this style.
		/// </summary>
		public ChartElementStyle DataPoint
		{
			get
			{
				if (this._dataPoint == null)
				{
					this._dataPoint = new ChartElementStyle(this._chart);
				}
				return this._dataPoint;
			}
		}

		public ChartElementStyle ChartArea
		{
			get
			{
				if (this._chartArea == null)
				{
					this._chartArea = new ChartElementStyle(this._chart);
				}
				return this._chartArea;
			}
		}

		/// <summary>
		/// A caller holding the returned object shares it with this style, and Copy writes into
		/// that same object rather than replacing it.
		/// </summary>
		public ChartElementStyle Legend
		{
			get
			{
				if (this._legend == null)
				{
					this._legend = new ChartElementStyle(this._chart);
				}
				return this._legend;
			}
		}

		public ChartElementStyle AxisTitle
		{
			get
			{
				if (this._axisTitle == null)
				{
					this._axisTitle = new ChartElementStyle(this._chart);
				}
				return this._axisTitle;
			}
		}

		public ChartElementStyle CategoryAxis
		{
			get
			{
				if (this._categoryAxis == null)
				{
					this._categoryAxis = new ChartElementStyle(this._chart);
				}
				return this._categoryAxis;
			}
		}

		public ChartElementStyle DataLabel
		{
			get
			{
				if (this._dataLabel == null)
				{
					this._dataLabel = new ChartElementStyle(this._chart);
				}
				return this._dataLabel;
			}
		}

		/// <summary>
		/// The callout style is independent of DataLabel, and neither getter creates the other.
		/// </summary>
		public ChartElementStyle DataLabelCallout
		{
			get
			{
				if (this._dataLabelCallout == null)
				{
					this._dataLabelCallout = new ChartElementStyle(this._chart);
				}
				return this._dataLabelCallout;
			}
		}

		/// <summary>
		/// Kept in its own field, separate from DataPoint, so styling one leaves the other
		/// untouched.
		/// </summary>
		public ChartElementStyle DataPoint3D
		{
			get
			{
				if (this._dataPoint3D == null)
				{
					this._dataPoint3D = new ChartElementStyle(this._chart);
				}
				return this._dataPoint3D;
			}
		}

		/// <summary>
		/// DataPointLine, DataPointMarker and DataPointWireframe each have their own lazily created
		/// instance, independent of DataPoint.
		/// </summary>
		public ChartElementStyle DataPointLine
		{
			get
			{
				if (this._dataPointLine == null)
				{
					this._dataPointLine = new ChartElementStyle(this._chart);
				}
				return this._dataPointLine;
			}
		}

		public ChartElementStyle DataPointMarker
		{
			get
			{
				if (this._dataPointMarker == null)
				{
					this._dataPointMarker = new ChartElementStyle(this._chart);
				}
				return this._dataPointMarker;
			}
		}

		public ChartElementStyle DataPointWireframe
		{
			get
			{
				if (this._dataPointWireframe == null)
				{
					this._dataPointWireframe = new ChartElementStyle(this._chart);
				}
				return this._dataPointWireframe;
			}
		}

		/// <summary>
		/// Created with this style's chart, so it belongs to the chart this ChartStyle was
		/// constructed for.
		/// </summary>
		public ChartElementStyle DataTable
		{
			get
			{
				if (this._dataTable == null)
				{
					this._dataTable = new ChartElementStyle(this._chart);
				}
				return this._dataTable;
			}
		}

		/// <summary>
		/// DownBar and UpBar are separate instances, and creating one leaves the other null.
		/// </summary>
		public ChartElementStyle DownBar
		{
			get
			{
				if (this._downBar == null)
				{
					this._downBar = new ChartElementStyle(this._chart);
				}
				return this._downBar;
			}
		}

		/// <summary>
		/// DropLine, HiLoLine, LeaderLine and SeriesLine are four distinct instances, each created
		/// only when its own getter runs.
		/// </summary>
		public ChartElementStyle DropLine
		{
			get
			{
				if (this._dropLine == null)
				{
					this._dropLine = new ChartElementStyle(this._chart);
				}
				return this._dropLine;
			}
		}

		public ChartElementStyle ErrorBar
		{
			get
			{
				if (this._errorBar == null)
				{
					this._errorBar = new ChartElementStyle(this._chart);
				}
				return this._errorBar;
			}
		}

		/// <summary>
		/// Floor and Wall are separate elements with their own fields.
		/// </summary>
		public ChartElementStyle Floor
		{
			get
			{
				if (this._floor == null)
				{
					this._floor = new ChartElementStyle(this._chart);
				}
				return this._floor;
			}
		}

		/// <summary>
		/// Major and minor gridlines are styled independently, each with its own instance.
		/// </summary>
		public ChartElementStyle GridlineMajor
		{
			get
			{
				if (this._gridlineMajor == null)
				{
					this._gridlineMajor = new ChartElementStyle(this._chart);
				}
				return this._gridlineMajor;
			}
		}

		public ChartElementStyle GridlineMinor
		{
			get
			{
				if (this._gridlineMinor == null)
				{
					this._gridlineMinor = new ChartElementStyle(this._chart);
				}
				return this._gridlineMinor;
			}
		}

		public ChartElementStyle HiLoLine
		{
			get
			{
				if (this._hiLoLine == null)
				{
					this._hiLoLine = new ChartElementStyle(this._chart);
				}
				return this._hiLoLine;
			}
		}

		public ChartElementStyle LeaderLine
		{
			get
			{
				if (this._leaderLine == null)
				{
					this._leaderLine = new ChartElementStyle(this._chart);
				}
				return this._leaderLine;
			}
		}

		public ChartElementStyle PlotArea
		{
			get
			{
				if (this._plotArea == null)
				{
					this._plotArea = new ChartElementStyle(this._chart);
				}
				return this._plotArea;
			}
		}

		/// <summary>
		/// Separate from PlotArea; reading one getter never creates the other.
		/// </summary>
		public ChartElementStyle PlotArea3D
		{
			get
			{
				if (this._plotArea3D == null)
				{
					this._plotArea3D = new ChartElementStyle(this._chart);
				}
				return this._plotArea3D;
			}
		}

		/// <summary>
		/// SeriesAxis, CategoryAxis and ValueAxis each keep their own element style.
		/// </summary>
		public ChartElementStyle SeriesAxis
		{
			get
			{
				if (this._seriesAxis == null)
				{
					this._seriesAxis = new ChartElementStyle(this._chart);
				}
				return this._seriesAxis;
			}
		}

		public ChartElementStyle SeriesLine
		{
			get
			{
				if (this._seriesLine == null)
				{
					this._seriesLine = new ChartElementStyle(this._chart);
				}
				return this._seriesLine;
			}
		}

		public ChartElementStyle Title
		{
			get
			{
				if (this._title == null)
				{
					this._title = new ChartElementStyle(this._chart);
				}
				return this._title;
			}
		}

		public ChartElementStyle Trendline
		{
			get
			{
				if (this._trendline == null)
				{
					this._trendline = new ChartElementStyle(this._chart);
				}
				return this._trendline;
			}
		}

		/// <summary>
		/// Independent of Trendline; the label gets its own element style.
		/// </summary>
		public ChartElementStyle TrendlineLabel
		{
			get
			{
				if (this._trendlineLabel == null)
				{
					this._trendlineLabel = new ChartElementStyle(this._chart);
				}
				return this._trendlineLabel;
			}
		}

		public ChartElementStyle UpBar
		{
			get
			{
				if (this._upBar == null)
				{
					this._upBar = new ChartElementStyle(this._chart);
				}
				return this._upBar;
			}
		}

		public ChartElementStyle ValueAxis
		{
			get
			{
				if (this._valueAxis == null)
				{
					this._valueAxis = new ChartElementStyle(this._chart);
				}
				return this._valueAxis;
			}
		}

		/// <summary>
		/// Reading any getter is enough to create its element. From then on Copy treats that
		/// element as set and copies it, even if it still holds only defaults.
		/// </summary>
		public ChartElementStyle Wall
		{
			get
			{
				if (this._wall == null)
				{
					this._wall = new ChartElementStyle(this._chart);
				}
				return this._wall;
			}
		}
	}
}
