/*
 * Serializes a pivot area rule as a field index, a rule type, a flag byte and a packed
 * axis/dimension word, plus four boundary slots when the rule is partial. Both constructors route
 * through CreateData, which differs only in whether the field index is forced to -1.
 */
using System;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginPRuleRecord : XlsbRecord
    {
        internal XlsbBrtBeginPRuleRecord(PivotArea sxRule)
        {
            CreateData(sxRule, false);
        }

        internal XlsbBrtBeginPRuleRecord(PivotArea sxRule, bool isCacheDefXlsb)
        {
            CreateData(sxRule, isCacheDefXlsb);
        }

        internal void CreateData(PivotArea sxRule, bool isCacheDefXlsb)
        {
            identifier = 247;
            // Eight fixed bytes are always present. A partial rule adds four 4-byte slots for the
            // row and column bounds, giving 24 bytes.
            int nLen = 8;
            if (sxRule.IsPartial)
                nLen += 16;
            data = new byte[nLen];

            if (isCacheDefXlsb)
            {
                Array.Copy(BitConverter.GetBytes(-1), 0, data, 0, 4);
            }
            else
            {
                // The values 255 and 254 are widened to the four-byte integers -1 and -2, so all
                // four bytes become 0xFF or 0xFE..0xFF.
                if (sxRule.FieldIndex == 255)
                    Array.Copy(BitConverter.GetBytes(-1), 0, data, 0, 4);
                else if (sxRule.FieldIndex == 254)
                    Array.Copy(BitConverter.GetBytes(-2), 0, data, 0, 4);
                else
                    Array.Copy(BitConverter.GetBytes((short)sxRule.FieldIndex), 0, data, 0, 1);
            }
            data[4] = (byte)(int)sxRule.RuleType;
            // Each rule option takes one bit, from OnlyData at bit 0 to
            // CollapsedLevelsAreSubtotals at bit 7.
            byte nMask = 0;
            if (sxRule.OnlyData)
                nMask |= 0x01;
            if (sxRule.OnlyLabel)
                nMask |= 0x02;
            if (sxRule.IsRowGrandIncluded)
                nMask |= 0x04;
            if (sxRule.IsColumnGrandIncluded)
                nMask |= 0x08;
            if (sxRule.CacheBased)
                nMask |= 0x10;
            if (sxRule.IsOutline)
                nMask |= 0x20;
            if (sxRule.IsPartial)
                nMask |= 0x40;
            if (sxRule.CollapsedLevelsAreSubtotals)
                nMask |= 0x80;
            data[5] = nMask;
            // The axis type sits in the low four bits and Dim above them; for example, axis 1 with
            // Dim 2 gives 1 + 32 = 33.
            ushort nType = (ushort)((byte)(int)sxRule.AxisType + (sxRule.Dim << 4));
            Array.Copy(BitConverter.GetBytes(nType), 0, data, 6, 2);

            //partial rule
            if (sxRule.IsPartial)
            {
                // Each bound is one byte at the start of its four-byte slot, and the remaining
                // three bytes of each slot stay zero.
                data[8] = sxRule.IrwFirst;
                data[12] = sxRule.IrwLast;
                data[16] = sxRule.IcolFirst;
                data[20] = sxRule.IcolLast;
            }
        }
    }
}
