/*
 * Static lookup from the two integer states, 0 and 1, to names taken from StringTable.
 */
using System.Collections.Generic;

internal sealed class StateNameTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> StateNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310708) },
        { 1, StringTable.GetTagName(-510310719) }
    };

}
