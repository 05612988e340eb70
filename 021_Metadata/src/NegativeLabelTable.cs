/*
 * Maps only the value -1 to a display name fetched from StringTable.
 */
using System.Collections.Generic;

internal sealed class NegativeLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
    {
        { -1, StringTable.GetTagName(-510310054) }
    };
}
