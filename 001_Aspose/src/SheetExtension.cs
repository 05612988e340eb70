/*
 * Holds a marker flag, its marker string, and pending and completed lists that start out empty.
 */
using System.Collections;

internal sealed class SheetExtension
{
    internal bool hasMarker;

    internal string marker;

    internal ArrayList pending = new ArrayList();

    internal ArrayList completed = new ArrayList();

    internal SheetExtension()
    {
    }
}
