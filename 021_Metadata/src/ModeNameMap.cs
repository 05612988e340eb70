/*
 * Subclass of EnumValueInterpreter<int> that holds a private table mapping the integer codes 0
 * through 7 to names taken from StringTable.
 */
using System.Collections.Generic;

internal sealed class ModeNameMap : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
    {
        {0, StringTable.GetTagName(-510359657)},
        {1, StringTable.GetTagName(-510364385)},
        {2, StringTable.GetTagName(-510364419)},
        {3, StringTable.GetTagName(-510332917)},
        {4, StringTable.GetTagName(-510364452)},
        {5, StringTable.GetTagName(-510364573)},
        {6, StringTable.GetTagName(-510364589)},
        {7, StringTable.GetTagName(-510364612)}
    };
}
