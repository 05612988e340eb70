/*
 * Writes a chart sheet as an XLSB zip entry: records between BrtBeginCsSheet and BrtEndCsSheet of
 * the kinds XlsbChartSheetReader handles. Write emits sheet properties, views, optional
 * protection, page setup and optional drawing references in that order, taking all values from the
 * Worksheet held by sheetInfo. WriteCsViews and WritePageSetup, with WriteHeaderFooter, each write
 * one nested group of records to the same stream.
 */
using System.IO;
using Aspose.Cells.OpenXML;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Xml;
using Aspose.Cells.Serialization;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXLSB
{
	/// <summary>
	/// Summary description for XlsbChartSheetWriter.
	/// </summary>
	internal class XlsbChartSheetWriter : XlsbEntryWriter
	{
		[CXXRawPointerMember]
		private DataExpWhole workbookInfo;

		[CXXRawPointerMember]
		Workbook workbook;

		[CXXRawPointerMember]
		DataExpWorksheet sheetInfo;

        /// <summary>
        /// Only stores the export data; nothing is written until Write is called.
        /// </summary>
        internal XlsbChartSheetWriter(DataExpWhole workbookInfo, DataExpWorksheet sheetInfo)
        {
            this.workbookInfo = workbookInfo;
            this.workbook = workbookInfo.Workbook;
            this.sheetInfo = sheetInfo;
        }

        internal override void Write(Aspose.Cells.Zip.ZipOutputStream stream)
        {
            // Starts the entry named EntryName before any record is written to the stream.
            PalXmlStreamUtil.InitEntry(EntryName, stream);

            Worksheet sheet = this.sheetInfo.Worksheet;

            XlsbRecord rec = new XlsbRecord(XlsbRecordType.BrtBeginCsSheet);
            rec.WriteRecord(stream);

            XlsbCsPropRecord propRec = new XlsbCsPropRecord();
            propRec.SetWorksheet(sheet);
            propRec.WriteRecord(stream);

            WriteCsViews(stream);

            // Protection records appear only when the sheet has a Protection object. The ISO
            // record comes first and only when algorithm info exists, while the legacy record is
            // written every time protection is present.
            if(this.sheetInfo.Worksheet.m_Protection != null)
			{
			    Protection temp = sheet.m_Protection;
                if (temp._AlgorithmInfo != null)
                {
                    var rir = new BrtCsProtectionIsoRecord(temp);
                    rir.WriteRecord(stream);
                }
                XlsbCsProtectionRecord protRec = new XlsbCsProtectionRecord(temp);
                protRec.WriteRecord(stream);
			}
            this.WritePageSetup(sheet, stream);
            // Each reference record is written only when its relationship id is set; the reader
            // stores them back as DrawingRid, LegacyDrawingRid, LegacyDrawingHFRid and
            // BgPictureRid.
            if (this.sheetInfo.DrawingInfo.RelId != null)
            {
                XlsbDrawingRecord drawingRec = new XlsbDrawingRecord(this.sheetInfo.DrawingInfo.RelId);
                drawingRec.WriteRecord(stream);
            }

            if (this.sheetInfo.VmlRelId != null)
            {
                XlsbLegacyDrawingRecord vmlRec = new XlsbLegacyDrawingRecord(this.sheetInfo.VmlRelId);
                vmlRec.WriteRecord(stream);
            }
            if (this.sheetInfo.HFVmlRelId != null)
            {
                XlsbLegacyDrawingHFRecord vmlHfRec = new XlsbLegacyDrawingHFRecord(this.sheetInfo.HFVmlRelId);
                vmlHfRec.WriteRecord(stream);
            }

            if (this.sheetInfo.BgPictureRId != null)
            {
                XlsbBKHimRecord bkhimRec = new XlsbBKHimRecord(this.sheetInfo.BgPictureRId);
                bkhimRec.WriteRecord(stream);
            }

            rec = new XlsbRecord(XlsbRecordType.BrtEndCsSheet);
            rec.WriteRecord(stream);
		}

        /// <summary>
        /// Writes BrtBeginCsViews, one view record built from the worksheet, then records 142 and
        /// 140. ReadCsViews returns at 142, and the main loop in Read skips 140 by its size.
        /// </summary>
        void WriteCsViews(System.IO.Stream stream)
        {
            XlsbRecord sv = new XlsbRecord(XlsbRecordType.BrtBeginCsViews);
            sv.WriteRecord(stream);

            XlsbBeginCsViewRecord bgView = new XlsbBeginCsViewRecord();
            bgView.SetWorksheet(sheetInfo.Worksheet);
            bgView.WriteRecord(stream);

            XlsbRecord er = new XlsbRecord(142);
            er.WriteRecord(stream);

            XlsbRecord ev = new XlsbRecord(140);
            ev.WriteRecord(stream);
        }

        void WritePageSetup(Worksheet sheet, Stream stream)
        {
            PageSetup ps = this.sheetInfo.Worksheet.InnerPageSetup;

            XlsbMarginsRecord marginRec = new XlsbMarginsRecord(this.sheetInfo.Worksheet.InnerPageSetup);
            marginRec.WriteRecord(stream);

            XlsbCsPageSetupRecord pageSetupRec = new XlsbCsPageSetupRecord(this.sheetInfo.Worksheet.InnerPageSetup);
            pageSetupRec.WriteRecord(stream);

            WriteHeaderFooter(ps, stream);            
        }

        /// <summary>
        /// The header/footer record is written even when every string is empty, and is always
        /// followed by BrtEndHeaderFooter, which the reader's default branch skips.
        /// </summary>
        void WriteHeaderFooter(PageSetup ps, Stream stream)
        {
            XlsbHeaderFooterRecord rec = new XlsbHeaderFooterRecord();
            rec.SetHeaderFooter(ps);
            rec.WriteRecord(stream);

            XlsbRecord er = new XlsbRecord(XlsbRecordType.BrtEndHeaderFooter);
            er.WriteRecord(stream);
        }
	}
}
