/*
 * Wraps a list of content items and returns the same mutable list from every GetItems call.
 */
using System.Collections.Generic;

internal sealed class PendingItems
{
    List<ContentItem> textFragment = new();
    internal PendingItems()
    {

    }
    public List<ContentItem> GetItems()
    {
        return textFragment;
    }
}
