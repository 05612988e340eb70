/*
 * Plain holder of public fields: a TextDrawingHelper array, a TextBuffer and a Count.
 */
using System;

internal sealed class ItemBuffer
{
    public TextDrawingHelper[] Helpers;
    public TextBuffer Buffer;
    public int Count;
}
