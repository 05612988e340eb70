/// <summary>
/// Script-visible HTMLOptionsCollection of ColorSpaceInput items, reachable by int index, by string
/// key or through namedItem, with a read-only length.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("HTMLOptionsCollection")]
[ComInterfaceType((ComponentPriority)1)]
interface IOptionsCollection : System.Collections.Generic.IEnumerable<ColorSpaceInput>
{
    /// <summary>
    /// This string indexer carries no ScriptName, so scripts reach the int indexer, and not this
    /// one, as item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ColorSpaceInput this[string p0] { get; }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [ScriptName("item")]
    ColorSpaceInput this[int p0] { get; }
    [ScriptName("length")]
    int Length { get; }
    [ScriptName("namedItem")]
    ColorSpaceInput NamedItem(string p0);
}
