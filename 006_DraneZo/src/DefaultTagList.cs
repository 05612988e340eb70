/*
 * Fills the inherited gioo list with three fixed decoded strings on construction.
 */
using System.Collections.Generic;

internal sealed class DefaultTagList : SegmentedText3
{
    public DefaultTagList()
    {
        gioo = new List<string> { StringDecoder2.GetString(1580570797), StringDecoder2.GetString(1580570804), StringDecoder2.GetString(1580571458) };
    }
}
