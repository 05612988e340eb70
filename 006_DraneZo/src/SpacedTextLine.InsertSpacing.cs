internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Rebuilds the content with one new number at a text position, and clears offsetsApplied so
    /// offsets can be applied again.
    /// </summary>
    internal void InsertSpacing(int position, double spacing) {
        offsetsApplied = false;
        int index = position;
        System.Collections.Generic.List<ContentItem> items;
        ContentSequence tail, sequence;
        System.Collections.Generic.List<ContentItem> arguments;
        // Each break at or before index + 1 moves index one step right, so it counts the break
        // characters present in the buffer text.
        foreach (System.Collections.Generic.KeyValuePair<int, int> entry in breakMap) if (entry.Key <= index + 1) index++;
        items = new System.Collections.Generic.List<ContentItem>();
        // Head covers characters 0..index and tail the rest, so the new number follows the
        // character at index; SliceItems leaves break characters out of both.
        ContentSequence head = (ContentSequence)(object)SliceItems(0, index)[0];
        tail = (ContentSequence)(object)SliceItems(index + 1, GetTextBuffer().GetText().Length - 1)[0];
        foreach (ContentItem item in head) items.Add(item);
        // spacing arrives in text space and becomes a glyph-unit number.
        items.Add((ContentItem)ContentBuilder.CreateNumber(ToGlyphSpace(spacing)));
        foreach (ContentItem item in tail) items.Add(item);
        sequence = ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray());
        arguments = new System.Collections.Generic.List<ContentItem>((System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{sequence});
        currentNode.Operator.ClearArguments();
        currentNode.Operator.GetArguments().AddRange(arguments);
        RebuildText();
    }
}
