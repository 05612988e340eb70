/*
 * Builds record 1147 with a 32-byte payload from a pivot conditional format.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotConditionalFormatKey : RecordBase
{
    internal PivotConditionalFormatKey(PivotConditionalFormat format)
    {
        syh = 1147;
        this.syg = new byte[32];
        FormatConditionCollection conditions;
        conditions = format.FormatConditions;
        // Bytes 4 to 19 take the first 16 bytes of the first condition's cfhk().ToByteArray();
        // with no conditions they stay zero, as bytes 0 to 3 always do.
        if (conditions != null)
        {
            if (conditions.Count > 0)
            {
                Array.Copy(conditions[0].cfhk().ToByteArray(), 0, this.syg, 4, 16);
            }
        }
        // Bytes 20 to 31 hold three 4-byte BitConverter values: the scope code, the rule code,
        // then cgjz().
        Array.Copy(BitConverter.GetBytes(FormatCodeConverter.PivotFormatScopeToCode(format.cgjw)), 0, this.syg, 20, 4);
        Array.Copy(BitConverter.GetBytes(FormatCodeConverter.PivotFormatRuleToCode(format.cgjx)), 0, this.syg, 24, 4);
        Array.Copy(BitConverter.GetBytes(format.cgjz()), 0, this.syg, 28, 4);
    }

}
