/*
 * Holds one ArrayList reached through Items and SetItems; it stays null until SetItems is called.
 */
using System.Collections;

internal sealed class PathCollectionRecord
{
    private ArrayList items;
    
    public PathCollectionRecord()
    {
    }

    internal ArrayList Items()
    {
        return items;
    }

    internal void SetItems(ArrayList value)
    {
        this.items = value;
    }
}
