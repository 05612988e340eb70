/*
 * A FontNameFilter whose name parts are set at construction to a fixed list of five decoded
 * strings.
 */
using System.Collections.Generic;

internal sealed class NameList : FontNameFilter
{
    public NameList()
    {
        nameParts = new List<string>() {StringDecoder.GetString(1905216843), StringDecoder.GetString(1905216856), StringDecoder.GetString(1905216879), StringDecoder.GetString(1905216898), StringDecoder.GetString(1905216905)};
    }
}
