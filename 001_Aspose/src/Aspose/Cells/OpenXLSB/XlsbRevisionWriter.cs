/*
 * Turns one revision log into a zip entry of binary records. Write walks the log's revisions in
 * order and hands each one to a type-specific overload, which builds the matching record object
 * from the workbook and writes it. Cell moves and insert/delete revisions also nest their
 * cell-change and format sub-revisions, and cell changes and formats append style blocks through
 * WriteDxf. Types without a case produce nothing, and a single 0x0193 header record ends the
 * entry. The static helpers fill caller-supplied byte arrays at a given offset with font and
 * cell-area data.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.FormulaParsing;
using Aspose.Cells.Globalization;
using Aspose.Cells.GroupingData;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Rendering;
using Aspose.Cells.Revisions;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using System;
using System.Collections;
using System.IO;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbRevisionWriter : XlsbEntryWriter
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DataExpWhole _dataExpWhole;
        private RevisionLogCollection _revisionLogs;

        /// <summary>
        /// The log whose revisions Write emits; the other two fields serve only to reach a
        /// workbook, _dataExpWhole for building records and _revisionLogs for DXF styles.
        /// </summary>
        RevisionLog log;

        #region Constructor

        internal XlsbRevisionWriter(DataExpWhole dataExpWhole, RevisionLogCollection revisionLogs, RevisionLog log)
        {
            this._dataExpWhole = dataExpWhole;
            this._revisionLogs = revisionLogs;
            this.log = log;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Same priority value as XlsbRevisionUserWriter.
        /// </summary>
        internal override int WritePriority
        {
            get { return 91; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Output order follows log._Revisions exactly; each overload writes its whole group,
        /// including any closing header, before the next revision starts.
        /// </summary>
        internal override void Write(ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(this.EntryName, stream);

            foreach (Revision revision in log._Revisions)
            {
                switch (revision.Type)
                {
                    case RevisionType.Comment:
                        this.Write((RevisionCellComment)revision, stream);
                        break;
                    case RevisionType.MoveCells:
                        this.Write((RevisionCellMove)revision, stream);
                        break;
                    case RevisionType.ChangeCells:
                        RevisionCellChange cellData = (RevisionCellChange)revision;
                        this.Write(cellData, stream);
                        break;
                    case RevisionType.Format:
                        RevisionFormat formatData = (RevisionFormat)revision;
                        this.Write(formatData, stream);
                        break;
                    case RevisionType.InsertDelete:
                        RevisionInsertDelete insertDeleteData = (RevisionInsertDelete)revision;
                        this.Write(insertDeleteData, stream);
                        break;
                    case RevisionType.CustomView:
                        RevisionCustomView customview = (RevisionCustomView)revision;
                        this.Write(customview, stream);
                        break;
                    case RevisionType.InsertSheet:
                        RevisionInsertSheet insertSheet = (RevisionInsertSheet)revision;
                        this.Write(insertSheet, stream);
                        break;
                    case RevisionType.RenameSheet:
                        this.Write((RevisionRenameSheet)revision, stream);
                        break;
                    case RevisionType.DefinedName:
                        this.Write((RevisionDefinedName)revision, stream);
                        break;
                    case RevisionType.AutoFormat:
                        this.Write((RevisionAutoFormat)revision, stream);
                        break;
                    case RevisionType.QueryTable:
                        this.Write((RevisionQueryTable)revision, stream);
                        break;
                    // Any other revision type writes no record.
                    default:
                        break;
                }
            }

            // Written once after the loop, even when the log holds no revisions.
            XlsbRecord.WriteHeaderRecord(0x0193, stream);
        }

        /// <summary>
        /// The QueryTable, AutoFormat, Comment, DefinedName, CustomView, InsertSheet and
        /// RenameSheet overloads each build one record from the revision and the workbook and write
        /// only that record, with no separate closing header.
        /// </summary>
        void Write(RevisionQueryTable r, Stream stream)
        {
            XlsbBrtRRTQSIFRecord cmtRecord = new XlsbBrtRRTQSIFRecord(r, this._dataExpWhole.Workbook);
            cmtRecord.WriteRecord(stream);
        }

        void Write(RevisionAutoFormat raf, Stream stream)
        {
            XlsbBrtRRAutoFmtRecord record = new XlsbBrtRRAutoFmtRecord(raf, this._dataExpWhole.Workbook);
            record.WriteRecord(stream);
        }

        void Write(RevisionCellComment rdn, Stream stream)
        {
            XlsbBrtRRNoteRecord cmtRecord = new XlsbBrtRRNoteRecord(rdn, this._dataExpWhole.Workbook);
            cmtRecord.WriteRecord(stream);
        }

        void Write(RevisionDefinedName rdn, Stream stream)
        {
            XlsbBrtRRDefNameRecord defNameRecord = new XlsbBrtRRDefNameRecord(rdn, this._dataExpWhole.Workbook);
            defNameRecord.WriteRecord(stream);

        }

        /// <summary>
        /// Writes the move record, then its ChangeCells and Format sub-revisions through the same
        /// overloads in list order, then closes the group with 0x0198; sub-revisions of other types
        /// are skipped.
        /// </summary>
        void Write(RevisionCellMove rcm, Stream stream)
        {

            XlsbBrtRRMoveRecord moveRecord = new XlsbBrtRRMoveRecord(rcm, this._dataExpWhole.Workbook);
            moveRecord.WriteRecord(stream);

            // A null or empty sub-revision list still yields the move record and its closing
            // header.
            if (rcm.m_SubRevisions != null && rcm.m_SubRevisions.Count > 0)
            {
                foreach (Revision r in rcm.m_SubRevisions)
                {
                    switch (r.Type)
                    {
                        case RevisionType.ChangeCells:
                            RevisionCellChange rcc = (RevisionCellChange)r;
                            this.Write(rcc, stream);
                            break;
                        case RevisionType.Format:
                            RevisionFormat rf = (RevisionFormat)r;
                            this.Write(rf, stream);
                            break;
                        default:
                            break;
                    }
                }
            }

            XlsbRecord.WriteHeaderRecord(0x0198, stream);
        }

        void Write(RevisionCustomView rcv, Stream stream)
        {
            XlsbBrtRRUserViewRecord userViewRecord = new XlsbBrtRRUserViewRecord(rcv, this._dataExpWhole.Workbook);
            userViewRecord.WriteRecord(stream);
        }

        void Write(RevisionInsertSheet rcv, Stream stream)
        {
            XlsbBrtRRInsertShRecord record = new XlsbBrtRRInsertShRecord(rcv, this._dataExpWhole.Workbook);
            record.WriteRecord(stream);
        }

        void Write(RevisionRenameSheet rcv, Stream stream)
        {
            XlsbBrtRRRenSheetRecord record = new XlsbBrtRRRenSheetRecord(rcv, this._dataExpWhole.Workbook);
            record.WriteRecord(stream);
        }

        /// <summary>
        /// Same nesting as the move overload: the insert/delete record, its ChangeCells and Format
        /// sub-revisions in list order, then the 0x0196 closing header.
        /// </summary>
        void Write(RevisionInsertDelete rid, Stream stream)
        {
            XlsbBrtRRInsDelRecord insDelRecord = new XlsbBrtRRInsDelRecord(rid, this._dataExpWhole.Workbook);
            insDelRecord.WriteRecord(stream);

            if (rid.m_SubRevisions != null && rid.m_SubRevisions.Count > 0)
            {
                foreach (Revision r in rid.m_SubRevisions)
                {
                    switch (r.Type)
                    {
                        case RevisionType.ChangeCells:
                            RevisionCellChange rcc = (RevisionCellChange)r;
                            this.Write(rcc, stream);
                            break;
                        case RevisionType.Format:
                            RevisionFormat rf = (RevisionFormat)r;
                            this.Write(rf, stream);
                            break;
                        default:
                            break;
                    }
                }
            }

            XlsbRecord.WriteHeaderRecord(0x0196, stream);
        }

        /// <summary>
        /// A format revision becomes its record, a DXF block only when _Style is set, and the
        /// 0x01A4 closing header.
        /// </summary>
        void Write(RevisionFormat rf, Stream stream)
        {
            XlsbBrtRRFormatRecord formatRecord = new XlsbBrtRRFormatRecord(rf, this._dataExpWhole.Workbook);
            formatRecord.WriteRecord(stream);

            if (rf._Style != null)
                WriteDxf(rf._Style, stream);

            XlsbRecord.WriteHeaderRecord(0x01A4, stream);
        }

        /// <summary>
        /// Order within a cell change: the change record, the old and new cell-value records built
        /// by that record (each skipped when null), the old and new style DXF blocks (each skipped
        /// when null), then 0x019A.
        /// </summary>
        void Write(RevisionCellChange rcc, Stream stream)
        {
            XlsbBrtRRChgCellRecord chgCellRecord = new XlsbBrtRRChgCellRecord(rcc, this._dataExpWhole.Workbook);
            chgCellRecord.WriteRecord(stream);

            if (chgCellRecord.OldCellData != null)
                chgCellRecord.OldCellData.WriteRecord(stream);

            if (chgCellRecord.NewCellData != null)
                chgCellRecord.NewCellData.WriteRecord(stream);

            if (rcc._OldStyle != null)
                WriteDxf(rcc._OldStyle, stream);

            if (rcc._NewStyle != null)
                WriteDxf(rcc._NewStyle, stream);

            XlsbRecord.WriteHeaderRecord(0x019A, stream);
        }

        /// <summary>
        /// Wraps one style in a counted group: a 0x01F9 begin record with a count of 1, the DXF
        /// record built from the style and its IsRangeBorder flag against the revision logs'
        /// workbook, and a 0x01FA closing header. It is called once per non-null style, so a cell
        /// change with both styles yields two groups.
        /// </summary>
        void WriteDxf(RevisionStyle style, Stream stream)
        {
            XlsbRecord.WriteBeginCountRecord(0x01F9, 1, 4, stream);

            XlsbDxfRecord record = new XlsbDxfRecord();
            record.SetStyle(style.Style, style.IsRangeBorder, this._revisionLogs.m_workbook);
            record.WriteRecord(stream);

            XlsbRecord.WriteHeaderRecord(0x01FA, stream);
        }

        /// <summary>
        /// The 4-byte length prefix counts 100 bytes per font. For example, 3 fonts give a prefix
        /// of 300 and return pos + 304. A null or empty array returns pos and writes nothing.
        /// </summary>
        internal static int WriteSqEtxp(byte[] data, int pos, Font[] fonts)
        {
            int num = pos;
            if (fonts == null || fonts.Length == 0)
            {
                return num;
            }
            // The prefix is computed before the loop, which matches the bytes written only because
            // each pass advances num by exactly 100: 2+62+4+4+2+2+1+1+2+8+4+8.
            Array.Copy(BitConverter.GetBytes(fonts.Length * 100), 0, data, num, 4);
            num += 4;
            for (int i = 0; i < fonts.Length; i++)
            {
                Font font = fonts[i];
                // The name length is in characters, stored as the low two bytes of the int.
                Array.Copy(BitConverter.GetBytes(font.Name.Length), 0, data, num, 2);
                num += 2;
                // The UTF-16 name is copied at its actual byte length, but the slot always
                // advances by 62, so a shorter name leaves the rest of the slot as the caller's
                // buffer had it.
                Array.Copy(System.Text.Encoding.Unicode.GetBytes(font.Name), 0, data, num, font.Name.Length * 2);
                num += 62;
                Array.Copy(BitConverter.GetBytes(font.FontHeight), 0, data, num, 4);
                num += 4;
                // Flag bits: 2 for italic and 128 for strikeout; nothing else is set in this
                // four-byte field.
                int num2 = 0;
                if (font.IsItalic)
                {
                    num2 |= 2;
                }
                if (font.IsStrikeout)
                {
                    num2 |= 128;
                }
                Array.Copy(BitConverter.GetBytes(num2), 0, data, num, 4);
                num += 4;
                Array.Copy(BitConverter.GetBytes(font.Weight), 0, data, num, 2);
                num += 2;
                // Script takes one byte, and the byte after it is skipped.
                data[num] = font.Script;
                num += 2;
                // Underline values without a case leave this byte unchanged.
                switch (font.Underline)
                {
                    case FontUnderlineType.None:
                        data[num] = 0;
                        break;
                    case FontUnderlineType.Single:
                        data[num] = 1;
                        break;
                    case FontUnderlineType.Accounting:
                        data[num] = 33;
                        break;
                    case FontUnderlineType.Double:
                        data[num] = 2;
                        break;
                    case FontUnderlineType.DoubleAccounting:
                        data[num] = 34;
                        break;
                }
                num++;
                data[num] = font.family;
                num++;
                // Charset takes one byte and one more is skipped, then the next eight bytes are
                // skipped as well.
                data[num] = font.charset;
                num += 2;
                num += 8;
                // Major maps to 1 and Minor to 2; any other scheme leaves the first byte of this
                // four-byte field unchanged.
                switch (font.SchemeType)
                {
                    case FontSchemeType.Major:
                        data[num] = 1;
                        break;
                    case FontSchemeType.Minor:
                        data[num] = 2;
                        break;
                }
                num += 4;
                // The color fills the last eight bytes of the font entry.
                XlsbRecord.WriteColor(data, num, font.InternalColor, 32767, font.Sheets.Workbook);
                num += 8;
            }
            return num;
        }

        /// <summary>
        /// Writes a four-byte count, then one 16-byte area per list entry, starting at offset0.
        /// Nothing is returned, so the caller must size the buffer and step past the data: 4 + 16 ×
        /// list.Count bytes, or 4 bytes for a null or empty list.
        /// </summary>
        internal static void WriteSQREFS(ArrayList list, byte[] buffer, int offset0)
        {
            int num = offset0;
            // A count of -1 marks a null or empty list, and no areas follow it.
            if (list == null || list.Count == 0)
            {
                Array.Copy(BitConverter.GetBytes(-1), 0, buffer, num, 4);
                return;
            }
            int num2 = list.Count;
            // The stored count is the entry count rounded up to a multiple of 16, while the loop
            // writes only list.Count areas: 3 areas store 16, 16 store 16, 17 store 32.
            num2 = num2 / 16 * 16 + ((num2 % 16 == 0) ? 0 : 16);
            Array.Copy(BitConverter.GetBytes(num2), 0, buffer, num, 4);
            num += 4;
            for (int i = 0; i < list.Count; i++)
            {
                // Each entry must be a boxed CellArea; any other type throws InvalidCastException
                // at this cast.
                CellArea cellArea = (CellArea)list[i];
                WriteUncheckedRfX(cellArea, buffer, num);
                num += 16;
            }
        }

        /// <summary>
        /// Writes 16 bytes at offset in the order start row, end row, start column, end column,
        /// each a four-byte int in BitConverter's byte order, without validating the values.
        /// </summary>
        internal static void WriteUncheckedRfX(CellArea ca, byte[] buffer, int offset)
        {
            Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, buffer, offset, 4);
            Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, buffer, offset + 4, 4);
            Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, buffer, offset + 8, 4);
            Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, buffer, offset + 12, 4);
        }
        #endregion

    }
}
