/*
 * Reads a binary slicer part for one worksheet, looping over records until 1116 and building a
 * slicer from each 1083 record. Each slicer is tied to a slicer cache by name through the
 * workbook's collection, so caches must already be loaded. A slicer whose cache is not found is
 * discarded. Other records are skipped by size.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Slicers;
using Aspose.Cells.Xml;
using System;
using System.IO.Compression;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbSlicerReader
    {
        [CXXRawPointerMember]
        private XlsbReader xlsbReader;
        [CXXRawPointerMember]
        private Workbook workbook;
        [CXXRawPointerMember]
        private DataImpWhole GlobalData;
        [CXXRawPointerMember]
        private XlsbBinaryReader reader;
        private string _target;
        private string Uri;
        private int id;
        private byte[] recordData;
        private int length;
        [CXXRawPointerMember]
        private DataImpWorksheet _impWorksheetData;
        [CXXRawPointerMember]
        private DataImpWorksheet sheetInfo;
        [CXXRawPointerMember]
        private Worksheet sheet;

        internal XlsbSlicerReader(XlsbReader reader, DataImpWorksheet impWorksheetData)
        {
            this.xlsbReader = reader;
            this.workbook = xlsbReader._workbook;
            this.GlobalData = xlsbReader._impData;
            this._impWorksheetData = impWorksheetData;
        }

        /// <summary>
        /// On interrupt it returns without reading. Otherwise sheetInfo, target and uri are kept in
        /// fields for ReadSlicer to use.
        /// </summary>
        internal void Read(DataImpWorksheet sheetInfo, XlsbBinaryReader binaryReader, string target, string uri)
        {
            if (this.workbook.m_InterruptMonitor.CheckInterrupt())
            {
                return;
            }
            this.reader = binaryReader;
            this.sheetInfo = sheetInfo;
            this.sheet = sheetInfo.Worksheet;
            this._target = target;
            this.Uri = uri;
            while (true)
            {
                this.id = this.reader.ReadRecordId();
                switch (id)
                {
                    case 1116:
                        this.reader.Seek(1);
                        return;
                    case 1083:
                        this.ReadSlicer();
                        break;
                    default:
                        this.length = this.reader.ReadRecordSize();
                        this.reader.Seek(this.length);
                        break;
                }
            }
        }

        /// <summary>
        /// The option byte holds captionVisible (bit 0), has-caption (bit 1), has-style (bit 2) and
        /// lockedPosition (bit 3). Four 4-byte integers at offsets 1, 5, 9 and 13 follow, and
        /// strings start at 17.
        /// </summary>
        private void ReadSlicer()
        {
            Slicer slicer = new Slicer(sheetInfo.Worksheet.InitSlicers(), (SlicerShape)null);
            if (this.Uri != null)
            {
                slicer.Uri = this.Uri;
            }
            recordData = reader.ReadRecordData();
            byte options = recordData[0];
            slicer.CaptionVisible = ((options & 0x01) == 0) ? false : true;
            bool hasCaption = ((options >> 1 & 0x01) == 0) ? false : true;
            bool hasStyle = ((options >> 2 & 0x01) == 0) ? false : true;
            slicer.lockedPosition = ((options >> 3 & 0x01) == 0) ? false : true;
            slicer.StartItem = BitConverter.ToInt32(recordData, 1);
            slicer.columnCount = BitConverter.ToInt32(recordData, 5);
            slicer.level = BitConverter.ToInt32(recordData, 9);
            slicer.RowHeightEMUs = BitConverter.ToInt32(recordData, 13);
            int offset = 17;
            slicer.name = XlsbHelper.GetString(recordData, ref offset);
            string slicercacheName = XlsbHelper.GetString(recordData, ref offset);
            slicer.slicerCache = this.workbook.Worksheets.SlicerCaches[slicercacheName];
            // Caption and style are optional and read in sequence, so a present caption must be
            // consumed before the style name.
            if (hasCaption)
            {
                slicer.Caption = XlsbHelper.GetString(recordData, ref offset);
            }
            if (hasStyle)
            {
                slicer.StyleName = XlsbHelper.GetString(recordData, ref offset);
            }
            // Without a matching cache, the slicer is built but never added to the worksheet.
            if (slicer.slicerCache != null)
            {
                this.sheetInfo.Worksheet.m_Slicers.Add(slicer);
            }
        }
    }
}
