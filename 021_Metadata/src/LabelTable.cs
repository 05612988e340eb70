/*
 * Maps label byte 1 to a text name taken from StringTable.
 */
using System.Collections.Generic;

internal sealed class LabelTable : ByteMapInterpreter
{
    private static readonly Dictionary<byte, string> Labels = new Dictionary<byte, string>
    {
        { 1, StringTable.GetTagName(-510364171) },
    };
}
