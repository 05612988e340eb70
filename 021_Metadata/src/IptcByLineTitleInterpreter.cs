/*
 * Maps integer codes to display strings for an enumerated value through a static lookup table.
 */
using GalnoRas.Metadata.Common;

internal sealed class IptcByLineTitleInterpreter : EnumValueInterpreter<int>
{
    /// <summary>
    /// Keys 1 and 4 map to the same text, so a string alone does not identify one code.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> values = new System.Collections.Generic.Dictionary<int, string> { { 0, "All" }, { 1, " International Press Telecommunications Council" }, { 2, "International Press Telecommunications Council" }, { 3, "IPTC-NAA" }, { 4, " International Press Telecommunications Council" } };
}
