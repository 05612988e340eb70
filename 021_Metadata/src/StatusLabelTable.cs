/*
 * Maps the status codes 0 to 3 to label strings, looked up once from the string table into a
 * static dictionary.
 */
using System.Collections.Generic;

internal sealed class StatusLabelTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Labels = new Dictionary<int, string>()
    {
        {0, StringTable.GetTagName(-510332303)},
        {1, StringTable.GetTagName(-510332361)},
        {2, StringTable.GetTagName(-510332431)},
        {3, StringTable.GetTagName(-510310708)}
    };
}
