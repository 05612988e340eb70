/*
 * Converts a Validation to and from the body of record 0x1BE. CreateData sizes and fills
 * everything before the area list and records where that list starts. SetAreas then writes the
 * areas in chunks small enough to keep each body within 0x2020 bytes, returning true once per
 * chunk across repeated calls. CreateValidation goes the other way, decoding flags, four texts,
 * two formulas and the areas from a raw body through GetText and GetRange. Both directions share
 * one layout: four flag bytes, four texts, two size-headed formulas, a 2-byte area count, then 8
 * bytes per area.
 */
using System;
using System.Text;
using Aspose.Cells.Xls;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Record
{
    internal class DVRecord : BIFFRecord
    {
        /// <summary>
        /// Offset in data where the area count goes. CreateData sets it, and every SetAreas call
        /// reads it.
        /// </summary>
        int StartAreaDataPos = 0;
        /// <summary>
        /// Largest number of 8-byte areas that fit in one body without exceeding 0x2020 bytes.
        /// </summary>
        internal int MaxAreaCount = 0;
        internal int AreaCount = 0;
        /// <summary>
        /// Number of areas already written by earlier SetAreas calls. It starts at zero, only
        /// grows, and is not reset by CreateData.
        /// </summary>
        private int areaIndex;

        [CXXRawPointerMember]
        private Worksheet m_Sheet;

        [CXXRawPointerMember]
        private Validation Dv = null;
        internal DVRecord(Worksheet sheet)
        {
            Identifier = 0x1BE;
            m_Sheet = sheet;
        }

        /// <summary>
        /// Returns false without allocating data for default validations and for validations with
        /// no areas. Otherwise it builds the body and returns true. It must run before SetAreas,
        /// which needs Dv, data and StartAreaDataPos.
        /// </summary>
        internal bool CreateData(Validation dv)
        {
            if (dv.IsDefault)
            {
                return false;
            }
            Dv = dv;
            AreaCount = dv.mAreas.Count;
            if (AreaCount == 0)
            {
                return false;
            }
            // The 14 fixed bytes are 4 flag bytes, a 4-byte header for each formula and the 2-byte
            // area count. Texts, formula bodies and areas are added below.
            int length = 14;
            byte[] inputTitle = BiffStringHelper.GetStringData(dv.InputTitle);
            length += GetCount(inputTitle);
            byte[] inputMessage = BiffStringHelper.GetStringData(dv.InputMessage);
            length += GetCount(inputMessage);
            byte[] errorTitle = BiffStringHelper.GetStringData(dv.ErrorTitle);
            length += GetCount(errorTitle);
            byte[] errorMessage = BiffStringHelper.GetStringData(dv.ErrorMessage);
            length += GetCount(errorMessage);
            // Stored formulas carry a 2-byte size prefix ahead of their body. Only the body is
            // written, so offset skips the prefix.
            ushort offset = 2;
            byte[] f1 = null;
            // AnyValue validations never write formula 1, even when one is set.
            if ((dv.Type != ValidationType.AnyValue) && (dv.BinaryFormula1 != null))
            {
                f1 = dv.BinaryFormula1;
            }
            if (f1 != null)
            {
                length += f1.Length - offset;
            }
            byte[] f2 = null;
            // Formula 2 is written only for Between or NotBetween, and only on types other than
            // List, Custom and AnyValue.
            if (((dv.Operator == OperatorType.Between) || (dv.Operator == OperatorType.NotBetween)) && (((dv.Type != ValidationType.List) && (dv.Type != ValidationType.Custom)) && (dv.Type != ValidationType.AnyValue)))
            {
                f2 = dv.BinaryFormula2;
            }
            if (f2 != null)
            {
                length += f2.Length - offset;
            }
            // Areas that do not fit are left for later SetAreas calls. Example: with length 32 the
            // cap is (8224 - 32) / 8 = 1024 areas.
            MaxAreaCount = (0x2020 - length) / 8;
            if (AreaCount > MaxAreaCount)
            {
                length += MaxAreaCount * 8;
            }
            else
            {
                length += AreaCount * 8;
            }

            // The buffer is sized for the first chunk of areas. SetAreas shrinks it later if a
            // chunk is smaller.
            Length = (short)length;
            data = new byte[length];
            // The low bits of byte 0 hold the type code. AnyValue leaves 0, which CreateValidation
            // reads back as AnyValue.
            switch (dv.Type)
            {
                case ValidationType.Custom:
                    data[0] = 0x07;
                    break;

                case ValidationType.Date:
                    data[0] = 0x04;
                    break;

                case ValidationType.Decimal:
                    data[0] = 0x02;
                    break;

                case ValidationType.List:
                    data[0] = 0x03;
                    // Bit 0x02 of byte 1 is set when the in-cell drop-down is off.
                    // CreateValidation reads a clear bit as InCellDropDown true.
                    if (!dv.InCellDropDown)
                    {
                        data[1] = (byte)(data[1] | 0x02);
                    }
                    // Sets 0x80 in byte 0 when formula 1 is exactly one 0x17 token. The byte after
                    // the token gives a length and the next byte a flag of 0 or 1. The formula's
                    // total size must equal that length (doubled for flag 1) plus 3 header bytes
                    // plus the 2-byte prefix. Example: length 4 with flag 0 requires f1.Length 9.
                    if (f1 != null && f1.Length > 0)
                    {
                        if (f1[offset] == 0x17)
                        {
                            if (f1[offset + 2] == 0)
                            {
                                if (f1.Length == f1[offset + 1] + 3 + offset) data[0] |= 0x80;
                            }
                            else if (f1[offset + 2] == 1)
                            {
                                if (f1.Length == f1[offset + 1] * 2 + 3 + offset) data[0] |= 0x80;
                            }
                        }
                    }
                    break;

                case ValidationType.TextLength:
                    data[0] = 0x06;
                    break;

                case ValidationType.Time:
                    data[0] = 0x05;
                    break;

                case ValidationType.WholeNumber:
                    data[0] = 0x01;
                    break;

                case ValidationType.AnyValue:
                    break;
            }
            // Stop needs no bits. Information sets 0x20 and Warning sets 0x10, matching the 0x70
            // mask used when reading.
            switch (dv.AlertStyle)
            {
                case ValidationAlertType.Information:
                    data[0] = (byte)(data[0] | 0x20);
                    break;

                case ValidationAlertType.Warning:
                    data[0] = (byte)(data[0] | 0x10);
                    break;
            }
            if (dv.IgnoreBlank)
            {
                data[1] = (byte)(data[1] | 0x01);
            }
            if (dv.ShowInput)
            {
                // Plain assignment is enough here because byte 2 is still zero at this point.
                data[2] = (byte)4;
            }
            if (dv.ShowError)
            {
                data[2] = (byte)(data[2] | 0x08);
            }
            // The operator goes in the high nibble of byte 2. Between has no case and stays 0,
            // which the reader maps back to Between. The decimal 80 below equals 0x50, the value
            // read back as LessThan.
            switch (dv.Operator)
            {
                case OperatorType.Equal:
                    data[2] = (byte)(data[2] | 0x20);
                    break;

                case OperatorType.GreaterOrEqual:
                    data[2] = (byte)(data[2] | 0x60);
                    break;

                case OperatorType.GreaterThan:
                    data[2] = (byte)(data[2] | 0x40);
                    break;

                case OperatorType.LessOrEqual:
                    data[2] = (byte)(data[2] | 0x70);
                    break;

                case OperatorType.LessThan:
                    data[2] = (byte)(data[2] | 80);
                    break;

                case OperatorType.NotBetween:
                    data[2] = (byte)(data[2] | 0x10);
                    break;

                case OperatorType.NotEqual:
                    data[2] = (byte)(data[2] | 0x30);
                    break;
            }
            // Each text is a 2-byte character count, a 1-byte flag set to 1 when the encoded byte
            // count differs from the character count, then the bytes. A missing text becomes count
            // 1, flag 0 and one zero byte, a pattern that GetText returns as null. The write order
            // is input title, error title, input message, error message; the size sum above uses
            // another order but only adds sizes.
            int pos = 4;
            if (inputTitle == null)
            {
                data[pos] = (byte)1;
                pos += 4;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(dv.InputTitle.Length), 0, data, pos, 2);
                if (dv.InputTitle.Length != inputTitle.Length) data[pos + 2] = 1;
                pos += 3;
                Array.Copy(inputTitle, 0, data, pos, inputTitle.Length);
                pos += inputTitle.Length;
            }
            if (errorTitle == null)
            {
                data[pos] = (byte)1;
                pos += 4;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(dv.ErrorTitle.Length), 0, data, pos, 2);
                if (dv.ErrorTitle.Length != errorTitle.Length) data[pos + 2] = 1;
                pos += 3;
                Array.Copy(errorTitle, 0, data, pos, errorTitle.Length);
                pos += errorTitle.Length;
            }
            if (inputMessage == null)
            {
                data[pos] = (byte)1;
                pos += 4;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(dv.InputMessage.Length), 0, data, pos, 2);
                if (dv.InputMessage.Length != inputMessage.Length) data[pos + 2] = 1;
                pos += 3;
                Array.Copy(inputMessage, 0, data, pos, inputMessage.Length);
                pos += inputMessage.Length;
            }
            if (errorMessage == null)
            {
                data[pos] = (byte)1;
                pos += 4;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(dv.ErrorMessage.Length), 0, data, pos, 2);
                if (dv.ErrorMessage.Length != errorMessage.Length) data[pos + 2] = 1;
                pos += 3;
                Array.Copy(errorMessage, 0, data, pos, errorMessage.Length);
                pos += errorMessage.Length;
            }

            // Each formula is a 2-byte body size written through PalConvertUtil.ToBytes, two zero
            // bytes, then the body without its stored prefix. An absent formula leaves all four
            // header bytes zero.
            if (f1 == null)
            {
                pos += 4;
            }
            else
            {

                PalConvertUtil.ToBytes(data, pos, (short)(f1.Length - offset)); pos += 4;
                Array.Copy(f1, offset, data, pos, f1.Length - offset);
                pos += f1.Length - offset;
            }
            if (f2 == null)
            {
                pos += 4;
            }
            else
            {
                PalConvertUtil.ToBytes(data, pos, (short)(f2.Length - offset)); pos += 4;
                Array.Copy(f2, offset, data, pos, f2.Length - offset);
                pos += f2.Length - offset;
            }
            StartAreaDataPos = pos;
            return true;
        }
        /// <summary>
        /// Writes the next chunk of at most MaxAreaCount areas after the formulas, and returns
        /// false once none remain. Example: 2500 areas with a cap of 1024 give chunks of 1024, 1024
        /// and 452, and the fourth call returns false.
        /// </summary>
        internal bool SetAreas()
        {
            int count = (AreaCount - areaIndex) > MaxAreaCount ? MaxAreaCount : (AreaCount - areaIndex);
            if (count == 0)
            {
                return false;
            }
            int pos = StartAreaDataPos;
            Length = (short)(pos + 2 + (count * 8));
            // The buffer shrinks only when a later chunk holds fewer areas than it was sized for.
            // The truncating copy keeps every byte before the area list.
            if (Length < data.Length)
            {
                byte[] d1 = new byte[Length];
                Array.Copy(data, 0, d1, 0, d1.Length);
                data = d1;
            }
            Array.Copy(BitConverter.GetBytes(count), 0, data, pos, 2);
            pos += 2;
            // Each area takes 8 bytes. Start and end row are 16-bit values, then start and end
            // column take one byte each, each followed by a byte left as allocated. Rows keep only
            // their low 16 bits and columns only their low 8.
            for (int i = 0; i < count; i++)
            {
                CellArea area = Dv.mAreas[i + areaIndex];
                Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, data, pos, 2);
                pos += 2;
                Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, data, pos, 2);
                pos += 2;
                data[pos] = (byte)(area.StartColumn);
                pos += 2;
                data[pos] = (byte)(area.EndColumn);
                pos += 2;

            }
            areaIndex += count;
            return true;

        }

        /// <summary>
        /// Size of one text field: 4 bytes for a missing text, otherwise the 3-byte header plus the
        /// encoded bytes.
        /// </summary>
        private int GetCount(byte[] data)
        {
            return data == null ? 4 : data.Length + 3;
        }

        /// <summary>
        /// Adopts the passed buffer as this record's data and decodes it. Returns null when the
        /// area count is zero, so callers must handle that result.
        /// </summary>
        internal Validation CreateValidation(byte[] data, int length)
        {
            Length = (short)length;
            this.data = data;
            Validation dv = new Validation(m_Sheet.m_Validations);
            dv.IsReading = true;
            // Type codes 0 to 7 map to the cases below. Any other code leaves Type as the
            // Validation constructor set it.
            int v = data[0] & 0xF;
            switch (v)
            {
                case 0:
                    dv.Type = ValidationType.AnyValue;
                    break;
                case 1:
                    dv.Type = ValidationType.WholeNumber;
                    break;
                case 2:
                    dv.Type = ValidationType.Decimal;
                    break;
                case 3:
                    dv.Type = ValidationType.List;
                    break;
                case 4:
                    dv.Type = ValidationType.Date;
                    break;
                case 5:
                    dv.Type = ValidationType.Time;
                    break;
                case 6:
                    dv.Type = ValidationType.TextLength;
                    break;
                case 7:
                    dv.Type = ValidationType.Custom;
                    break;
            }
            // Values of 0x30 and above match no case and leave AlertStyle unchanged.
            v = data[0] & 0x70;
            switch (v)
            {
                case 0:
                    dv.AlertStyle = ValidationAlertType.Stop;
                    break;
                case 0x10:
                    dv.AlertStyle = ValidationAlertType.Warning;
                    break;
                case 0x20:
                    dv.AlertStyle = ValidationAlertType.Information;
                    break;
            }
            v = data[1];
            dv.IgnoreBlank = (v & 0x01) != 0;
            dv.InCellDropDown = (v & 0x02) == 0;
            // The IME mode is an 8-bit value: the top six bits of byte 1 form its low part, and
            // the bottom two bits of byte 2 its high part. Example: byte 1 = 0x08 and byte 2 = 0
            // give (0x08 & 0xFC) >> 2 = 2, which is Off. Codes above 0x0A fall back to NoControl.
            switch ((((data[2] & 3) << 6) + ((v & 0xFC) >> 2)))
            {
                case 0x00:
                    dv.IMEMode = IMEModeType.NoControl;
                    break;
                case 0x01:
                    dv.IMEMode = IMEModeType.On;
                    break;
                case 0x02:
                    dv.IMEMode = IMEModeType.Off;
                    break;
                case 0x03:
                    dv.IMEMode = IMEModeType.Disable;
                    break;
                case 0x04:
                    dv.IMEMode = IMEModeType.Hiragana;
                    break;
                case 0x05:
                    dv.IMEMode = IMEModeType.Katakana;
                    break;
                case 0x06:
                    dv.IMEMode = IMEModeType.HalfKatakana;
                    break;
                case 0x07:
                    dv.IMEMode = IMEModeType.FullAlpha;
                    break;
                case 0x08:
                    dv.IMEMode = IMEModeType.Alpha;
                    break;
                case 0x09:
                    dv.IMEMode = IMEModeType.FullHangul;
                    break;
                case 0x0A:
                    dv.IMEMode = IMEModeType.Hangul;
                    break;
                default:
                    dv.IMEMode = IMEModeType.NoControl;
                    break;
            }
            v = data[2];
            dv.ShowInput = (v & 0x04) != 0;
            dv.ShowError = (v & 0x08) != 0;
            switch (v & 0xF0)
            {
                case 0:
                    dv.Operator = OperatorType.Between;
                    break;
                case 0x10:
                    dv.Operator = OperatorType.NotBetween;
                    break;
                case 0x20:
                    dv.Operator = OperatorType.Equal;
                    break;
                case 0x30:
                    dv.Operator = OperatorType.NotEqual;
                    break;
                case 0x40:
                    dv.Operator = OperatorType.GreaterThan;
                    break;
                case 0x50:
                    dv.Operator = OperatorType.LessThan;
                    break;
                case 0x60:
                    dv.Operator = OperatorType.GreaterOrEqual;
                    break;
                case 0x70:
                    dv.Operator = OperatorType.LessOrEqual;
                    break;
            }

            // Texts are read in the same order CreateData writes them, and GetText advances pos
            // past each one.
            int pos = 4;
            dv.InputTitle = GetText(data, ref  pos, Length);

            dv.ErrorTitle = GetText(data, ref pos, Length);

            // A body that ends before the input message or the error message returns the
            // validation as read so far, with no formulas or areas.
            if (pos + 3 > Length)
            {
                return dv;
            }
            dv.InputMessage = GetText(data, ref pos, Length);

            if (pos + 3 > Length)
            {
                return dv;
            }
            dv.ErrorMessage = GetText(data, ref pos, Length);

            // Each formula is wrapped again with a 2-byte size prefix, the in-memory form that
            // CreateData strips when writing. A size of zero leaves the formula null.
            int temp = data[pos];
            temp = BitConverter.ToUInt16(data, pos);
            pos += 4;
            if (temp > 0)
            {
                dv.BinaryFormula1 = new byte[temp + 2];
                PalConvertUtil.ToBytes(dv.BinaryFormula1, 0, (short)temp);
                Array.Copy(data, pos, dv.BinaryFormula1, 2, temp);
                pos += temp;
            }
            temp = BitConverter.ToUInt16(data, pos);
            pos += 4;
            if (temp > 0)
            {
                dv.BinaryFormula2 = new byte[temp + 2];
                PalConvertUtil.ToBytes(dv.BinaryFormula2, 0, (short)temp);
                Array.Copy(data, pos, dv.BinaryFormula2, 2, temp);
                pos += temp;
            }

            // The area count is followed by 8 bytes per area, read by GetRange.
            UInt16 areacount = BitConverter.ToUInt16(data, pos);
            if (areacount == 0)
            {
                return null;
            }
            pos += 2;
            for (int i = 0; i < areacount; i++)
            {
                dv.mAreas.Add(GetRange(data, pos));
                pos += 8;
            }
            return dv;

        }
        /// <summary>
        /// Reads one 8-byte area. The local pos advance does not reach the caller, which steps by 8
        /// itself. Columns come from single bytes, so they range from 0 to 255.
        /// </summary>
        private CellArea GetRange(byte[] data, int pos)
        {

            CellArea area = new CellArea();
            area.StartRow = BitConverter.ToUInt16(data, pos);
            pos += 2;
            area.EndRow = BitConverter.ToUInt16(data, pos);
            area.StartColumn = data[pos + 2];
            area.EndColumn = data[pos + 4];
            pos += 6;
            return area;
        }

        [JavaThrows(true)]
        private string GetText(byte[] data, ref int pos, int size)
        {
            ushort Length = BitConverter.ToUInt16(data, pos);
            // A zero count is treated as a 3-byte header with no characters.
            if (Length == 0)
            {
                pos = pos + 3;
                return null;
            }
            else if (Length > 0 && (Length != 1 || data[pos + 2] != 0 || data[pos + 3] != 0))
            {
                pos = pos + 2;
                if (data[pos] == 0)
                {
                    // An overrunning text still moves pos past its declared size before returning
                    // null.
                    if (pos + 1 + Length > size)
                    {
                        pos = pos + (Length + 1);
                        return null;
                    }
                    byte[] bts = new byte[Length * 2];
                    for (int i = 0; i < Length; i++)
                    {
                        bts[i * 2] = data[pos + i + 1];
                    }
                    pos = pos + (Length + 1);
                    return Encoding.Unicode.GetString(bts);
                }
                else
                {
                    if (pos + 1 + Length * 2 > size)
                    {
                        pos = pos + (Length * 2 + 1);
                        return null;
                    }
                    string txt = Encoding.Unicode.GetString(data, pos + 1, Length * 2);
                    pos = pos + (Length * 2 + 1);
                    return txt;
                }
            }
            pos = pos + 4;
            return null;
        }
    }
}
