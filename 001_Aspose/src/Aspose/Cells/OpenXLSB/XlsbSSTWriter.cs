/*
 * Writes the workbook's shared-string table as one binary entry. It starts with a header that
 * holds the total and unique string counts, then writes one item record per unique string in table
 * index order, and ends with record 160.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using System.IO.Compression;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbSSTWriter : XlsbEntryWriter
    {
        [CXXRawPointerMember]
        private Workbook workbook;
        internal XlsbSSTWriter(Workbook workbook)
        {
            this.workbook = workbook;
        }
        internal override int WritePriority
        {
            get
            {
                return 52;
            }
        }
        internal override void Write(Aspose.Cells.Zip.ZipOutputStream stream)
        {

            PalXmlStreamUtil.InitEntry(this.EntryName, stream);
            var strPool = workbook.Worksheets.StringTable;
            XlsbBeginSSTRecord begin = new XlsbBeginSSTRecord();
            begin.SetCount(strPool.TotalStringNumber, strPool.UniqueCount);
            begin.WriteRecord(stream);
            // One item record object is reused: each pass sets either rich text or plain text on
            // it before writing it.
            XlsbSSTItemRecord item = new XlsbSSTItemRecord();
            int Count = strPool.UniqueCount;
            // Only unique strings are written; the index i is the SST index that cells refer to.
            for (int i = 0; i < Count; i++)
            {
                RefString rs = strPool.GetBySST(i);
                if (rs.IsRichText)
                {
                    item.SetRichText((RichText)rs, workbook);
                }
                else
                {
                    item.SetString(rs.Value);
                }
                item.WriteRecord(stream);
            }
            XlsbRecord end = new XlsbRecord(160);
            end.WriteRecord(stream);
        }
    }
}
