/*
 * Fills the inherited nameParts list with three fixed strings taken from StringDecoder.
 */
using System.Collections.Generic;

internal sealed class KnownNameList : FontNameFilter
{
    public KnownNameList()
    {
        nameParts = new List<string> { StringDecoder.GetString(1905216931), StringDecoder.GetString(1905216946), StringDecoder.GetString(1905216960) };
    }
}
