/*
 * Holds the decoded top-level chart message: the chart type, scatter and series-direction enums,
 * flags, a nested rectangle and grid, and references to the preset, data mediator and style
 * objects, which are resolved elsewhere by identifier. Read fills the instance in place from a
 * length-prefixed stream. It stores each known field as it arrives and skips the rest, so a field
 * absent from the stream keeps its default (null, false, 0 or the zero enum value).
 */
namespace Aspose.Cells.Numbers13
{
	internal class TSCHChartArchive
	{
		internal Numbers13ChartType chart_type;

		/// <summary>
		/// Filled from field 8 of the stream, not field 2. TSCHChartDrawableArchive uses its
		/// identifier to locate the data mediator message.
		/// </summary>
		internal TSPReference mediator;

		internal ScatterFormat scatter_format;

		internal TSCHRectArchive rect;

		internal TSPReference preset;

		internal SeriesDirection seriesDirection;

		internal bool contains_default_data;

		internal TSCHChartGridArchive chartGrid;

		internal TSPReference chart_style;

		internal TSPReference chart_non_style;

		internal TSPReference legend_style;

		internal TSPReference legend_non_style;

		internal TSPReference value_axis_styles;

		internal TSPReference value_axis_nonstyles;

		internal TSPReference category_axis_styles;

		internal TSPReference category_axis_nonstyles;

		internal TSPReference series_theme_styles;

		/// <summary>
		/// Sparse arrays whose entries carry references. The drawable walks series_non_styles by
		/// position to match each entry to a chart series.
		/// </summary>
		internal TSPSparseReferenceArray series_private_styles;

		internal TSPSparseReferenceArray series_non_styles;

		internal TSPReference paragraph_styles;

		internal uint multidataset_index;

		internal bool needs_calc_engine_deferred_import_action;

		internal TSPReference owned_preset;

		internal bool is_dirty;

		internal TSCHChartArchive() {}
		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			// Consumes the length prefix; the loop exits when ReadTag reports field index 0.
			int num = impProtobuf.ReadLength();

			while (true)
			{
			   var tag = impProtobuf.ReadTag();

			   switch (tag.FieldIndex)
			   {
					  case 0:
						 return;
					  case 1:
						 // ReadEnum results are cast without a range check, so a value missing
						 // from the enum is kept as it is.
						 chart_type = (Numbers13ChartType)impProtobuf.ReadEnum();
						 break;
					  case 2:
						 scatter_format = (ScatterFormat)impProtobuf.ReadEnum();
						 break;
					  case 3:
						 // Each occurrence of a nested message gets a new object, so a repeated
						 // field keeps only its last value.
						 rect = new TSCHRectArchive();
						 rect.Read(impProtobuf);
						 break;
					  case 4:
						 preset = TSPReference.Read(impProtobuf);
						 break;
					  case 5:
						 seriesDirection = (SeriesDirection)impProtobuf.ReadEnum();
						 break;
					  case 6:
						 contains_default_data = impProtobuf.ReadBool();
						 break;
					  case 7:
						 chartGrid = new TSCHChartGridArchive();
						 chartGrid.Read(impProtobuf);
						 break;
					  case 8:
						 mediator = TSPReference.Read(impProtobuf);
						 break;
					  case 9:
						 chart_style = TSPReference.Read(impProtobuf);
						 break;
					  case 10:
						 chart_non_style = TSPReference.Read(impProtobuf);
						 break;
					  case 11:
						 legend_style = TSPReference.Read(impProtobuf);
						 break;
					  case 12:
						 legend_non_style = TSPReference.Read(impProtobuf);
						 break;
					  case 13:
						 value_axis_styles = TSPReference.Read(impProtobuf);
						 break;
					  case 14:
						 value_axis_nonstyles = TSPReference.Read(impProtobuf);
						 break;
					  case 15:
						 category_axis_styles = TSPReference.Read(impProtobuf);
						 break;
					  case 16:
						 category_axis_nonstyles = TSPReference.Read(impProtobuf);
						 break;
					  case 17:
						 series_theme_styles = TSPReference.Read(impProtobuf);
						 break;
					  case 18:
						 series_private_styles = new TSPSparseReferenceArray();
						 series_private_styles.Read(impProtobuf);
						 break;
					  case 19:
						 series_non_styles = new TSPSparseReferenceArray();
						 series_non_styles.Read(impProtobuf);
						 break;
					  case 20:
						 paragraph_styles = TSPReference.Read(impProtobuf);
						 break;
					  case 21:
						 multidataset_index = impProtobuf.ReadUInt32();
						 break;
					  case 22:
						 needs_calc_engine_deferred_import_action = impProtobuf.ReadBool();
						 break;
					  case 23:
						 owned_preset = TSPReference.Read(impProtobuf);
						 break;
					  case 24:
						 is_dirty = impProtobuf.ReadBool();
						 break;
					  default:
						 impProtobuf.SkipField(tag.WireType);
						 break;
			   }
			}
		}
	}

}
