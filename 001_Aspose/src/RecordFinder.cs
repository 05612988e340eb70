/*
 * GetEntryName returns botc of the first awpt item whose botd equals a StringTable entry, or null
 * if none does. A match is cached, so later changes to awpt are not seen. Without a match the scan
 * repeats on each call.
 */
using System.Collections.Generic;

#nullable enable
internal sealed class RecordFinder
{
    private CustomPropertyItem? matchedItem;
    public List<CustomPropertyItem> awpt = new List<CustomPropertyItem>();
    public string? GetEntryName()
    {
        if (matchedItem == null)
        {
            foreach (var objs in awpt)
            {
                if (objs.botd == StringTable.xjd(-301425148))
                {
                    matchedItem = objs;
                    break;
                }
            }
        }

        if (matchedItem != null)
        {
            return matchedItem.botc;
        }

        return null;
    }
}
