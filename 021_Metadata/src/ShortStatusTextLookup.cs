/*
 * Maps codes 0 and 1 to two StringTable texts, in the reverse order of DirectionMessages.
 */
using System.Collections.Generic;

internal sealed class ShortStatusTextLookup : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Texts = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310708) },
        { 1, StringTable.GetTagName(-510310719) }
    };
}
