/// <summary>
/// Holds a flags word and two string-keyed dictionaries, one mapping to int indexes and one to
/// short widths.
/// </summary>
internal sealed class FontMetricsTable
{
    private uint flags;
    private System.Collections.Generic.Dictionary<string, int> nameToIndex = new System.Collections.Generic.Dictionary<string, int>();
    private System.Collections.Generic.Dictionary<string, short> nameToWidth = new System.Collections.Generic.Dictionary<string, short>();
}
