internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Replaces the map reference; the next RebuildText overwrites it.
    /// </summary>
    private void SetBreakMap(System.Collections.Generic.Dictionary<int, int> map) => breakMap = map;
}
