/*
 * Pairs an array of zjn entries with a string-to-int dictionary; both start null.
 */
using System.Collections.Generic;

internal sealed class GlyphIndexData
{
    public zjn[] Entries;

    public Dictionary<string, int> Indices;
}
