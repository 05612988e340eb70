/*
 * A table data entry whose payload is a reference; after reading, such a reference is registered
 * under key1 in the table model's rich-text list for later storage lookup.
 */
using Aspose.Cells.Numbers13;

namespace Aspose.Cells.Numbers13
{
    internal class RichTextPayloadEntry : TSTTableDataEntry
    {
        internal override void ReadRichTextPayload(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf, Aspose.Cells.Protobufs.ProtobufTag tag)
        {
            r = TSPReference.Read(impProtobuf);
        }
        internal override void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
        {
            if (r != null)
            {
                tableModelArchive.RichTextPayloadDataList.AddRichTextPayloadEntryMap(key1, r);
            }
        }
    }
}
