/*
 * Serializes a pivot conditional format as three four-byte integers: the scope type and rule type,
 * each mapped through XlsbUtil, then the priority. These are the same three values the 32-byte
 * variant writes from offset 20, without its reserved bytes and identifier.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSXCondFmtRecord : XlsbRecord
    {
        internal XlsbBrtBeginSXCondFmtRecord(PivotConditionalFormat formatCondition)
        {
            identifier = 558;
            data = new byte[12];
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetPivotConditionFormatScopeType(formatCondition.m_scopeType)), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetPivotConditionFormatRuleType(formatCondition.m_ruleType)), 0, data, 4, 4);
            Array.Copy(BitConverter.GetBytes(formatCondition.Priority), 0, data, 8, 4);
        }
    }
}
