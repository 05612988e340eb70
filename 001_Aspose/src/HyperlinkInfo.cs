/*
 * Mutable holder pairing a Hyperlink with its display text, address and index.
 */
using Aspose.Cells;

internal sealed class HyperlinkInfo
{
    internal string DisplayText;

    internal Hyperlink Link;

    internal string Address;

    internal int Index;
}
