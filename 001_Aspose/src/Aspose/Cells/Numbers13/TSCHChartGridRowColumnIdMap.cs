/*
 * Decodes a pair of id map entries, one for rows from field 1 and one for columns from field 2.
 * Each entry is replaced if its field repeats, and other fields are skipped.
 */
namespace Aspose.Cells.Numbers13
{
	internal class TSCHChartGridRowColumnIdMap
	{
		internal TSCHChartGridRowColumnIdMapEntry row_id_map;

		internal TSCHChartGridRowColumnIdMapEntry column_id_map;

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
							    row_id_map = new TSCHChartGridRowColumnIdMapEntry();
							    row_id_map.Read(impProtobuf);
							    break;
						case 2:
							    column_id_map = new  TSCHChartGridRowColumnIdMapEntry();
							    column_id_map.Read(impProtobuf);
							    break;
						default:
							    impProtobuf.SkipField(tag.WireType);
							    break;
			    }
			}
		}
	}
}
