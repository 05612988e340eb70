internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Makes sequence the operator's only argument via ReplaceArguments with offset 0.
    /// </summary>
    private void SetContent(ContentSequence sequence) => ReplaceArguments(new System.Collections.Generic.List<ContentItem>((System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{sequence}), 0d);
}
