/*
 * Builds the binary payloads of revision-log records: the revision header info, an auto-format
 * revision, a cell-change revision and a merge-conflict revision. Each constructor stores its
 * inputs, sets the identifier and fills data straight away. Every revision record starts with the
 * common header from RevisionRRD.Write, and its remaining fields follow the returned offset. The
 * cell-change record also builds standalone cell records for the old and new values through
 * InitCellData and keeps them in OldCellData and NewCellData. Its payload embeds the old record's
 * length, so those cell records must exist before the main payload is written.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.GoogleChart.Data;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Property;
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Rendering.Shape;
using Aspose.Cells.Revisions;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Extencions;
using Aspose.Cells.OpenXLSB.Types;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbBrtInfoRecord : XlsbRecord
    {
        internal XlsbBrtInfoRecord(RevisionLogCollection logs)
            : base()
        {
            identifier = 0x18e;
            // Fixed 46-byte layout: 2-byte flags, two 16-byte GUIDs, the revision id, a constant
            // int 2, 2-byte flags, and the 2-byte preserve-history value (2+16+16+4+4+2+2 = 46).
            this.data = new byte[46];
            int offset = 0;
            // The first flag byte starts at 0x0D and gains 0x02 when m_DiskRevisions is set. The
            // second byte stays zero.
            this.data[offset] = 0x0D;
            if (logs.m_DiskRevisions)
            {
                data[offset] |= 0x02;
            }
            offset += 2;
            byte[] guid = logs.m_Guid;
            Array.Copy(logs.m_Guid, 0, data, offset, 16);
            offset += 16;
            // Without a last GUID the current GUID is written twice, so both 16-byte slots are
            // filled. m_Guid must be non-null and at least 16 bytes long.
            guid = logs.m_LastGuid;
            if (guid == null)
            {
                guid = logs.m_Guid;
            }
            Array.Copy(guid, 0, data, offset, 16);
            offset += 16;
            Array.Copy(BitConverter.GetBytes(logs.m_RevisionId), 0, data, offset, 4);
            offset += 4;
            Array.Copy(BitConverter.GetBytes((int)2), 0, this.data, offset, 4);
            offset += 4;
            // Bit 0 is set when change history is not kept, and bit 1 when the log is protected.
            int backTrack = 0;
            if (!logs.m_KeepChangeHistory)
            {
                backTrack |= 0x01;
            }
            if (logs.m_protected)
            {
                backTrack |= 0x02;
            }
            data[offset] = (byte)backTrack;
            offset += 2;
            // Preserve-history fills bytes 44–45, using only the first two bytes of its
            // BitConverter form.
            Array.Copy(BitConverter.GetBytes(logs.m_PreserveHistory), 0, data, offset, 2);
            offset += 2;
        }
    }

    class XlsbBrtRRAutoFmtRecord : XlsbRecord
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        RevisionAutoFormat raf;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook workbook;

        internal XlsbBrtRRAutoFmtRecord(RevisionAutoFormat raf, Workbook workbook)
            : base()
        {

            this.raf = raf;
            this.workbook = workbook;
            identifier = 421;
            Init();
        }

        private void Init()
        {

            // The 38 bytes hold the RevisionRRD header, then the auto-format id and options as
            // 4-byte ints, then the cell area through WriteRef, all at offsets carried forward
            // from the header's end.
            data = new byte[38];
            RevisionRRD rrd = new RevisionRRD(raf);
            int offset = rrd.Write(data);

            Array.Copy(BitConverter.GetBytes(raf.AutoFormatId), 0, data, offset, 4);
            offset += 4;
            Array.Copy(BitConverter.GetBytes(raf.Options), 0, data, offset, 4);
            offset += 4;

            XlsbHelper.WriteRef(raf._CellArea, data, offset);
        }


    }

    class XlsbBrtRRChgCellRecord : XlsbRecord
    {
        /// <summary>
        /// Standalone cell records for the new and old values, built by InitCellData. They are null
        /// when the revision has no such value or its type is not handled.
        /// </summary>
        internal XlsbRecord OldCellData;

        internal XlsbRecord NewCellData;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook _Workbook;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        RevisionCellChange rcc;
        internal XlsbBrtRRChgCellRecord(RevisionCellChange rcc, Workbook workbook)
            : base()
        {
            identifier = 409;
            this.rcc = rcc;
            this._Workbook = workbook;
            Init();
        }

        private void Init()
        {
            if (rcc._NewCellData != null)
            {
                this.NewCellData = InitCellData(rcc._NewCellData);
            }
            if (rcc._OldCellData != null)
            {
                this.OldCellData = InitCellData(rcc._OldCellData);
            }
            // 34 fixed bytes cover the header and the fields below, plus 100 bytes reserved per
            // Etxps entry for WriteSqEtxp.
            int length = 34;
            if (this.rcc.Etxps != null)
            {
                length += this.rcc.Etxps.Length * 100;
            }

            data = new byte[length];
            RevisionRRD rrd = new RevisionRRD(this.rcc);
            int offset = rrd.Write(data);
            // The 2-byte value-type word holds the new value's type code in the low bits and the
            // old value's shifted left by 3. Bits 6–13 then carry the quote-prefix, formatting and
            // style flags.
            int vt = 0;
            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, offset, rcc._Row);
            offset += 4;
            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, offset, rcc._Column);
            offset += 4;
            if (rcc._NewCellData != null)
            {
                vt |= EnumHelper.ToRevisionVT(this.rcc._NewCellData.RawType);
            }
            if (rcc._OldCellData != null)
            {
                vt |= EnumHelper.ToRevisionVT(this.rcc._OldCellData.RawType) << 3;
            }
            if (rcc.ContainsQuotePrefix)
            {
                vt |= 1 << 6;
            }
            if (rcc.ContainsOldQuotePrefix)
            {
                vt |= 1 << 7;
            }
            if (rcc._IsOldFormatted)
            {
                vt |= 1 << 8;
            }
            if (rcc._OldStyle != null)
            {
                vt |= 1 << 9;
            }
            if (rcc.IsDxfFormat)
            {
                vt |= 1 << 10;
            }
            if (rcc.IsStyleFormat)
            {
                vt |= 1 << 11;
            }
            if (rcc._IsNewFormatted)
            {
                vt |= 1 << 12;
            }
            if (rcc._NewStyle != null)
            {
                vt |= 1 << 13;
            }
            Array.Copy(BitConverter.GetBytes(vt), 0, data, offset, 2);
            offset += 2;
            vt = 0;
            // The number format id byte is written only for ids 1–59, so 14 is stored and 164
            // leaves the byte zero.
            int numFmtId = this.rcc.NumFmtId;
            if (numFmtId > 0 && numFmtId <= 59)
            {
                data[offset] = (byte)numFmtId;
            }
            offset += 1;
            if (this.rcc.ContainsPhonetic)
            {
                vt |= 1;
            }
            if (this.rcc.ContainsOldPhonetic)
            {
                vt |= 1 << 1;
            }
            if (this.rcc.IsEndOfListFormulaUpdate)
            {
                vt |= 1 << 2;
            }
            // Bit 3 marks old cell data. The following 4-byte field carries the old record's
            // payload length, or zero when there is none.
            if (this.rcc._OldCellData != null)
            {
                vt |= 1 << 3;
            }
            data[offset] = (byte)vt;
            offset += 1;
            if (this.OldCellData != null)
            {
                Array.Copy(BitConverter.GetBytes(this.OldCellData.data.Length), 0, data, offset, 4);
            }
            offset += 4;
            offset = XlsbRevisionWriter.WriteSqEtxp(data, offset, rcc.Etxps);
        }

        /// <summary>
        /// Builds one cell record: 4-byte column, 4-byte XF index (negative becomes 0), then the
        /// value. A formula cell is written by its cached result type with a formula identifier,
        /// and formulaLen = 2 + formula bytes is appended. A 10-byte formula on a double gives 16 +
        /// 12 = 28 bytes, with the formula copied at offset 18. Unhandled types return null.
        /// </summary>
        private XlsbRecord InitCellData(Aspose.Cells.CellsSs.CellData cellData)
        {
            XlsbRecord record = null;
            int offset = 8;
            int formulaLen = 0;
            RawCellValueType type = cellData.RawType;
            object val = cellData.Value;
            if (cellData.RawType == RawCellValueType.Formula)
            {
                Aspose.Cells.FormulaModel.FormulaCell f = (Aspose.Cells.FormulaModel.FormulaCell)cellData.Value;
                type = f.RawType;
                val = f.Value;
                formulaLen = 2 + f.BinaryFormula.Length;
            }
            byte[] data = null;
            switch (type)
            {
                case RawCellValueType.Bool:
                    record = new XlsbRecord(formulaLen == 0 ? (byte)XlsbConstants.BrtCellBool : (byte)XlsbConstants.BrtFmlaBool);
                    offset += 1;
                    data = new byte[offset + formulaLen];
                    PalConvertUtil.ToBytes(data, 0, cellData.Column);
                    PalConvertUtil.ToBytes(data, 4, cellData.XfIndex < 0 ? 0 : cellData.XfIndex);
                    if ((bool)val)
                    {
                        data[8] = 0x01;
                    }
                    break;
                case Aspose.Cells.CellsSs.RawCellValueType.Null:
                    // A formula with a null result is written as a numeric formula record whose 8
                    // value bytes stay zero.
                    if (formulaLen == 0)
                    {
                        record = new XlsbRecord((byte)XlsbConstants.BrtCellBlank);
                        data = new byte[offset + formulaLen];
                    }
                    else
                    {
                        record = new XlsbRecord((byte)XlsbConstants.BrtFmlaNum);
                        offset += 8;
                        data = new byte[offset + formulaLen];
                    }
                    PalConvertUtil.ToBytes(data, 0, cellData.Column);
                    PalConvertUtil.ToBytes(data, 4, cellData.XfIndex < 0 ? 0 : cellData.XfIndex);
                    break;
                case Aspose.Cells.CellsSs.RawCellValueType.String:
                    record = new XlsbRecord(formulaLen == 0 ? (byte)XlsbConstants.BrtCellRString : (byte)XlsbConstants.BrtFmlaString);
                    XlsbSSTItemRecord sr = new XlsbSSTItemRecord();
                    // A plain string cell holds a RefString that may be rich text, which is
                    // serialised together with the workbook. A formula's cached result is a plain
                    // string.
                    if (formulaLen == 0)
                    {
                        Aspose.Cells.RefString rs = (RefString)val;
                        if (rs.IsRichText)
                        {
                            sr.SetRichText((RichText)(object)rs, this._Workbook);
                        }
                        else
                        {
                            sr.SetString(rs.Value);
                        }
                    }
                    else
                    {
                        sr.SetString((string)val);
                    }
                    // The string payload from XlsbSSTItemRecord is copied in at offset 8, so its
                    // length decides the record size.
                    offset += sr.data.Length;
                    data = new byte[offset + formulaLen];
                    PalConvertUtil.ToBytes(data, 0, cellData.Column);
                    PalConvertUtil.ToBytes(data, 4, cellData.XfIndex < 0 ? 0 : cellData.XfIndex);
                    System.Array.Copy(sr.data, 0, data, 8, sr.data.Length);
                    break;
                case Aspose.Cells.CellsSs.RawCellValueType.RK:
                    record = new XlsbRecord((byte)XlsbConstants.BrtCellRk);
                    offset += 4;
                    data = new byte[offset + formulaLen];
                    PalConvertUtil.ToBytes(data, 0, cellData.Column);
                    PalConvertUtil.ToBytes(data, 4, cellData.XfIndex < 0 ? 0 : cellData.XfIndex);
                    // The RK value is taken as an int and written as 4 bytes.
                    PalConvertUtil.ToBytes(data, 8, (int)val);
                    break;
                case Aspose.Cells.CellsSs.RawCellValueType.Double:
                    record = new XlsbRecord(formulaLen == 0 ? (byte)XlsbConstants.BrtCellReal : (byte)XlsbConstants.BrtFmlaNum);
                    offset += 8;
                    data = new byte[offset + formulaLen];
                    PalConvertUtil.ToBytes(data, 0, cellData.Column);
                    PalConvertUtil.ToBytes(data, 4, cellData.XfIndex < 0 ? 0 : cellData.XfIndex);
                    PalConvertUtil.ToBytes(data, 8, (double)val);
                    break;
                case Aspose.Cells.CellsSs.RawCellValueType.Error:
                    record = new XlsbRecord(formulaLen == 0 ? (byte)XlsbConstants.BrtCellError : (byte)XlsbConstants.BrtFmlaError);
                    offset += 1;
                    data = new byte[offset + formulaLen];
                    PalConvertUtil.ToBytes(data, 0, cellData.Column);
                    PalConvertUtil.ToBytes(data, 4, cellData.XfIndex < 0 ? 0 : cellData.XfIndex);
                    data[8] = (byte)val;
                    break;

            }
            if (data != null && formulaLen != 0)
            {
                byte[] f = ((Aspose.Cells.FormulaModel.FormulaCell)cellData.Value).BinaryFormula;
                Array.Copy(f, 0, data, offset + 2, f.Length);
            }
            if (record != null)
            {
                record.data = data;
            }
            return record;
        }

    }

    class XlsbBrtRRConflictRecord : XlsbRecord
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        RevisionMergeConflict rmc;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook workbook;
        internal XlsbBrtRRConflictRecord(RevisionMergeConflict rmc, Workbook workbook)
            : base()
        {
            this.rmc = rmc;
            this.workbook = workbook;
            identifier = 417;
            Init();
        }

        private void Init()
        {
            // Only the common RevisionRRD header is written, so the 14 bytes are sized for that
            // header alone.
            data = new byte[14];
            RevisionRRD rrd = new RevisionRRD(rmc);
            int offset = rrd.Write(data);

        }

    }
}
