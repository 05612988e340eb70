/*
 * Table data entry that holds a number format: ReadFormat parses a TSKFormatStructArchive, and
 * AfterRead stores it in the table model's NumberMap under key1; an entry whose ReadFormat never
 * ran stores nothing.
 */
using Aspose.Cells.Protobufs;


namespace Aspose.Cells.Numbers13
{
    class TSKFormatStructArchiveEntry : TSTTableDataEntry
    {
        TSKFormatStructArchive formatStructArchive = null;

        internal override void ReadFormat(ImpProtobuf impProtobuf, ProtobufTag tag, Numbers13Data numbersData)
        {
            formatStructArchive = new TSKFormatStructArchive(numbersData);
            formatStructArchive.Read(impProtobuf);
        }
        internal override void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
        {
            if (formatStructArchive != null)
            {
                tableModelArchive.NumberMap[key1] = formatStructArchive;
            }
        }
    }
}
