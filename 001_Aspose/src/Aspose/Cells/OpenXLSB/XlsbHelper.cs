/*
 * Static helpers for the little-endian fields of XLSB records: length-prefixed UTF-16 strings,
 * single cell ranges and range lists, packed dates, rich-text runs and future-record formulas.
 * Some readers take the offset by value, while others advance a ref int or a one-element int array
 * so callers can chain reads. Strings are stored as an int32 character count followed by count × 2
 * bytes; a negative count reads as null and zero as an empty string. Column fields read from
 * ranges are masked to their low 14 bits.
 */
using System;
using System.Text;
using System.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXLSB
{
	/// <summary>
	/// Summary description for XlsbHelper.
	/// </summary>
	internal class XlsbHelper
	{
		/// <summary>
		/// Bit 0 of the first byte says formatting runs follow the text. Each run entry is 4 bytes:
		/// a UInt16 start character and a UInt16 font index. A run ends at the next entry's start,
		/// and the last run ends at the text length, so text of length 10 with starts 0 and 4 gives
		/// runs [0,4) and [4,10). The offset is not advanced past the runs.
		/// </summary>
		internal static void SetTxo(WorksheetCollection sheets, Hashtable fontMap, FontSettingCollection txo, byte[] recordData,int offset)
		{
            bool flag = (recordData[offset] & 0x01) != 0;
            bool flag2 = (recordData[offset] & 0x02) != 0;
            offset++;
            txo.m_text = GetString(recordData, ref offset);
            if (flag)
            {
                int count = BitConverter.ToInt32(recordData, offset);
                offset += 4;
                int num2 = 0;
                int num3 = 0;
                int num4 = 0;
                int num5 = offset;
                for (int i = 0; i < count; i++)
                {
                    num4 = BitConverter.ToUInt16(recordData, num5);
                    if (i < count - 1)
                    {
                        num3 = BitConverter.ToUInt16(recordData, num5 + 4);
                    }
                    else
                    {
                        num3 = txo.Text.Length;
                    }
                    FontSetting setting = txo.Add(num4, num3 - num4);
                    num2 = BitConverter.ToUInt16(recordData, num5 + 2);
                    // A font index at or beyond fontMap.Count is not mapped, and that run keeps
                    // its default font.
                    if (num2 < fontMap.Count)
                    {
                        num2 = (int)fontMap[num2];
                        setting.Font.Copy(sheets.Fonts.GetByFontIndex(num2),null);
                    }
                    num5 += 4;
                }
            }
		}

        /// <summary>
        /// offset[0] is a shared cursor for the three FRT readers. A count below 1 returns null
        /// with the cursor moved past the count. A count larger than the remaining bytes divided by
        /// 4 is rejected before any allocation.
        /// </summary>
        internal static byte[][] ReadFRTFormulas(byte[] buffer, int[] offset)
        {
            int num = offset[0];
            int num2 = BitConverter.ToInt32(buffer, num);
            num += 4;
            offset[0] = num;
            if (num2 < 1) return null;
            if (num2 > (buffer.Length - num) / 4)
            {
                throw new ArgumentException("Formula count exceeds record data.");
            }

            byte[][] buffer2 = new byte[num2][];
            for (int i = 0; i < num2; i++)
            {
                buffer2[i] = ReadFRTFormula(buffer, offset);
            }
            return buffer2;
        }

        /// <summary>
        /// Skips the 4 bytes that precede the parsed formula, then reads it.
        /// </summary>
        internal static byte[] ReadFRTFormula(byte[] buffer, int[] offset)
        {
            int num = offset[0];
            num += 4;
            offset[0] = num;
            return ReadFRTParsedFormula(buffer, offset);
        }

        /// <summary>
        /// The buffer holds num2 at num, num3 at num + 4, then num2 bytes and num3 bytes. The
        /// output reorders this as num2, the num2 bytes, num3, the num3 bytes. With num2 = 3 and
        /// num3 = 2 the output is 13 bytes and the cursor advances 13. When num2 is below 1, only
        /// the 8-byte header is skipped and null is returned.
        /// </summary>
        internal static byte[] ReadFRTParsedFormula(byte[] buffer, int[] offset)
        {
            int num = offset[0];
            int num2 = BitConverter.ToInt32(buffer, num);
            if (num2 < 1)
            {
                offset[0] = num + 8;
                return null;
            }

            int num3 = BitConverter.ToInt32(buffer, num + 4);
            int available = buffer.Length - num - 8;
            // Both lengths must fit in what remains after the 8-byte header; the last check is
            // written as a subtraction rather than an addition.
            if (num2 > available || num3 < 0 || num3 > available - num2)
            {
                throw new ArgumentException("Formula size exceeds record data.");
            }
            byte[] buffer2 = new byte[num2 + num3 + 8];
            Buffer.BlockCopy(buffer, num, buffer2, 0, 4);
            Buffer.BlockCopy(buffer, num + 8, buffer2, 4, num2);
            Buffer.BlockCopy(buffer, num + 4, buffer2, num2 + 4, 4);
            num += num2 + 8;
            Buffer.BlockCopy(buffer, num, buffer2, num2 + 8, num3);
            num += num3;
            offset[0] = num;
            return buffer2;
        }

        /// <summary>
        /// Reads 16 bytes: first row, last row, first column, last column. Masking with 0x3fff
        /// keeps columns within 0–16383, so 0x00014005 reads as 5.
        /// </summary>
        internal static CellArea ReadRef(byte[] buffer, int offset)
        {
            CellArea ca = new CellArea();

            ca.StartRow = BitConverter.ToInt32(buffer, offset);
            ca.EndRow = BitConverter.ToInt32(buffer, offset + 4);
            ca.StartColumn = BitConverter.ToInt32(buffer, offset + 8) & 0x3fff;
            ca.EndColumn = BitConverter.ToInt32(buffer, offset + 12) & 0x3fff;
            return ca;
        }

        internal static ArrayList ReadSQREFs(byte[] buffer, int offset0)
        {
            int offset = offset0;
            int count = BitConverter.ToInt32(buffer, offset);
            ArrayList list = new ArrayList();
            offset += 4;
            // The loop also stops once offset reaches the buffer end. A zero or negative count
            // gives an empty list.
            for (int i = 0; i < count && offset < buffer.Length; i++)
            {
                CellArea ca;
                ca.StartRow = BitConverter.ToInt32(buffer, offset);
                ca.EndRow = BitConverter.ToInt32(buffer, offset + 4);
                ca.StartColumn = BitConverter.ToInt32(buffer, offset + 8) & 0x3fff;
                ca.EndColumn = BitConverter.ToInt32(buffer, offset + 12) & 0x3fff;
                list.Add(ca);
                offset += 16;
            }
            return list;
        }


        internal static AreaCollectionMergeAndConcat ReadSQREFsToAreas(byte[] buffer, int offset0)
        {
            int offset = offset0;
            int count = BitConverter.ToInt32(buffer, offset);
            // Capacity is the stored count plus 4; the areas are read with the same layout and
            // masking as ReadSQREFs.
            AreaCollectionMergeAndConcat areas = new AreaCollectionMergeAndConcat(count + 4);
            offset += 4;
            for (int i = 0; i < count && offset < buffer.Length; i++)
            {
                CellArea ca;
                ca.StartRow = BitConverter.ToInt32(buffer, offset);
                ca.EndRow = BitConverter.ToInt32(buffer, offset + 4);
                ca.StartColumn = BitConverter.ToInt32(buffer, offset + 8) & 0x3fff;
                ca.EndColumn = BitConverter.ToInt32(buffer, offset + 12) & 0x3fff;
                areas.Add(ca);
                offset += 16;
            }
            return areas;
        }

        /// <summary>
        /// An empty or null list writes only a count of -1, which the SQREF readers turn back into
        /// an empty list. Otherwise the buffer must hold 4 + 16 × Count bytes from offset0. Columns
        /// are written unmasked.
        /// </summary>
        internal static void WriteSQREFS(ArrayList list, byte[] buffer, int offset0)
        {
            int offset = offset0;
            if (list == null || list.Count == 0)
            {
                Array.Copy(BitConverter.GetBytes(-1), 0, buffer, offset, 4);

            }
            else
            {
                Array.Copy(BitConverter.GetBytes(list.Count), 0, buffer, offset, 4);
                offset += 4;
                for (int i = 0; i < list.Count; i++)
                {
                    CellArea ca = (CellArea)list[i];
                    Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, buffer, offset, 4);
                    Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, buffer, offset + 4, 4);
                    Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, buffer, offset + 8, 4);
                    Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, buffer, offset + 12, 4);
                    offset += 16;
                }
            }
        }

        /// <summary>
        /// Same layout as the ArrayList overload, taking its areas from a CellAreaCollection.
        /// </summary>
        internal static void WriteSQREFS(CellAreaCollection list, byte[] buffer, int offset0)
        {
            int offset = offset0;
            if (list == null || list.Count == 0)
            {
                Array.Copy(BitConverter.GetBytes(-1), 0, buffer, offset, 4);

            }
            else
            {
                Array.Copy(BitConverter.GetBytes(list.Count), 0, buffer, offset, 4);
                offset += 4;
                for (int i = 0; i < list.Count; i++)
                {
                    CellArea ca = list[i];
                    Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, buffer, offset, 4);
                    Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, buffer, offset + 4, 4);
                    Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, buffer, offset + 8, 4);
                    Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, buffer, offset + 12, 4);
                    offset += 16;
                }
            }
        }

        /// <summary>
        /// Writes the 16-byte layout that ReadRef reads, without masking columns.
        /// </summary>
        internal static void WriteRef(CellArea ca, byte[] buffer, int offset)
        {
            Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, buffer, offset, 4);
            Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, buffer, offset + 4, 4);
            Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, buffer, offset + 8, 4);
            Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, buffer, offset + 12, 4);
        }

        /// <summary>
        /// Behaves like GetString, but first rewrites the caller's buffer in place, replacing each
        /// UTF-16 code unit 93 (low byte 93, high byte 0) with 95. Checking the high byte leaves
        /// units such as 0x015D alone.
        /// </summary>
        internal static string GetWorksheetString(byte[] buffer, ref int offset)
        {
            if (offset < buffer.Length)
            {
                int stringLength = BitConverter.ToInt32(buffer, offset);
                offset += 4;
                if (stringLength < 0) return null;
                if (stringLength == 0) return "";
                stringLength *= 2;
                if (offset + stringLength > buffer.Length)
                {
                    stringLength = buffer.Length - offset;
                }

                int count = offset + stringLength;
                for (int ii = offset; ii < count; ii += 2)
                {
                    byte tmpByte;
                    byte posByte = buffer[ii];
                    tmpByte = (byte)((int)posByte);
                    switch (tmpByte)
                    {
                        case 93:
                            if (ii + 1 < count && buffer[ii+1]==0)
                            {
                                buffer[ii] = (byte)95;
                            }
                            break;

                        default:
                            break;
                    }
                }

                string result = Encoding.Unicode.GetString(buffer, offset, stringLength);
                offset += stringLength;
                return result;
            }
            return null;
        }

        /// <summary>
        /// Advances offset past the prefix and the string bytes; a count of 3 moves it 4 + 6. A
        /// declared length that runs past the buffer is clipped to the bytes left. A negative count
        /// returns null having moved only 4, and an offset already at or past the end returns null
        /// without moving.
        /// </summary>
        [JavaThrows(true)]
		internal static string GetString(byte[] buffer, ref int offset)
		{
            if (offset < buffer.Length)
		   	{
			    int stringLength = BitConverter.ToInt32(buffer, offset);
                offset += 4;
                if (stringLength < 0) return null;
                if (stringLength == 0) return "";
                stringLength *= 2;
                if (offset + stringLength > buffer.Length)
                {
                    stringLength = buffer.Length - offset;
                }
                string result = Encoding.Unicode.GetString(buffer, offset, stringLength);
                offset += stringLength;
                return result;
            }
            return null;
        }

        /// <summary>
        /// The byte at +4 is both the has-time flag and the day. When it is zero the result is the
        /// first of the month at midnight; otherwise the bytes at +5 to +7 give hour, minute and
        /// second. Out-of-range parts make the DateTime constructor throw.
        /// </summary>
        [JavaThrows(true)]
        internal static DateTime GetDateTime(byte[] buffer, int offset)
		{
            int wYear = BitConverter.ToUInt16(buffer, offset);
            int wMonth = BitConverter.ToUInt16(buffer, 2 + offset);
            byte hasTime = buffer[4 + offset];
            DateTime date = new DateTime(1900, 1, 1);
            if (hasTime == 0)
            {
                date = new DateTime(wYear, wMonth, 1);
            }
            else
            {
                date = new DateTime(wYear, wMonth, buffer[4 + offset], buffer[5 + offset], buffer[6 + offset], buffer[7 + offset]);
            }
            return date;

		}

        /// <summary>
        /// Null and empty strings both write a count of 0. The count is in UTF-16 code units, so
        /// "abc" writes 4 + 6 bytes and returns offset0 + 10.
        /// </summary>
        [JavaThrows(true)]
        internal static int WriteXLWideString(byte[] buffer, int offset0, string stringValue)
        {
            int offset = offset0;
            if (String.IsNullOrEmpty(stringValue))
            {
                for (int j = 0; j < 4; j++)
                {
                    buffer[offset++] = 0;
                }
            }
            else
            {                
                Array.Copy(BitConverter.GetBytes(stringValue.Length), 0, buffer, offset, 4);
                offset += 4;
                byte[] bytes = Encoding.Unicode.GetBytes(stringValue);
                Array.Copy(bytes, 0, buffer, offset, bytes.Length);
                offset += bytes.Length;
            }
            return offset;
        }

        /// <summary>
        /// Null writes all 0xFF bytes, a count of -1 that the readers decode back to null; empty
        /// writes 0.
        /// </summary>
        [JavaThrows(true)]
        internal static int WriteXLNullableWideString(byte[] buffer, int offset0, string stringValue)
        {
            int offset = offset0;
            if (stringValue == null)
            {
                for (int j = 0; j < 4; j++)
                {
                    buffer[offset++] = 0xff;
                }
            }
            else if (stringValue.Length == 0)
            {
                for (int j = 0; j < 4; j++)
                {
                    buffer[offset++] = 0;
                }
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(stringValue.Length), 0, buffer, offset, 4);
                offset += 4;
                byte[] bytes = Encoding.Unicode.GetBytes(stringValue);
                Array.Copy(bytes, 0, buffer, offset, bytes.Length);
                offset += bytes.Length;
            }
            return offset;
        }

        /// <summary>
        /// Reports no consumed length. A string that runs past the buffer returns an empty string
        /// instead of being clipped as GetString does.
        /// </summary>
        [JavaThrows(true)]
		internal static string ReadString(byte[] buffer, int offset)
		{
            int stringLength = BitConverter.ToInt32(buffer, offset);

            offset += 4;
            if (stringLength < 0) return null;
            if (stringLength == 0) return "";
            stringLength <<= 1;
            if ((offset + stringLength) > buffer.Length)
            {
                return "";
            }

            return Encoding.Unicode.GetString(buffer, offset, (int)stringLength);
		}

        /// <summary>
        /// An overrun returns null only when ignore is true; otherwise Encoding.GetString throws
        /// for the out-of-range span.
        /// </summary>
        internal static string ReadString(byte[] buffer, int offset, bool ignore)
        {
            int stringLength = BitConverter.ToInt32(buffer, offset);

            offset += 4;
            if (stringLength < 0) return null;
            if (stringLength == 0) return "";
            if (ignore && offset + stringLength*2 > buffer.Length)
            {
                return null;
            }

            return Encoding.Unicode.GetString(buffer, offset, (int)stringLength * 2);
        }

        [JavaThrows(true)]
        internal static string ReadString16(byte[] buffer, int offset)
        {
            int stringLength = (int)BitConverter.ToInt16(buffer, offset);

            offset += 2;
            if (stringLength < 0) return null;
            if (stringLength == 0) return "";

            return Encoding.Unicode.GetString(buffer, offset, (int)stringLength * 2);
        }
	}
}
