/*
 * Three fixed tables map small integer codes to display labels, each built once when its class is
 * first used, with each label fetched from StringTable by a numeric key. The first two tables
 * cover codes 0 and 1, and the third covers -1 to 3.
 */
using System.Collections.Generic;

internal sealed class FirstLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510309855) },
        { 1, StringTable.GetTagName(-510322615) }
    };
}

internal sealed class SecondLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510322155) },
        { 1, StringTable.GetTagName(-510322165) }
    };
}

internal sealed class RangeLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>
    {
        { -1, StringTable.GetTagName(-510310112) },
        { 0, StringTable.GetTagName(-510310054) },
        { 1, StringTable.GetTagName(-510348329) },
        { 2, StringTable.GetTagName(-510348379) },
        { 3, StringTable.GetTagName(-510348357) }
    };
}
