/*
 * Turns one chart drawable from a Numbers document into a floating chart on a worksheet. Read
 * decodes the drawable's geometry and its nested chart message. Only if a chart message was
 * present does it add a chart of the mapped type at the converted position and build the chart's
 * series from the data mediator message. Referenced messages are fetched through
 * Numbers13Data.CreateProtobuf, using the component info captured at the start of Read. Each
 * decoded object is cached in a Numbers13Data table keyed by its identifier, so later drawables
 * that share it reuse the same object.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;


using Aspose.Cells.Tables;


namespace Aspose.Cells.Numbers13
{
	internal class TSCHChartDrawableArchive
	{
		/// <summary>
		/// Receives field 1 of the drawable message; its geometry gives the chart's position and
		/// size.
		/// </summary>
		private TSDDrawableArchive _DrawableArchive;

		private int _DataReferenceIdentifier;


		/// <summary>
		/// The target workbook data, which holds the current component info, the per-identifier
		/// caches and CreateProtobuf.
		/// </summary>
		[CXXRawPointerMember] private Aspose.Cells.Numbers13.Numbers13Data _numbers13Data;

		[CXXRawPointerMember] private Aspose.Cells.Worksheet _sheet;

		[CXXRawPointerMember] private Aspose.Cells.Charts.Chart _chart;

		private TSCHChartArchive _TSCHChartArchive;

		private TNChartMediatorArchive _TNChartMediatorArchive;

		private TSCHChartStyleArchive _TSCHChartStyleArchive;

		private TSCHChartNonStyleArchive _TSCHChartNonStyleArchive;

		private TSCHChartSeriesStyleArchive _TSCHChartSeriesStyleArchive;

		private TSCHChartSeriesNonStyleArchive _TSCHChartSeriesNonStyleArchive;

		/// <summary>
		/// Copied from Numbers13Data at the start of Read and passed to every CreateProtobuf call,
		/// so referenced messages are decoded in the component that was current when this drawable
		/// was read.
		/// </summary>
		[CXXRawPointerMember] private TspComponentInfo componentInfo;

		/// <summary>
		/// Passed on to the mediator decoder when the data mediator is parsed.
		/// </summary>
		private TSTTableModelArchive tableModelArchive;


		/// <summary>
		/// Only records its inputs; nothing is decoded until Read is called.
		/// </summary>
		internal TSCHChartDrawableArchive(
			Numbers13Data numbers13Data,
			TSTTableModelArchive tableModelArchive,
			Worksheet sheet)
		{
			_DrawableArchive = new TSDDrawableArchive();
			_DataReferenceIdentifier = -1;
			_numbers13Data = numbers13Data;
			_sheet = sheet;
			this.tableModelArchive = tableModelArchive;
		}


		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			// Captured here, before decoding, and used later by the Init methods when they request
			// referenced messages.
			componentInfo = _numbers13Data._curComponentInfo;
			ReadTSCHChartDrawableArchive(impProtobuf);
			// A drawable without field 10000 carries no chart message, so no chart is added.
			if (_TSCHChartArchive == null)
			{
				return;
			}

			AddChart();
			// SetData needs the chart, because it adds series to it and reads its type.
			if (_chart == null)
			{
				return;
			}
			SetData();

		}


		/// <summary>
		/// Looks up the chart style in the shared cache by the chart_style identifier, and treats a
		/// null result as a miss. On a miss, the message is decoded from its own stream and stored,
		/// so the next lookup for the same identifier reuses it.
		/// </summary>
		private void InitTSCHChartStyleArchive()
		{
			_TSCHChartStyleArchive =
				(TSCHChartStyleArchive)(_numbers13Data._TSCHChartStyleArchive[_TSCHChartArchive.chart_style.identifier]);
			if (_TSCHChartStyleArchive == null)
			{
				_TSCHChartStyleArchive = new TSCHChartStyleArchive(_numbers13Data, _sheet);
				Aspose.Cells.Protobufs.ImpProtobuf impProtobuf =
					_numbers13Data.CreateProtobuf(_TSCHChartArchive.chart_style.identifier,
						NumbersMessageType.TSCHChartStyleArchive, componentInfo, true);
				_TSCHChartStyleArchive.Read(impProtobuf);
				_numbers13Data._TSCHChartStyleArchive[_TSCHChartArchive.chart_style.identifier] =
					_TSCHChartStyleArchive;
			}
		}

		/// <summary>
		/// Same cache-or-decode pattern as the chart style, keyed by the chart_non_style
		/// identifier.
		/// </summary>
		private void InitTSCHChartNonStyleArchive()
		{
			_TSCHChartNonStyleArchive =
				(TSCHChartNonStyleArchive)(_numbers13Data._TSCHChartNonStyleArchive[
					_TSCHChartArchive.chart_non_style.identifier]);
			if (_TSCHChartNonStyleArchive == null)
			{
				_TSCHChartNonStyleArchive = new TSCHChartNonStyleArchive(_numbers13Data, _sheet);
				Aspose.Cells.Protobufs.ImpProtobuf impProtobuf =
					_numbers13Data.CreateProtobuf(_TSCHChartArchive.chart_non_style.identifier,
						NumbersMessageType.TSCHChartNonStyleArchive, componentInfo, true);
				_TSCHChartNonStyleArchive.Read(impProtobuf);
				_numbers13Data._TSCHChartNonStyleArchive[_TSCHChartArchive.chart_non_style.identifier] =
					_TSCHChartNonStyleArchive;
			}
		}

		/// <summary>
		/// Same pattern again, keyed by the series_theme_styles identifier.
		/// </summary>
		private void InitTSCHChartSeriesStyleArchive()
		{
			_TSCHChartSeriesStyleArchive =
				(TSCHChartSeriesStyleArchive)(_numbers13Data._TSCHChartSeriesStyleArchive[
					_TSCHChartArchive.series_theme_styles.identifier]);
			if (_TSCHChartSeriesStyleArchive == null)
			{
				_TSCHChartSeriesStyleArchive = new TSCHChartSeriesStyleArchive(_numbers13Data, _sheet);
				Aspose.Cells.Protobufs.ImpProtobuf impProtobuf =
					_numbers13Data.CreateProtobuf(_TSCHChartArchive.series_theme_styles.identifier,
						NumbersMessageType.TSCHChartSeriesStyleArchive, componentInfo, true);
				_TSCHChartSeriesStyleArchive.Read(impProtobuf);
				_numbers13Data._TSCHChartSeriesStyleArchive[_TSCHChartArchive.series_theme_styles.identifier] =
					_TSCHChartSeriesStyleArchive;
			}
		}


		/// <summary>
		/// Walks the series non-style references by position, so entry i is paired with chart
		/// series i. Each entry is decoded only when its identifier is not already cached.
		/// </summary>
		private void InitTSCHChartSeriesNonStyleArchive()
		{
			for (int i = 0; i < _TSCHChartArchive.series_non_styles.count; i++)
			{
				_TSCHChartSeriesNonStyleArchive =
					(TSCHChartSeriesNonStyleArchive)(_numbers13Data._TSCHChartSeriesNonStyleArchive[
						_TSCHChartArchive.series_non_styles.entries[i].reference.identifier]);
				if (_TSCHChartSeriesNonStyleArchive == null)
				{
					_TSCHChartSeriesNonStyleArchive = new TSCHChartSeriesNonStyleArchive(_numbers13Data, _sheet);
					Aspose.Cells.Protobufs.ImpProtobuf impProtobuf =
						_numbers13Data.CreateProtobuf(
							_TSCHChartArchive.series_non_styles.entries[i].reference.identifier,
							NumbersMessageType.TSCHChartSeriesNonStyleArchive, componentInfo, true);
					_TSCHChartSeriesNonStyleArchive.Read(impProtobuf);
					// Value labels are switched on for a series when the flag matching the mapped
					// chart type is set. Types not listed here, such as Bar or Pie, reach no case.
					ChartType cellsChartType = this.ParseChartType();
					switch (cellsChartType)
					{
						case ChartType.Column:
							if (_TSCHChartSeriesNonStyleArchive._ChartSeriesNonStyleArchive
								.tschchartseriesbarshowvaluelabels)
							{
								_chart.NSeries[i].DataLabels.ShowValue = true;
							}

							break;
						case ChartType.Area:
							if (_TSCHChartSeriesNonStyleArchive._ChartSeriesNonStyleArchive
								.tschchartseriesareashowvaluelabels)
							{
								_chart.NSeries[i].DataLabels.ShowValue = true;
							}

							break;
						case ChartType.Bubble:
							if (_TSCHChartSeriesNonStyleArchive._ChartSeriesNonStyleArchive
								.tschchartseriesbubbleshowvaluelabels)
							{
								_chart.NSeries[i].DataLabels.ShowValue = true;
							}

							break;
						case ChartType.Line:
							if (_TSCHChartSeriesNonStyleArchive._ChartSeriesNonStyleArchive
								.tschchartserieslineshowvaluelabels)
							{
								_chart.NSeries[i].DataLabels.ShowValue = true;
							}

							break;
						case ChartType.Scatter:
							if (_TSCHChartSeriesNonStyleArchive._ChartSeriesNonStyleArchive
								.tschchartseriesscattershowvaluelabels)
							{
								_chart.NSeries[i].DataLabels.ShowValue = true;
							}

							break;
						case ChartType.Doughnut:
							if (_TSCHChartSeriesNonStyleArchive._ChartSeriesNonStyleArchive
								.tschchartseriespieshowvaluelabels)
							{
								_chart.NSeries[i].DataLabels.ShowValue = true;
							}

							break;
					}

					// Whatever the type, the bar flag is also ORed in, so a set bar flag turns
					// labels on for any chart type.
					_chart.NSeries[i].DataLabels.ShowValue |=
						_TSCHChartSeriesNonStyleArchive._ChartSeriesNonStyleArchive
							.tschchartseriesbarshowvaluelabels;
					// Caching happens after the labels are applied, so a later chart whose entry
					// has the same identifier finds it cached and skips the label step.
					_numbers13Data._TSCHChartSeriesNonStyleArchive[
						_TSCHChartArchive.series_non_styles.entries[i].reference.identifier] =
						_TSCHChartSeriesNonStyleArchive;
				}
			}
		}


		/// <summary>
		/// Returns true only for the pie and doughnut family; the mediator code uses it to invert
		/// the series direction for these types.
		/// </summary>
		private bool CheckVertical(ChartType chartType)
		{
			ChartType cellsChartType = chartType;
			switch (cellsChartType)
			{
				case ChartType.Doughnut:
				case ChartType.DoughnutExploded:
				case ChartType.Pie:
				case ChartType.Pie3D:
				case ChartType.PiePie:
				case ChartType.PieExploded:
				case ChartType.Pie3DExploded:
					return true;
			}

			return false;
		}


		/// <summary>
		/// On a cache miss, decodes the data mediator and turns its range lists into series data,
		/// category data and series names. On a cache hit, none of this runs for the current chart.
		/// </summary>
		private void InitTNChartMediatorArchive()
		{
			_TNChartMediatorArchive =
				(TNChartMediatorArchive)(_numbers13Data._TNChartMediatorArchives[
					_TSCHChartArchive.mediator.identifier]);
			if (_TNChartMediatorArchive == null)
			{
				_TNChartMediatorArchive = new TNChartMediatorArchive(_numbers13Data, tableModelArchive, _sheet);
				Aspose.Cells.Protobufs.ImpProtobuf impProtobuf =
					_numbers13Data.CreateProtobuf(_TSCHChartArchive.mediator.identifier,
						NumbersMessageType.TNChartMediatorArchive, componentInfo, true);
				_TNChartMediatorArchive.Read(impProtobuf);
				// Series run along rows when direction equals 2; pie and doughnut charts flip this
				// choice.
				bool isRowSeries = _TNChartMediatorArchive.direction == 2;
				if (this.CheckVertical(_chart.Type))
				{
					isRowSeries = !isRowSeries;
				}

				string text = "=(";
				var areas = new System.Collections.Generic.List<CellArea>();
				var otherRefs = new System.Collections.Generic.List<string>();

				// Ranges on the sheet named by the mediator's current sheet reference part are
				// kept as cell areas. Ranges on other sheets keep their RefersTo text with any
				// leading '=' removed, so both kinds can be joined into one formula.
				foreach (Aspose.Cells.Range range in _TNChartMediatorArchive.data_formulae)
				{
					if (_TNChartMediatorArchive.relInfo.CurrentSheetRefPart.ExternRefIndex ==
					    range.Worksheet.Index)
					{
						areas.Add(range.Area);
					}
					else
					{
						string refersTo = range.RefersTo;
						if (refersTo.StartsWith("="))
						{
							refersTo = refersTo.TrimStart(new char[] {'='});
						}

						otherRefs.Add(refersTo);
					}
				}

				// Same-sheet areas are passed through RangeHelper.MergeAreas before they are
				// written out.
				RangeHelper.MergeAreas(areas);
				for (int j = 0; j < areas.Count; j++)
				{
					CellArea refers_to_cellArea = areas[j];
					text += refers_to_cellArea.ToRefTo();

					// A comma follows each area except the last, and follows the last area too
					// when other-sheet references come after it. For example, two areas and one
					// other reference give =(A,B,C), with the three parts in that order.
					if (j < areas.Count - 1 || otherRefs.Count > 0)
						text += ",";
				}

				for (int j = 0; j < otherRefs.Count; j++)
				{
					text += otherRefs[j];

					if (j < otherRefs.Count - 1)
						text += ",";
				}

				text += ")";
				// With no data ranges the text stays =(), and no series is added.
				if (text != "=()")
				{
					_chart.NSeries.Add(text, isRowSeries);
				}

				// When only row labels exist, series are forced to run along rows, so those labels
				// become category data.
				if (_TNChartMediatorArchive.row_label_formulae.Count != 0 &&
				    _TNChartMediatorArchive.col_label_formulae.Count == 0)
				{
					if (!isRowSeries)
					{
						isRowSeries = true;
					}
				}

				// For column series, the column labels become the category data and row label i
				// names series i.
				if (!isRowSeries)
				{
					string categoryDataStr = "=(";
					if (_TNChartMediatorArchive.col_label_formulae != null)
					{
						for (int j = 0; j < _TNChartMediatorArchive.col_label_formulae.Count; j++)
						{
							Aspose.Cells.Range range = (Aspose.Cells.Range)_TNChartMediatorArchive.col_label_formulae[j];
							if (_TNChartMediatorArchive.relInfo.CurrentSheetRefPart.ExternRefIndex ==
							    range.Worksheet.Index)
							{
								CellArea refers_to_cellArea = range.Area;
								categoryDataStr += refers_to_cellArea.ToRefTo();
							}
							else
							{
								string refersTo = range.RefersTo;
								if (refersTo.StartsWith("="))
								{
									refersTo = refersTo.TrimStart(new char[] {'='});
								}

								categoryDataStr += refersTo;
							}

							if (j < _TNChartMediatorArchive.col_label_formulae.Count - 1)
								categoryDataStr += ",";
						}

						categoryDataStr += ")";
						if (categoryDataStr != "=()")
						{
							_chart.NSeries.CategoryData = categoryDataStr;
						}
					}

					if (_TNChartMediatorArchive.row_label_formulae != null)
					{
						for (int i = 0; i < _TNChartMediatorArchive.row_label_formulae.Count; i++)
						{
							Aspose.Cells.Range range = (Aspose.Cells.Range)_TNChartMediatorArchive.row_label_formulae[i];
							if (_TNChartMediatorArchive.relInfo.CurrentSheetRefPart.ExternRefIndex ==
							    range.Worksheet.Index)
							{
								// Labels beyond the number of series are ignored.
								if (i < _chart.NSeries.Count)
								{
									CellArea refers_to_cellArea = range.Area;
									_chart.NSeries[i].Name = "=" + refers_to_cellArea.ToRefTo();
								}
							}
							else
							{
								string range_str = range.RefersTo;
								if (range_str.StartsWith("="))
								{
									range_str = range_str.TrimStart(new char[] {'='});
								}

								if (i < _chart.NSeries.Count)
								{
									_chart.NSeries[i].Name = "=" + range_str;
								}
							}
						}
					}
				}
				else
				{
					// For row series the roles swap: the row labels become the category data and
					// column label j names series j.
					string categoryDataStr = "=(";
					if (_TNChartMediatorArchive.row_label_formulae != null)
					{
						for (int j = 0; j < _TNChartMediatorArchive.row_label_formulae.Count; j++)
						{
							Aspose.Cells.Range range = (Aspose.Cells.Range)_TNChartMediatorArchive.row_label_formulae[j];
							if (_TNChartMediatorArchive.relInfo.CurrentSheetRefPart.ExternRefIndex ==
							    range.Worksheet.Index)
							{
								CellArea refers_to_cellArea = range.Area;
								categoryDataStr += refers_to_cellArea.ToRefTo();
							}
							else
							{
								string refersTo = range.RefersTo;
								if (refersTo.StartsWith("="))
								{
									refersTo = refersTo.TrimStart(new char[] {'='});
								}

								categoryDataStr += refersTo;
							}

							if (j < _TNChartMediatorArchive.row_label_formulae.Count - 1)
								categoryDataStr += ",";
						}

						categoryDataStr += ")";
						if (categoryDataStr != "=()")
						{
							_chart.NSeries.CategoryData = categoryDataStr;
						}
					}

					if (_TNChartMediatorArchive.col_label_formulae != null)
					{
						for (int j = 0; j < _TNChartMediatorArchive.col_label_formulae.Count; j++)
						{
							Aspose.Cells.Range range = (Aspose.Cells.Range)_TNChartMediatorArchive.col_label_formulae[j];
							if (_TNChartMediatorArchive.relInfo.CurrentSheetRefPart.ExternRefIndex ==
							    range.Worksheet.Index)
							{
								if (j < _chart.NSeries.Count)
								{
									CellArea refers_to_cellArea = range.Area;
									_chart.NSeries[j].Name = "=" + refers_to_cellArea.ToRefTo();
								}
							}
							else
							{
								string range_str = range.RefersTo;
								if (range_str.StartsWith("="))
								{
									range_str = range_str.TrimStart(new char[] {'='});
								}

								if (j < _chart.NSeries.Count)
								{
									_chart.NSeries[j].Name = "=" + range_str;
								}
							}
						}
					}
				}

				// Cached under the mediator identifier once this chart's series have been built
				// from it.
				_numbers13Data._TNChartMediatorArchives[_TSCHChartArchive.mediator.identifier] =
					_TNChartMediatorArchive;
			}
		}


		/// <summary>
		/// Maps the Numbers chart type to a Cells chart type. Unlisted values and the mixed,
		/// two-axis and multi-data column kinds map to Column, and the multi-data bar, scatter and
		/// bubble kinds map to their single-data counterparts.
		/// </summary>
		private Aspose.Cells.Charts.ChartType ParseChartType()
		{
			ChartType chartType = ChartType.Column;
			switch (_TSCHChartArchive.chart_type)
			{
				default:
				case Numbers13ChartType.ColumnChartType2D:
					break;
				case Numbers13ChartType.BarChartType2D:
					chartType = ChartType.Bar;
					break;
				case Numbers13ChartType.LineChartType2D:
					chartType = ChartType.Line;
					break;
				case Numbers13ChartType.AreaChartType2D:
					chartType = ChartType.Area;
					break;
				case Numbers13ChartType.PieChartType2D:
					chartType = ChartType.Pie;
					break;
				case Numbers13ChartType.StackedColumnChartType2D:
					chartType = ChartType.ColumnStacked;
					break;
				case Numbers13ChartType.StackedBarChartType2D:
					chartType = ChartType.BarStacked;
					break;
				case Numbers13ChartType.StackedAreaChartType2D:
					chartType = ChartType.AreaStacked;
					break;
				case Numbers13ChartType.ScatterChartType2D:
					chartType = ChartType.Scatter;
					break;
				case Numbers13ChartType.MixedChartType2D:
					chartType = ChartType.Column;
					break;
				case Numbers13ChartType.TwoAxisChartType2D:
					chartType = ChartType.Column;
					break;
				case Numbers13ChartType.ColumnChartType3D:
					chartType = ChartType.Column3D;
					break;
				case Numbers13ChartType.BarChartType3D:
					chartType = ChartType.Bar3DClustered;
					break;
				case Numbers13ChartType.LineChartType3D:
					chartType = ChartType.Line3D;
					break;
				case Numbers13ChartType.AreaChartType3D:
					chartType = ChartType.Area3D;
					break;
				case Numbers13ChartType.PieChartType3D:
					chartType = ChartType.Pie3D;
					break;
				case Numbers13ChartType.StackedColumnChartType3D:
					chartType = ChartType.Column3DStacked;
					break;
				case Numbers13ChartType.StackedBarChartType3D:
					chartType = ChartType.Bar3DStacked;
					break;
				case Numbers13ChartType.StackedAreaChartType3D:
					chartType = ChartType.Area3DStacked;
					break;
				case Numbers13ChartType.MultiDataColumnChartType2D:
					chartType = ChartType.Column;
					break;
				case Numbers13ChartType.MultiDataBarChartType2D:
					chartType = ChartType.Bar;
					break;
				case Numbers13ChartType.BubbleChartType2D:
					chartType = ChartType.Bubble;
					break;
				case Numbers13ChartType.MultiDataScatterChartType2D:
					chartType = ChartType.Scatter;
					break;
				case Numbers13ChartType.MultiDataBubbleChartType2D:
					chartType = ChartType.Bubble;
					break;
				case Numbers13ChartType.donutChartType2D:
					chartType = ChartType.Doughnut;
					break;
				case Numbers13ChartType.radarChartType2D:
					chartType = ChartType.Radar;
					break;
			}

			return chartType;
		}


		private void AddChart()
		{
			// The geometry is stored in points and converted to pixels at CellsHelper.DPI.
			// AddFloatingChart returns the index of the new chart, which is then used to fetch it.
			ChartType cct = ParseChartType();

			TSDGeometryArchive geo = _DrawableArchive.geometry;
			int num = _sheet.m_Charts.AddFloatingChart(cct, UnitHelper.PtToPx(geo.position.X, CellsHelper.DPI),
				UnitHelper.PtToPx(geo.position.Y, CellsHelper.DPI), UnitHelper.PtToPx(geo.size.Width, CellsHelper.DPI),
				UnitHelper.PtToPx(geo.size.Height, CellsHelper.DPI));
			_chart = _sheet.m_Charts[num];
		}

		/// <summary>
		/// Series and labels come only from the data mediator here.
		/// </summary>
		private void SetData()
		{
			InitTNChartMediatorArchive();
		}


		/// <summary>
		/// Reads tags without first consuming a length prefix, unlike the nested readers. Field 1
		/// fills the drawable base, and field 10000 creates the chart message.
		/// </summary>
		private void ReadTSCHChartDrawableArchive(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			while (true)
			{
				var tag = impProtobuf.ReadTag();

				switch (tag.FieldIndex)
				{
					case 0:
						return;

					case 1:
						_DrawableArchive.ReadDrawableArchive(impProtobuf);
						break;

					case 10000:
						_TSCHChartArchive = new TSCHChartArchive();
						_TSCHChartArchive.Read(impProtobuf);
						break;

					default:
						impProtobuf.SkipField(tag.WireType);
						break;
				}
			}
		}

		private void DoAfterReading()
		{
		}
	}
}
