/*
 * Takes all behavior from PercentFormula2 and supplies only its format key, a string read from the
 * shared decoded string table.
 */
using System;

internal sealed class LabelOverride : PercentFormula2
{

    protected override String GetFormatKey() {
        return StringDecoder2.GetString(1580697898);
    }
}
