/*
 * Maps the integer codes 0, 1 and 2 to names read from StringTable; any other code has no entry.
 */
using System.Collections.Generic;

internal sealed class ModeNameMap2 : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> names = new Dictionary<int, string>
    {
        {
            0,
            StringTable.GetTagName(-510310708)
        },
        {
            1,
            StringTable.GetTagName(-510310719)
        },
        {
            2,
            StringTable.GetTagName(-510330466)
        }
    };
}
