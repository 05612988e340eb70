/*
 * Maps codes 0 to 2 to descriptions of fax bit stream formats, with 0 meaning all, through a
 * static table.
 */
using GalnoRas.Metadata.Common;

internal sealed class TiffCompressionInterpreter : EnumValueInterpreter<int>
{
    private static readonly System.Collections.Generic.Dictionary<int, string> values = new System.Collections.Generic.Dictionary<int, string> { { 0, "All" }, { 1, "Simple coded bit stream format for fax documents" }, { 2, "Coded CCITT (ITU-T standard) bit stream format for fax documents" } };
}
