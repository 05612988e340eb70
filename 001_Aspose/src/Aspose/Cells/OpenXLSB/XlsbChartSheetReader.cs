/*
 * Reads a chart sheet's binary record stream into a Worksheet, marking the sheet as a chart sheet
 * and adding one new Chart before any record is read. Read loops over record ids until
 * BrtEndCsSheet, hands the known records to the private Read* helpers, and skips every other
 * record by its size. The helpers share the reader field and the recordData, id and length fields,
 * which each record overwrites, so they work only inside a Read call after reader has been set.
 * Drawing, legacy drawing, header/footer drawing and background-picture records are kept only as
 * relationship id strings on sheetInfo.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Converter;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Utility;
using Aspose.Cells.OpenXML;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Serialization;

namespace Aspose.Cells.OpenXLSB
{
	/// <summary>
	/// Summary description for XlsbChartSheetReader.
	/// </summary>
	internal class XlsbChartSheetReader
	{
		[CXXRawPointerMember]
		Workbook workbook;

		[CXXRawPointerMember]
		XlsbReader xlsbReader;

		[CXXRawPointerMember]
		XlsbBinaryReader reader;

		[CXXRawPointerMember]
		Worksheet sheet;

		[CXXRawPointerMember]
		DataImpWorksheet sheetInfo;

		[CXXRawPointerMember]
		DataImpWhole GlobalData;

		/// <summary>
		/// Id, payload and size of the record currently being handled; every helper overwrites
		/// them, so they never hold anything beyond the latest record.
		/// </summary>
		int id;

		byte[] recordData;

		int length;

		[CXXRawPointerMember]
		Cells cells;

        /// <summary>
        /// Takes the workbook and the import data from the owning XlsbReader; the binary reader and
        /// the target sheet are supplied later by Read.
        /// </summary>
        internal XlsbChartSheetReader(XlsbReader reader)
        {
            this.xlsbReader = reader;
            this.workbook = reader._workbook;
            this.GlobalData = reader._impData;
        }


        /// <summary>
        /// Consumes records from binaryReader until the BrtEndCsSheet id appears; the loop has no
        /// other exit.
        /// </summary>
        internal void Read(DataImpWorksheet sheetInfo, XlsbBinaryReader binaryReader)
        {
            this.sheetInfo = sheetInfo;
            this.sheet = sheetInfo.Worksheet;
            this.cells = sheet.Cells;

            // The type and the single Chart are set before reading, so even a stream with no
            // recognised records still yields a chart sheet holding one chart.
            sheet.Type = SheetType.Chart;

            sheet.m_Charts.Add(new Chart(sheet));
            
			this.reader = binaryReader;
            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    case XlsbRecordType.BrtEndCsSheet: //0x0082, 130
                        // Skips the one byte that follows the end id, leaving the reader just past
                        // the end record for the caller.
                        reader.Seek(1);
                        return;

                    case XlsbRecordType.BrtCsProp: //0x028B, 651
                        this.ReadCsProp();
                        break;

                    case XlsbRecordType.BrtBeginCsViews: //0x008B, 139
                        this.ReadCsViews();
                        break;

                    // Records 679 and 669 go to the ISO and legacy protection readers;
                    // ReadCsProtection drops its values when algorithm info is already present.
                    case 679: //0x02A7
                        this.ReadCsProtectionIso();
                        break;

                    case 669: //0x029D
                        this.ReadCsProtection();
                        break;

                    case XlsbRecordType.BrtMargins: //0x01DC, 476
                        this.ReadMargins();
                        break;

                    case XlsbRecordType.BrtCsPageSetup: //0x028C, 652
                        this.ReadCsPageSetup();
                        break;

                    case XlsbRecordType.BrtHeaderFooter: //0x01DF, 479
                        this.ReadHeaderFooter();
                        break;

                    // Each of these four records holds a string at offset 0, stored on sheetInfo
                    // as a relationship id.
                    case XlsbRecordType.BrtDrawing: //0x0226, 550
                        this.recordData = reader.ReadRecordData();
                        this.sheetInfo.DrawingRid = XlsbHelper.ReadString(this.recordData, 0);
                        break;

                    case XlsbRecordType.BrtLegacyDrawing: //0x0227, 551
                        this.recordData = reader.ReadRecordData();
                        this.sheetInfo.LegacyDrawingRid = XlsbHelper.ReadString(this.recordData, 0);
                        break;

                    case XlsbRecordType.BrtLegacyDrawingHF: //0x0228, 552
                        this.recordData = reader.ReadRecordData();
                        this.sheetInfo.LegacyDrawingHFRid = XlsbHelper.ReadString(this.recordData, 0);
                        break;

                    case XlsbRecordType.BrtBkHim: //0x0232, 562
                        this.recordData = reader.ReadRecordData();
                        this.sheetInfo.BgPictureRid = XlsbHelper.ReadString(this.recordData, 0);
                        break;

                    // Unrecognised records are skipped whole: read the size, then seek past that
                    // many bytes.
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }           
        }

        /// <summary>
        /// The color is parsed from offset 2 and the code name string from offset 10. The tab color
        /// is applied only when neither the out auto flag nor the color's own InnerAuto is set, so
        /// an automatic color leaves TabColor as it was.
        /// </summary>
        void ReadCsProp()
        {
            this.recordData = reader.ReadRecordData();
            bool autoTabColor = false;
            InternalColor color = XlsbStylesReader.ReadBtrColor(this.recordData, 2, false, out autoTabColor);

            if (!autoTabColor && !color.InnerAuto)
            {
                sheet.TabColor = color.GetDisplayColor(this.workbook);
            }

            sheet.m_CodeName = XlsbHelper.ReadString(this.recordData, 10);
        }

        void ReadCsViews()
        {
            // Skips the byte after the BrtBeginCsViews id before the nested records start.
            reader.Seek(1);

            // A fresh SelectionCollection replaces the selected view's selections before any view
            // record is read.
            SelectionCollection col = new SelectionCollection(sheet.SelectedView);
            sheet.SelectedView._Selections = col;
        
            while (true)
            {
                id = reader.ReadRecordId();

                switch (id)
                {
                    // Id 142 ends the nested views block; control returns to the main loop in
                    // Read.
                    case 142: //0x008E
                        reader.Seek(1);
                        return;

                    case 141: //0x008D
                        this.recordData = reader.ReadRecordData();
                        // Bit 0 of byte 0 is the selected flag, and Zoom is the Int32 at offset 2,
                        // e.g. bytes 64 00 00 00 there give zoom 100.
                        sheet.IsSelected = (this.recordData[0] & 0x01) != 0;
                        sheet.Zoom = BitConverter.ToInt32(this.recordData, 2);
                        break;

                    default:
                        this.length = reader.ReadRecordSize();
                        reader.Seek(this.length);
                        break;
                }
            }
        }

        /// <summary>
        /// Legacy protection: the hash is the UInt16 at offset 0, and editing content or objects is
        /// allowed when byte 2 or byte 6 respectively is zero. When the protection already holds
        /// algorithm info, the record is still consumed but its values are dropped.
        /// </summary>
        void ReadCsProtection()
        {
            this.recordData = reader.ReadRecordData();
            var prot = sheet.InitProtection();
            if (prot._AlgorithmInfo == null)
            {
                prot.HashPassword = BitConverter.ToUInt16(this.recordData, 0);
                prot.AllowEditingContent = this.recordData[2] == 0;
                prot.AllowEditingObject = this.recordData[6] == 0;
            }
        }

        /// <summary>
        /// Offsets traced from the code: Int32 size at 0, content flag at 4, objects flag at 8,
        /// each flag field 4 bytes wide with only its first byte tested, then encrypter info from
        /// offset 12. A zero flag byte means editing is allowed.
        /// </summary>
        void ReadCsProtectionIso()
        {
            this.recordData = reader.ReadRecordData();
            var start = 0;

            var size = BitConverter.ToInt32(this.recordData, start);
            start += 4;

            var prot = sheet.InitProtection();           
            prot.AllowEditingContent = this.recordData[start] == 0;
            start += 4;
            
            prot.AllowEditingObject = this.recordData[start] == 0;
            start += 4;

            // start is 12 here after the three 4-byte steps; the size read first is passed along
            // with it.
            XlsbWorkbookReader.ReadEncrypterInfo(prot.AlgorithmInfo, this.recordData, start, size);
        }

        /// <summary>
        /// Six doubles in inches, 8 bytes apart: left 0, right 8, top 16, bottom 24, header 32,
        /// footer 40.
        /// </summary>
        void ReadMargins()
        {
            this.recordData = reader.ReadRecordData();
            PageSetup ps = sheet.InnerPageSetup;
            ps.LeftMarginInch = BitConverter.ToDouble(this.recordData, 0);
            ps.RightMarginInch = BitConverter.ToDouble(this.recordData, 8);
            ps.TopMarginInch = BitConverter.ToDouble(this.recordData, 16);
            ps.BottomMarginInch = BitConverter.ToDouble(this.recordData, 24);
            ps.HeaderMarginInch = BitConverter.ToDouble(this.recordData, 32);
            ps.FooterMarginInch = BitConverter.ToDouble(this.recordData, 40);
        }

        /// <summary>
        /// All flags come from byte 18. Bits 0x04 and 0x20 are applied in every case, while paper
        /// size and the resolutions at offsets 0, 4 and 8 depend on 0x02, and orientation also on
        /// 0x08. Example: byte 18 = 0x11 reads paper and resolutions, sets Landscape from bit 0x01,
        /// takes FirstPageNumber from the Int16 at offset 16 because of bit 0x10, and sets
        /// black-and-white and draft to false.
        /// </summary>
        void ReadCsPageSetup()
        {
            this.recordData = reader.ReadRecordData();
            PageSetup ps = sheet.InnerPageSetup;
            if ((this.recordData[18] & 0x02) == 0) // fNoPls, printer settings are only read when this bit is clear
            {
                ps.PaperSize = (PaperSizeType)BitConverter.ToInt32(this.recordData, 0);
                ps.HPrintResolution = BitConverter.ToInt32(this.recordData, 4);
				ps.VPrintResolution = BitConverter.ToInt32(this.recordData, 8);
                
                if ((this.recordData[18] & 0x08) == 0) // fNoOrient, orientation is available and printer default orientation is ignored.
                {
                    ps.Orientation = ((this.recordData[18] & 0x01) != 0) ? PageOrientationType.Landscape : PageOrientationType.Portrait;
                }
            }

			if ((this.recordData[18] & 0x10) != 0) //fUsePage
			{
				ps.FirstPageNumber = BitConverter.ToInt16(this.recordData, 16);
				// An explicit first page number turns off automatic numbering; when bit 0x10 is
				// clear both settings are left untouched.
				ps.IsAutoFirstPageNumber = false;
			}

            ps.BlackAndWhite = (this.recordData[18] & 0x04) != 0;
			ps.PrintDraft = (this.recordData[18] & 0x20) != 0;
        }

        /// <summary>
        /// Byte 0 sets HeaderFooterOption, and six strings follow from offset 2 in a fixed order:
        /// header, footer, even header, even footer, first-page header, first-page footer.
        /// GetString moves start past each string, so every string must be read in this order even
        /// when empty, or the later ones would be taken from the wrong offset.
        /// </summary>
        void ReadHeaderFooter()
        {
            this.recordData = reader.ReadRecordData();
            PageSetup ps = sheet.InnerPageSetup;
            ps.HeaderFooterOption = this.recordData[0];

            int start = 2;
            string headerStr = XlsbHelper.GetString(this.recordData, ref start);
            string[] tempList;
            // An empty string leaves the existing setting untouched; a non-empty one is split into
            // sections, the array index i is passed as the section position, and null entries are
            // skipped.
            if (!string.IsNullOrEmpty(headerStr))
            {
                tempList = PageUtility.SplitHeaderFooter(headerStr);
                for (int i = 0; i < tempList.Length; i++)
                {
                    if (tempList[i] != null)
                    {
                        ps.SetHeader(i, tempList[i]);
                    }
                }
            }
            // Footer string; the remaining four blocks repeat this pattern and differ only in the
            // setter they call.
            headerStr = XlsbHelper.GetString(this.recordData, ref start);
            if (!string.IsNullOrEmpty(headerStr))
            {
                tempList = PageUtility.SplitHeaderFooter(headerStr);
                for (int i = 0; i < tempList.Length; i++)
                {
                    if (tempList[i] != null)
                    {
                        ps.SetFooter(i, tempList[i]);
                    }
                }
            }
            headerStr = XlsbHelper.GetString(this.recordData, ref start);
            if (!string.IsNullOrEmpty(headerStr))
            {
                tempList = PageUtility.SplitHeaderFooter(headerStr);
                for (int i = 0; i < tempList.Length; i++)
                {
                    if (tempList[i] != null)
                    {
                        ps.SetEvenHeader(i, tempList[i]);
                    }
                }
            }
            headerStr = XlsbHelper.GetString(this.recordData, ref start);
            if (!string.IsNullOrEmpty(headerStr))
            {
                tempList = PageUtility.SplitHeaderFooter(headerStr);
                for (int i = 0; i < tempList.Length; i++)
                {
                    if (tempList[i] != null)
                    {
                        ps.SetEvenFooter(i, tempList[i]);
                    }
                }
            }
            headerStr = XlsbHelper.GetString(this.recordData, ref start);
            if (!string.IsNullOrEmpty(headerStr))
            {
                tempList = PageUtility.SplitHeaderFooter(headerStr);
                for (int i = 0; i < tempList.Length; i++)
                {
                    if (tempList[i] != null)
                    {
                        ps.SetFirstPageHeader(i, tempList[i]);
                    }
                }
            }
            headerStr = XlsbHelper.GetString(this.recordData, ref start);
            if (!string.IsNullOrEmpty(headerStr))
            {
                tempList = PageUtility.SplitHeaderFooter(headerStr);
                for (int i = 0; i < tempList.Length; i++)
                {
                    if (tempList[i] != null)
                    {
                        ps.SetFirstPageFooter(i, tempList[i]);
                    }
                }
            }
        }
    }
}
