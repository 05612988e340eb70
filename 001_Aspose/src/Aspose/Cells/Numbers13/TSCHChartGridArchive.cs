/*
 * Decodes the chart's data grid message: row and column names, one grid row and a row/column id
 * map, with unknown fields skipped.
 */
using System.Collections.Generic;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Numbers13
{
	internal class TSCHChartGridArchive
	{
		internal string row_name;

		internal string column_name;

		internal TSCHGridRow grid_row;

		internal TSCHChartGridRowColumnIdMap idMap;

		/// <summary>
		/// Every row name read is appended here, while row_name keeps only the last one;
		/// columnnames does the same for column names.
		/// </summary>
		private List<string> rownames = new List<string>();

		private List<string> columnnames = new List<string>();

		internal TSCHChartGridArchive() {}

		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			int num = impProtobuf.ReadLength();

			while (true)
			{
			    var tag = impProtobuf.ReadTag();

			    switch (tag.FieldIndex)
			    {
						case 0:
							return;
						case 1:
							row_name = impProtobuf.ReadString();
							rownames.Add(row_name);
							break;
						case 2:
							column_name = impProtobuf.ReadString();
							columnnames.Add(column_name);
							break;
						case 3:
							// A later field 3 or 4 replaces the earlier nested object.
							grid_row = new TSCHGridRow();
							grid_row.Read(impProtobuf);
							break;
						case 4:
							idMap = new TSCHChartGridRowColumnIdMap();
							idMap.Read(impProtobuf);
							break;
						default:
							impProtobuf.SkipField(tag.WireType);
							break;
			    }
			}
		}
	}
}
