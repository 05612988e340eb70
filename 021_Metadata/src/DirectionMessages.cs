/*
 * Maps codes 0 and 1 to the same two StringTable entries ShortStatusTextLookup uses, but swapped.
 */
using System.Collections.Generic;

internal sealed class DirectionMessages : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310719) },
        { 1, StringTable.GetTagName(-510310708) }
    };
}
