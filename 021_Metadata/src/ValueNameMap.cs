/*
 * Maps the integer codes 0 and 1 to names read from StringTable; any other code has no entry.
 */
using System.Collections.Generic;

internal sealed class ValueNameMap : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> names = new Dictionary<int, string>
    {
        {
            0,
            StringTable.GetTagName(-510330148)
        },
        {
            1,
            StringTable.GetTagName(-510330186)
        }
    };
}
