/*
 * Extends TableBase with an array of ushort codes and an array of TableEntry values.
 */
#pragma warning disable 1591

namespace DraneZo;

internal sealed class GlyphTable : TableBase
{
    public ushort[] Codes;

    public TableEntry[] Entries;
}
