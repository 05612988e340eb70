/*
 * Event data carrying one Glyph, kept in a public field that handlers can overwrite.
 */
using System;

internal sealed class ItemEventArgs : EventArgs
{
    public Glyph Item;

    public ItemEventArgs(Glyph item)
    {
        Item = item;
    }
}
