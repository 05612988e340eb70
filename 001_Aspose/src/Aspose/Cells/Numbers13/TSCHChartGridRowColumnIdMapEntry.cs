/*
 * Decodes one id map entry, made of a unique id string from field 1 and an unsigned index from
 * field 2; unknown fields are skipped.
 */
namespace Aspose.Cells.Numbers13
{
	internal class TSCHChartGridRowColumnIdMapEntry
	{
		internal string uniqueId;

		internal uint index;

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
							    uniqueId = impProtobuf.ReadString();
							    break;
						case 2:
							    index = impProtobuf.ReadUInt32();
							    break;
						default:
							    impProtobuf.SkipField(tag.WireType);
							    break;
			    }
			}
		}
	}
}
