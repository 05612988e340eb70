/*
 * Holds the line, area, shape properties and shape style for one chart element. Each part is built
 * on first access through its public getter and bound to the chart given at construction. The
 * GetInternal methods return the field without creating it, so callers can tell an unset part from
 * a default one.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;




namespace Aspose.Cells.OpenXML
{
	internal class ChartElementStyle
	{
		/// <summary>
		/// Copies only the parts the source has actually created. Reading the source fields
		/// directly means no empty parts are created on the source, while the target's parts are
		/// created on demand.
		/// </summary>
		internal void Copy(ChartElementStyle source, CopyOptions copyOptions)
		{
			if (source._line != null)
			{
				this.Line.Copy(source._line, copyOptions);
			}
			if (source._area != null)
			{
				this.Area.Copy(source._area, copyOptions);
			}
			if (source._spPr != null)
			{
				this.ShapeProperties.Copy(source._spPr, copyOptions);
			}
			if (source._drawingShapeStyle != null)
			{
				this.DrawingShapeStyle.Copy(source._drawingShapeStyle, copyOptions);
			}
		}

		[CXXRawPointerMember]
		private Chart _chart;
		private Line _line;
		private Area _area;
		private ShapePropertyCollection _spPr;
		private DrawingShapeStyle _drawingShapeStyle;
		public ChartElementStyle(Chart chart)
		{
			this._chart = chart;
		}
		public Line Line
		{
			get
			{
				if (this._line == null)
				{
					this._line = new Line(this._chart, this);
				}
				return this._line;
			}
		}

		internal Line GetInternalLine()
		{
			return this._line;
		}

		public Area Area
		{
			get
			{
				if (this._area == null)
				{
					this._area = new Area(this._chart, this);
				}
				return this._area;
			}
		}

		internal Area GetInternalArea()
		{
			return this._area;
		}

		internal ShapePropertyCollection ShapeProperties
		{
			get
			{
				if (this._spPr == null)
				{
					this._spPr = new ShapePropertyCollection(this._chart, this, ShapePropertyParentFlag.ChartElementStyle);
				}
				return this._spPr;
			}
		}

		public DrawingShapeStyle DrawingShapeStyle
		{
			get
			{
				if (this._drawingShapeStyle == null)
				{
					// Unlike the other parts, this one is built from the chart's ChartObject
					// rather than from the chart itself.
					this._drawingShapeStyle = new DrawingShapeStyle(this._chart.ChartObject);
				}
				return this._drawingShapeStyle;
			}
		}

		internal DrawingShapeStyle GetInternalDrawingShapeStyle()
		{
			return this._drawingShapeStyle;
		}
	}
}
