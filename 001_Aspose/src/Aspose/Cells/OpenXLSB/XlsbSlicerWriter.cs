/*
 * Writes a worksheet's slicers as one binary entry. Record 1115 opens it, each slicer is written
 * as its begin record followed by 1084, and record 1116 closes it, which is where the reader
 * stops.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Slicers;
using Aspose.Cells.Xml;
using System.IO.Compression;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbSlicerWriter : XlsbEntryWriter
    {
        private SlicerCollection slicers;
        internal XlsbSlicerWriter(SlicerCollection ss)
        {
            this.slicers = ss;
        }
        internal override void Write(Aspose.Cells.Zip.ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(this.EntryName, stream);
            XlsbRecord xlsbRecord = new XlsbRecord(1115);
            xlsbRecord.WriteRecord(stream);
            int count = this.slicers.Count;
            // An empty collection still yields a valid entry containing only the opening and
            // closing records.
            for (int i = 0; i < count; i++)
            {
                XlsbBrtBeginSlicerRecord begin = new XlsbBrtBeginSlicerRecord(this.slicers[i]);
                begin.WriteRecord(stream);
                XlsbRecord xslicer2 = new XlsbRecord(1084);
                xslicer2.WriteRecord(stream);
            }
            XlsbRecord xlsbRecord2 = new XlsbRecord(1116);
            xlsbRecord2.WriteRecord(stream);
        }
    }
}
