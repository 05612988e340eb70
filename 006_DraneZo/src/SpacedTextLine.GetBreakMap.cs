internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Returns the live map; RebuildText swaps in a new dictionary on every rebuild.
    /// </summary>
    internal System.Collections.Generic.Dictionary<int, int> GetBreakMap() {
        return breakMap;
    }
}
