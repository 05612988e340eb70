/*
 * Serializes one pivot conditional format into a fixed 32-byte record. Bytes 0 to 3 are reserved,
 * bytes 4 to 19 hold a 16-byte identifier, and the scope type, rule type and priority follow as
 * four-byte integers at 20, 24 and 28.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSXCondFmt14Record : XlsbRecord
    {
        internal XlsbBrtBeginSXCondFmt14Record(PivotConditionalFormat formatCondition)
        {
            identifier = 1147;
            data = new byte[32];
            FormatConditionCollection formatConditions = formatCondition.FormatConditions;
            // Only the first condition's ID is written. With a null collection or no conditions,
            // the 16 identifier bytes stay zero.
            if (formatConditions != null && formatConditions.Count > 0)
            {
                Array.Copy(formatConditions[0].ID.ToByteArray(), 0, data, 4, 16);
            }
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetPivotConditionFormatScopeType(formatCondition.m_scopeType)), 0, data, 20, 4);
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetPivotConditionFormatRuleType(formatCondition.m_ruleType)), 0, data, 24, 4);
            Array.Copy(BitConverter.GetBytes(formatCondition.Priority), 0, data, 28, 4);
        }
    }
}
