/*
 * Serializes tuple metadata into record 56. It writes a 14-byte header of member count, bc, fc and
 * a two-byte option. Number formatting may follow, given either as a currency format string or as
 * a four-byte format index.
 */
using System;
using System.Text;
using Aspose.Cells.Metas;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginMdxTupleRecord : XlsbRecord
    {
        public BrtBeginMdxTupleRecord(MdxTupleMetaRecord d)
        {
            identifier = 56;
            // Fourteen bytes: member count, bc and fc at four bytes each, plus two for the option.
            int len =14;
            // Formatting adds four bytes, then either the currency string's characters or four
            // more bytes for the index. A non-currency format therefore gives 14 + 4 + 4 = 22
            // bytes.
            if (d.IsNumberFormattingApplied)
            {
                len += 4;
                if (d.IsCurrencyFormatting) {
                    if(d.CurrencyNumberFormat!=null)
                    len += d.CurrencyNumberFormat.Length * 2;
                }
                else
                    len += 4;
            }
            data = new byte[len];
            int startIndex = 0;

            Array.Copy(BitConverter.GetBytes(d.MemberIndexCount), 0, data, startIndex, 4);
            startIndex += 4;
            Array.Copy(BitConverter.GetBytes(d.bc), 0, data, startIndex, 4);
            startIndex += 4;
            Array.Copy(BitConverter.GetBytes(d.fc), 0, data, startIndex, 4);
            startIndex += 4;
            Array.Copy(BitConverter.GetBytes(d.option), 0, data, startIndex, 2);
            startIndex += 2;

            if (d.IsNumberFormattingApplied)
            {
                if (d.IsCurrencyFormatting)
                {
                    XlsbHelper.WriteXLNullableWideString(data, startIndex, d.CurrencyNumberFormat);
                }
                else
                {
                    // In the non-currency case the first byte after the header is 0x04, and the
                    // format index follows at offset 18.
                    data[startIndex] = 0x04;
                    startIndex += 4;
                    Array.Copy(BitConverter.GetBytes(d.NumberFormatIndex), 0, data, startIndex, 4);
                }
            }
        }
    }
}
