/*
 * Maps the integer codes 0 to 4 and 256 to 260 to label strings. The labels are looked up from the
 * string table once, into a static dictionary, when the type is first used. Codes outside these
 * ten have no entry.
 */
using System.Collections.Generic;

internal sealed class IntLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>()
    {
        {0, StringTable.GetTagName(-510310054)},
        {1, StringTable.GetTagName(-510310112)},
        {2, StringTable.GetTagName(-510314564)},
        {3, StringTable.GetTagName(-510314605)},
        {4, StringTable.GetTagName(-510314595)},
        {256, StringTable.GetTagName(-510314641)},
        {257, StringTable.GetTagName(-510314631)},
        {258, StringTable.GetTagName(-510314684)},
        {259, StringTable.GetTagName(-510314657)},
        {260, StringTable.GetTagName(-510314707)}
    };
}
