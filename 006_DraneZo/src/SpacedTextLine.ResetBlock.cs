internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Regenerates the arguments from the buffer text without break characters; SliceItems clamps
    /// end, so Length covers the whole text.
    /// </summary>
    public override void ResetBlock(TextRunOperand operand) {
        System.Collections.Generic.List<ContentItem> items = new System.Collections.Generic.List<ContentItem>();
        items = SliceItems(0, GetTextBuffer().GetText().Length);
        ReplaceArguments(items, 0d);
    }
}
