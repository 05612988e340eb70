/*
 * Maps the five codes -1 through 3 to StringTable texts in one static read-only dictionary shared
 * by all instances.
 */
using System.Collections.Generic;

internal sealed class ModeMessages : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
    {
        { -1, StringTable.GetTagName(-510310068) },
        { 0, StringTable.GetTagName(-510308702) },
        { 1, StringTable.GetTagName(-510348407) },
        { 2, StringTable.GetTagName(-510348386) },
        { 3, StringTable.GetTagName(-510348435) }
    };
}
