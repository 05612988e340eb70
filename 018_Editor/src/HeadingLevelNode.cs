/*
 * Element node that holds a heading level as a byte.
 */
using System;

internal sealed class HeadingLevelNode : ElementNodeBase
{
    private byte level;

    public HeadingLevelNode(byte level)
    {
        // Levels 1 through 6 are accepted; 0 or 7 throws ArgumentOutOfRangeException.
        if (level < 1 || level > 6)
        {
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080321304), level, StringTable.Lookup(2080321319));
        }

        this.level = level;
    }
}
