internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// True when RebuildText inserted a break character at this visible-text position.
    /// </summary>
    internal override bool HasBreakAt(int position) {
        return breakMap.ContainsKey(position);
    }
}
