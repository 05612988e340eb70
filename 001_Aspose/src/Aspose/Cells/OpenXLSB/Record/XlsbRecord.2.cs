/*
 * Builds the binary payloads of a set of XLSB records from the workbook model. Each class sets its
 * record identifier and fills the data byte array, either in its constructor or in a Set method
 * that must be called after construction. Payloads are sized up front and then written at fixed
 * offsets: BitConverter values, bit flags packed into single bytes, and strings sized as 4 header
 * bytes plus two bytes per character through XlsbHelper. The workbook protection records share one
 * EncrypterInfo block layout, where GetSizeOf sizes the buffer that Write later fills.
 * XlsbTop10FilterRecord, XlsbWbPropRecord, XlsbWsPropRecord and XlsbXfRecord leave data unassigned
 * until their Set method runs.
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
using Aspose.Cells.Tables;
using System.Drawing;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbSupNameFmlaRecord : XlsbRecord
    {
        /// <summary>
        /// Copies the extern name's AdditionalData into a fresh array, so later changes to the
        /// name's array do not reach the record. A null AdditionalData yields an empty payload
        /// rather than a null one.
        /// </summary>
        internal XlsbSupNameFmlaRecord(ExternName name)
            : base()
        {
            identifier = 0x249;
            if (name.AdditionalData != null)
            {
                int length = name.AdditionalData.Length;
                data = new byte[length];
                Array.Copy(name.AdditionalData, 0, data, 0, length);
            }
            else
            {
                data = new byte[0];
            }
        }
    }

    class XlsbSupNameStartRecord : XlsbRecord
    {
        internal XlsbSupNameStartRecord(ExternName name)
            : base()
        {
            identifier = 0x241;
            int offset = 0;
            string nameStr = name.Name;
            // Buffer holds 4 header bytes plus two bytes per character, so "Rate" needs 4 + 8 = 12
            // bytes. nameStr must be non-null or Length throws.
            data = new byte[nameStr.Length * 2 + 4];
            offset = XlsbHelper.WriteXLWideString(data, offset, nameStr);
        }
    }

    class XlsbSupTabsRecord : XlsbRecord
    {
        internal XlsbSupTabsRecord(SupbookData supBook)
        {
            identifier = 0x167;
            int count = supBook.SheetNamesList.Length;
            // Sizing pass: 4 bytes for the sheet count, then 4 + 2×length for each name, so sheets
            // "A" and "Sheet2" give 4 + 6 + 16 = 26 bytes. The write loop below must walk the same
            // names in the same order so every string lands inside this buffer.
            int sz = 4;
            for (int i = 0; i < count; i++)
            {
                sz += supBook.SheetNamesList[i].Length * 2 + 4;
            }
            data = new byte[sz];
            Array.Copy(BitConverter.GetBytes(count), 0, data, 0, 4);
            int offset = 4;
            for (int i = 0; i < count; i++)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, supBook.SheetNamesList[i]);

            }
        }
    }

    class XlsbTableCCFmlaRecord : XlsbRecord
    {
        internal XlsbTableCCFmlaRecord(ListColumn col)
        {
            identifier = 0x15f;
            int len = col.BinaryCalculatedColumnFormula.Length;
            // One leading flag byte precedes the formula bytes. It stays 0 for an ordinary
            // calculated column and is set to 2 for an array formula.
            // BinaryCalculatedColumnFormula must be non-null.
            data = new byte[len + 1];
            if (col.IsArrayCaculatedColumnFormula)
            {
                data[0] = 2;
            }

            Array.Copy(col.BinaryCalculatedColumnFormula, 0, data, 1, len);
        }
    }

    class XlsbTablePartRecord : XlsbRecord
    {
        internal XlsbTablePartRecord(string id)
            : base()
        {
            identifier = 0x295;
            int len = id.Length;
            // Sized as 4 bytes plus two per character, so id "rId3" needs 12 bytes.
            data = new byte[4 + len * 2];
            int offset = 0;
            offset = XlsbHelper.WriteXLNullableWideString(data, offset, id);
        }
    }

    class XlsbTableStyleClientRecord : XlsbRecord
    {
        internal XlsbTableStyleClientRecord(ListObject table)
            : base()
        {
            identifier = 0x201;
            // Six fixed bytes cover the flag byte at 0, byte 1 left zero, and the string header at
            // offset 2. A null TableStyleName leaves bytes 2–5 zero and adds no characters.
            int len = 6;
            if (table.TableStyleName != null)
                len += table.TableStyleName.Length * 2;
            data = new byte[len];
            // Display options pack into bit 0 first column, bit 1 last column, bit 2 row stripes
            // and bit 3 column stripes, so first column plus row stripes gives 0x05.
            byte flag = 0;
            if (table.ShowTableStyleFirstColumn)
            {
                flag |= 0x01;
            }
            if (table.ShowTableStyleLastColumn)
            {
                flag |= 0x02;
            }
            if (table.ShowTableStyleRowStripes)
            {
                flag |= 0x04;
            }
            if (table.ShowTableStyleColumnStripes)
            {
                flag |= 0x08;
            }
            data[0] = flag;
            int offset = 2;
            if (table.TableStyleName != null)
            {
                offset = XlsbHelper.WriteXLNullableWideString(data, offset, table.TableStyleName);
            }
        }
    }

    class XlsbTableStyleElementRecord : XlsbRecord
    {
        internal XlsbTableStyleElementRecord(TableStyleElement elm)
            : base()
        {
            identifier = 0x200;
            data = new byte[12];
            // GrandTotalRow and GrandTotalColumn are converted as TotalRow and LastColumn, so
            // these two types are stored with their counterpart's code. Every other type is
            // converted directly.
            if (elm.Type == TableStyleElementType.GrandTotalRow)
            {
                Array.Copy(BitConverter.GetBytes(XlsbUtil.SetTableStyleElementType(TableStyleElementType.TotalRow)), 0, data, 0, 4);
            }
            else if (elm.Type == TableStyleElementType.GrandTotalColumn)
            {
                Array.Copy(BitConverter.GetBytes(XlsbUtil.SetTableStyleElementType(TableStyleElementType.LastColumn)), 0, data, 0, 4);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(XlsbUtil.SetTableStyleElementType(elm.Type)), 0, data, 0, 4);
            }
            // Bytes 4–7 take Size and bytes 8–11 take DxfId, both as 4-byte ints, which fills the
            // fixed 12-byte payload.
            Array.Copy(BitConverter.GetBytes(elm.Size), 0, data, 4, 4);
            Array.Copy(BitConverter.GetBytes(elm.DxfId), 0, data, 8, 4);
        }
    }

    class XlsbTableTRFmlaRecord : XlsbRecord
    {
        internal XlsbTableTRFmlaRecord(ListColumn col)
        {
            identifier = 0x160;

            int len = col.BinaryTotalFormula.Length;
            // Same one-flag-byte-then-formula layout as the calculated-column record, here for the
            // totals row formula, with 2 marking an array formula.
            data = new byte[1 + len];
            if (col.IsArrayTotalsRowFormula)
            {
                data[0] = 2;
            }
            Array.Copy(col.BinaryTotalFormula, 0, data, 1, len);

        }
    }

    class XlsbTop10FilterRecord : XlsbRecord
    {
        internal XlsbTop10FilterRecord()
            : base()
        {
            identifier = 0x0AA;
        }

        /// <summary>
        /// Builds the 17-byte payload: a flag byte, Items as a double in bytes 1–8 and Criteria as
        /// a double in bytes 9–16. Flag bits are 0x01 top, 0x02 percent and 0x04 criteria present.
        /// With null Criteria bit 2 stays clear and bytes 9–16 stay zero. For example, a top 10
        /// percent filter with no criteria gives flag 0x03 and Items 10.0.
        /// </summary>
        internal void SetTop10Filter(Top10Filter top10Filter)
        {
            data = new byte[17];
            byte flag = 0;
            if (top10Filter.IsTop)
            {
                flag |= 0x01;
            }
            if (top10Filter.IsPercent)
            {
                flag |= 0x02;
            }
            if (top10Filter.Criteria != null)
            {
                flag |= 0x04;
            }
            data[0] = flag;
            Array.Copy(BitConverter.GetBytes((double)top10Filter.Items), 0, data, 1, 8);
            if (top10Filter.Criteria != null)
            {
                Array.Copy(BitConverter.GetBytes((double)top10Filter.Criteria), 0, data, 9, 8);
            }
        }
    }

    class XlsbWbPropRecord : XlsbRecord
    {
        internal XlsbWbPropRecord()
            : base()
        {
            identifier = 0x099;
        }

        /// <summary>
        /// Theme version defaults to 0 and the publish flag to off when there is no kept OpenXML
        /// data or DefaultThemeVersion is null.
        /// </summary>
        internal void SetWorkbook(Workbook workbook)
        {
            int themeVer = 0;
            int publishObjs = 0;
            if (workbook.OpenXMLKeepData != null)
            {
                DataKeepBook dkb = workbook.OpenXMLKeepData.BookData;
                if (dkb.DefaultThemeVersion != null)
                    themeVer = OpenXMLUtil.ParseInt(dkb.DefaultThemeVersion);
                else
                    themeVer = 0;
                if (dkb.PublishItems) publishObjs = 1;
            }
            else
                themeVer = 0;
            // Eight fixed bytes hold two flag bytes, bytes 2–3 and the theme version int, followed
            // by the code-name string. Code name "ThisWorkbook" gives 8 + 4 + 24 = 36 bytes. A
            // null code name gives 12 bytes, with the trailing 4 left zero.
            int len = 8;
            if (workbook.Worksheets.CodeName == null)
            {
                len += 4;
            }
            else
            {
                len += 4 + workbook.Worksheets.CodeName.Length * 2;
            }
            data = new byte[len];
            data[0] = 0x20;
            if (workbook.Settings.Date1904)
            {
                data[0] |= 0x01;
            }
            if (workbook.Settings.RemovePersonalInformation)
                data[0] |= 0x08;
            // Byte 1 gains 0x04 for a hidden pivot field list and 0x08 for published items. The
            // switch below adds the update-links mode in its low two bits: Never 1, Always 2, and
            // any other mode 0.
            if (workbook.Settings.HidePivotFieldList)
                data[1] |= 0x04;
            if (publishObjs == 1)
                data[1] |= 0x08;
            switch (workbook.Settings.UpdateLinksType)
            {
                case UpdateLinksType.Never:
                    data[1] |= 0x1;
                    break;
                case UpdateLinksType.Always:
                    data[1] |= 0x2;
                    break;
            }
            data[2] = 0x01;

            // The kept theme version is written only when the theme was not modified. Otherwise
            // bytes 4–7 stay zero.
            if (!workbook.IsThemeModified)
            {
                Array.Copy(BitConverter.GetBytes(themeVer), 0, data, 4, 4);
            }

            if (workbook.Worksheets.CodeName != null)
            {
                int offset = 8;
                offset = XlsbHelper.WriteXLWideString(data, offset, workbook.Worksheets.CodeName);
            }
        }
    }

    class XlsbWorkBookProtectionIsoRecord : XlsbRecord
    {
        /// <summary>
        /// Layout: workbook info spin count (4 bytes), revision info spin count (4 bytes), a 2-byte
        /// lock flag field, then the workbook and revision EncrypterInfo blocks in that order.
        /// _AlgorithmInfo must be non-null because its spin count is read unconditionally. A null
        /// revision info leaves its spin count bytes zero.
        /// </summary>
        internal XlsbWorkBookProtectionIsoRecord(WorkbookProtection protection)
            : base()
        {
            identifier = 0x2A5;
            int sz = 2 + 4 + 4;

            Aspose.Cells.Encryption.EncrypterInfo info = protection._AlgorithmInfo;
            Aspose.Cells.Encryption.EncrypterInfo revInfo = protection._revAlgorithmInfo;
            sz += GetSizeOf(info);
            sz += GetSizeOf(revInfo);
            data = new byte[sz];

            int offset = 0;
            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, offset, info.SpintCount);
            offset += 4;
            if (revInfo != null)
            {
                Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, offset, revInfo.SpintCount);
            }

            offset += 4;
            // Lock flags go in the first byte of the 2-byte field: 0x01 structure, 0x02 windows,
            // 0x04 revision.
            if (protection.m_LockStructure)
            {
                data[offset] |= 0x01;
            }
            if (protection.m_LockWindows)
            {
                data[offset] |= 0x02;
            }
            if (protection.m_LockRevision)
            {
                data[offset] |= 0x04;
            }
            offset += 2;

            offset = Write(info, data, offset);
            offset = Write(revInfo, data, offset);
        }

        /// <summary>
        /// Writes one EncrypterInfo block and returns the offset after it. A missing info, name or
        /// hash writes a 12-byte placeholder: the first 8 bytes are not written, and -1 goes where
        /// the name header would sit. Otherwise the block is hash length, hash, salt length, salt,
        /// then the name. For example, a 64-byte hash, a 16-byte salt and "SHA-512" take
        /// 4+64+4+16+4+14 = 106 bytes. SaltValue must be non-null on this path.
        /// </summary>
        internal static int Write(Aspose.Cells.Encryption.EncrypterInfo info, byte[] data, int offset)
        {
            if (info == null || info.AlgorithmName == null || info.HashValue == null)
            {
                Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, offset + 8, -1);
                offset += 12;
                return offset;
            }

            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, offset, info.HashValue.Length);
            offset += 4;
            Buffer.BlockCopy(info.HashValue, 0, data, offset, info.HashValue.Length);
            offset += info.HashValue.Length;

            Aspose.Cells.Internal.Porting.PalConvertUtil.ToBytes(data, offset, info.SaltValue.Length);
            offset += 4;
            Buffer.BlockCopy(info.SaltValue, 0, data, offset, info.SaltValue.Length);
            offset += info.SaltValue.Length;

            offset = XlsbHelper.WriteXLNullableWideString(data, offset, info.AlgorithmName);
            return offset;
        }

        /// <summary>
        /// Returns the bytes one block needs: 12 for the two array length fields and the name
        /// header, plus hash bytes, salt bytes and two bytes per name character. Null info or a
        /// null name gives the 12-byte placeholder size.
        /// </summary>
        internal static int GetSizeOf(Aspose.Cells.Encryption.EncrypterInfo info)
        {
            int sz = 2 * 4 + 4;
            if (info == null || info.AlgorithmName == null)
            {
                return sz;
            }
            if (info.HashValue != null)
            {
                sz += info.HashValue.Length;
            }
            if (info.SaltValue != null)
            {
                sz += info.SaltValue.Length;
            }
            if (info.AlgorithmName != null)
            {
                sz += info.AlgorithmName.Length * 2;
            }
            return sz;
        }
    }

    class XlsbWorkBookProtectionRecord : XlsbRecord
    {
        /// <summary>
        /// Fixed 6-byte payload. When hasIso is false, bytes 0–1 take the legacy password hash and
        /// bytes 2–3 take the first two bytes of any revision hash, which must then be at least two
        /// bytes long. When hasIso is true those four bytes stay zero. Lock bits in byte 4 match
        /// the ISO record's flag byte.
        /// </summary>
        internal XlsbWorkBookProtectionRecord(WorkbookProtection protection, bool hasIso)
            : base()
        {
            identifier = 0x216;
            data = new byte[6];
            if (!hasIso)
            {
                Array.Copy(BitConverter.GetBytes(protection.XlsHashPassword), 0, data, 0, 2);
                if (protection._revAlgorithmInfo != null && protection._revAlgorithmInfo.HashValue != null)
                {
                    Array.Copy(protection._revAlgorithmInfo.HashValue, 0, data, 2, 2);
                }
            }

            if (protection.m_LockStructure)
            {
                data[4] |= 0x01;
            }
            if (protection.m_LockWindows)
            {
                data[4] |= 0x02;
            }
            if (protection.m_LockRevision)
            {
                data[4] |= 0x04;
            }
        }
    }

    class XlsbWsFmtInfoRecord : XlsbRecord
    {
        internal XlsbWsFmtInfoRecord(Worksheet sheet)
        {
            identifier = 0x1E5;
            data = new byte[12];
            double w = sheet.Cells.Columns.Width;
            int fontConst = ColumnHelper.GetFontConst(sheet.Sheets);
            int value = 0;
            // Width in character units becomes 1/256 units with a font padding constant. Above 1.0
            // the constant is added once: w = 8.43 with a constant of 5 gives floor(2158.08 + 5.5)
            // = 2163. At or below 1.0 the constant is scaled by w: w = 0.5 gives floor(0.5×261 +
            // 0.5) = 131. The ushort cast keeps only 16 bits.
            if (w > 1.0)
            {
                value = (ushort)Math.Floor(w * 256.0 + fontConst + 0.5);
            }
            else
            {
                value = (ushort)Math.Floor(w * (256 + fontConst) + 0.5);
            }
            Array.Copy(BitConverter.GetBytes(value), 0, data, 0, 4);
            // Bytes 4–5 take the first two bytes of the truncated width and bytes 6–7 the default
            // row height in twips. A zero height also sets 0x02 in byte 8.
            Array.Copy(BitConverter.GetBytes((int)w), 0, data, 4, 2);
            Array.Copy(BitConverter.GetBytes(sheet.Cells.DefRowHeightTwip), 0, data, 6, 2);
            byte flags = 0;
            if (sheet.Cells.DefRowHeightTwip == 0)
            {
                flags |= 0x02;
            }
            data[8] = flags;
            // Bytes 10 and 11 hold the deepest row and column outline levels, and byte 9 stays
            // zero.
            data[10] = sheet.Cells.MaxGroupRowsLevel;
            data[11] = sheet.Cells.MaxGroupColumnsLevel;
        }
    }

    class XlsbWsPropRecord : XlsbRecord
    {
        internal XlsbWsPropRecord()
            : base()
        {
            identifier = 0x093;
        }
        /// <summary>
        /// Payload is 19 fixed bytes plus the code name (4 header bytes plus two per character), so
        /// "Sheet1" gives 23 + 12 = 35 bytes. A null code name gets room for the header only.
        /// </summary>
        internal void SetWorksheet(Worksheet sheet)
        {
            string codeName = sheet.m_CodeName;

            int size = 23;
            if (codeName != null)
            {
                size += codeName.Length * 2;
            }
            data = new byte[size];
            // Byte 0 always carries bits 0 and 3. It adds bit 4 for dialog sheets, bit 6 for
            // summary rows below and bit 7 for summary columns right, so a dialog sheet with both
            // outline options gives 0xD9.
            int v1 = 1 << 3;
            v1 |= 1;
            if (sheet.Type == SheetType.Dialog)
            {
                v1 |= 1 << 4;
            }
            if (sheet.m_Outline._SummaryRowBelow)
            {
                v1 |= 1 << 6;
            }
            if (sheet.m_Outline._SummaryColumnRight)
            {
                v1 |= 1 << 7;
            }
            data[0] = (byte)v1;
            v1 = 0;
            // Byte 1 sets bit 0 when page setup does not use a percent scale, and bit 2 when
            // outline symbols are shown.
            if (!sheet.InnerPageSetup.IsPercentScale)
            {
                v1 |= 1;
            }
            if (sheet.IsOutlineShown)
            {
                v1 |= 0x04;
            }
            data[1] = (byte)v1;
            // The tab colour is written from offset 3. Bytes 11–18 are then all set to 0xFF before
            // the code name at offset 19.
            WriteColor(data, 3, sheet.TabInternalColor, 0x40, sheet.InnerWorkbook);
            for (int i = 11; i <= 18; ++i) data[i] = 0xFF;
            int offset = 19;
            offset = XlsbHelper.WriteXLWideString(data, offset, codeName);
        }
    }

    class XlsbXfRecord : XlsbRecord
    {
        internal XlsbXfRecord()
            : base()
        {
            identifier = 0x02F;
        }

        /// <summary>
        /// Builds the 16-byte payload. Bytes 0–1 are 0xFFFF when IsCellStyle is false and XfId
        /// otherwise, followed by 2-byte number format, font, fill and border ids.
        /// </summary>
        internal void SetXf(DataXf xf)
        {

            data = new byte[16];
            if (!xf.IsCellStyle)
            {
                data[0] = 0xFF; data[1] = 0xFF;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(xf.XfId), 0, data, 0, 2);
            }
            Array.Copy(BitConverter.GetBytes(xf.NumFmtId), 0, data, 2, 2);
            // For example, font id 6 is written as 5, while ids 0–4 pass through unchanged.
            if (xf.FontId > 4)
                Array.Copy(BitConverter.GetBytes(xf.FontId - 1), 0, data, 4, 2); //文档中指出 索引4是不使用的，需要全部减1
            else
                Array.Copy(BitConverter.GetBytes(xf.FontId), 0, data, 4, 2);
            Array.Copy(BitConverter.GetBytes(xf.FillId), 0, data, 6, 2);
            Array.Copy(BitConverter.GetBytes(xf.BorderId), 0, data, 8, 2);
            int v = 0;

            Aspose.Cells.Style style = xf.StyleRef;

            // With an explicit Alignment, rotation and indent fill bytes 10–11 and the wrap bit is
            // set. Otherwise only alignment, shrink and direction come from StyleRef, which must
            // then be non-null, and bytes 10–11 and wrap stay zero. Byte 12 holds the horizontal
            // value in its low bits and the vertical value shifted left by 3.
            if (xf.Alignment != null)
            {
                data[10] = (byte)xf.Alignment.TextRotation;
                data[11] = (byte)xf.Alignment.Indent;
                v |= XlsbUtil.ToHAlignmentValue(xf.Alignment.HAlign);
                v |= XlsbUtil.ToVAlignmentValue(xf.Alignment.VAlign) << 3;
                if (xf.Alignment.IsWrapText)
                {
                    v |= 1 << 6;
                }
                data[12] = (byte)v;
                // v is reused for byte 13: shrink-to-fit 0x01, left-to-right 0x04, right-to-left
                // 0x08, with protection and quote-prefix bits added below.
                v = 0;
                if (xf.Alignment.IsShrinkToFit)
                {
                    v |= 0x01;
                }
                if (xf.Alignment.TextDirection == TextDirectionType.LeftToRight)
                {
                    v |= 1 << 2;
                }
                else if (xf.Alignment.TextDirection == TextDirectionType.RightToLeft)
                {
                    v |= 1 << 3;
                }
            }
            else
            {
                TextAlignmentType halign = style.HorizontalAlignment;
                TextAlignmentType valign = style.VerticalAlignment;
                v |= XlsbUtil.ToHAlignmentValue(halign);
                v |= XlsbUtil.ToVAlignmentValue(valign) << 3;
                data[12] = (byte)v;
                v = 0;
                if (style.ShrinkToFit)
                {
                    v |= 0x01;
                }
                if (style.TextDirection == TextDirectionType.LeftToRight)
                {
                    v |= 1 << 2;
                }
                else if (style.TextDirection == TextDirectionType.RightToLeft)
                {
                    v |= 1 << 3;
                }
            }
            // Without explicit protection the cell is written as locked (bit 4) and not hidden.
            if (xf.Protection != null)
            {
                if (xf.Protection.IsLocked)
                {
                    v |= (0x01 << 4);
                }
                if (xf.Protection.IsHidden)
                {
                    v |= (0x01 << 5);
                }
            }
            else
            {
                v |= (0x01 << 4);
            }

            if (xf.IsQuotePrefix)
            {
                v |= (0x01 << 7);
            }
            data[13] = (byte)v;
            // Byte 14 has opposite senses. For cell-style XFs a set bit means the attribute is
            // applied; for others a set bit means it is not applied, and only that branch writes
            // the border and fill bits. For example, a non-style XF applying only font and fill
            // gives 0x01|0x04|0x08|0x20 = 0x2D. Byte 15 stays zero.
            v = 0;
            if (xf.IsCellStyle)
            {
                if (xf.IsApplyNumberFormat)
                {
                    v |= 0x01;
                }
                if (xf.IsApplyFont)
                {
                    v |= 2;
                }
                if (xf.IsApplyAlignment)
                {
                    v |= 4;
                }
                if (xf.IsApplyProtection)
                {
                    v |= (0x01 << 5);
                }
            }
            else
            {
                if (!xf.IsApplyNumberFormat)
                {
                    v |= 0x01;
                }
                if (!xf.IsApplyFont)
                {
                    v |= 2;
                }
                if (!xf.IsApplyAlignment)
                {
                    v |= 4;
                }
                if (!xf.IsApplyBorder)
                {
                    v |= 8;
                }
                if (!xf.IsApplyFill)
                {
                    v |= 0x10;
                }
                if (!xf.IsApplyProtection)
                {
                    v |= (0x01 << 5);
                }
            }

            data[14] = (byte)v;

        }


    }
}
