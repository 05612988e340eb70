internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Splits at an item index of the sequence, not a character index. Items before index stay in
    /// this operator. The rest go into a new operator added to operators and wrapped in a new line
    /// placed where this one now ends. A leading number of the tail becomes a position shift rather
    /// than content. Returns null when no tail is left.
    /// </summary>
    internal override TextOperatorBase SplitAt(int index) {
        System.Collections.Generic.List<ContentItem> tail;
        double tailOffset;
        System.Collections.Generic.List<ContentItem> head;
        DraneZo.Operator newOperator = CreateOperator();
        double headOffset = 0d;
        tailOffset = 0d;
        head = null;
        tail = null;
        head = TakeItemsBefore(index);
        tail = TakeItemsFrom(index);
        tailOffset = ExtractLeadingOffset(ref tail);
        // With an empty head, the tail becomes this line's content and its leading offset moves
        // this line; no new line is made and SetIsFirst(false) is called.
        if (((object)head[0] as ContentSequence).GetCount() == 0) {
            head = tail;
            headOffset = tailOffset;
            tail = null;
            tailOffset = 0d;
            SetIsFirst(false);
        }
        ReplaceArguments(head, 0d);
        // headOffset is 0 unless the head was empty; y keeps its absolute value.
        SetPosition((float)(positionX + headOffset), (float)GetY(0, PositionMode.Absolute), PositionMode.Absolute);
        if (tail == null) return null;
        // An empty tail, e.g. one that held only the removed leading number, gives null.
        if (((object)tail[0] as ContentSequence).GetCount() == 0) return null;
        newOperator.GetArguments().AddRange(tail);
        OperatorGroup group = operators.Insert(currentNode.GetIndex(), newOperator);
        // GetWidth is read after ReplaceArguments, so it is the head's width; the new line gets
        // textState.Clone().
        TextOperatorBase next = TextOperatorBase.Create(null, group, firstNode, operators, fontSource, owner, positionX + GetWidth() + tailOffset, positionY, textState.Clone(), context);
        next.SetPosition((float)(positionX + GetWidth() + tailOffset), (float)GetY(0, PositionMode.Absolute), PositionMode.Absolute);
        return next;
    }
    /// <summary>
    /// Takes the first index items of every sequence argument, clamped to each count, and merges
    /// them into one new sequence.
    /// </summary>
    private System.Collections.Generic.List<ContentItem> TakeItemsBefore(int index) {
        int argumentIndex;
        ContentSequence sequence;
        int itemIndex;
        System.Collections.Generic.List<ContentItem> items = new System.Collections.Generic.List<ContentItem>();
        for (argumentIndex = 0; argumentIndex < currentNode.Operator.GetArguments().GetCount(); argumentIndex++) {
            ContentItem argument = (ContentItem)currentNode.Operator.GetArguments()[argumentIndex].GetValue();
            if (argument.IsSequence()) {
                sequence = argument.AsSequence();
                int count = System.Math.Min(index, sequence.GetCount());
                for (itemIndex = 0; itemIndex < count; itemIndex++) items.Add(sequence[itemIndex]);
            }
        }
        sequence = ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray());
        return new System.Collections.Generic.List<ContentItem>((System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{sequence});
    }
    /// <summary>
    /// Takes the items from index on in every sequence argument; an index past a sequence's count
    /// adds nothing from it.
    /// </summary>
    private System.Collections.Generic.List<ContentItem> TakeItemsFrom(int index) {
        int argumentIndex;
        ContentSequence sequence;
        int itemIndex;
        System.Collections.Generic.List<ContentItem> items = new System.Collections.Generic.List<ContentItem>();
        for (argumentIndex = 0; argumentIndex < currentNode.Operator.GetArguments().GetCount(); argumentIndex++) {
            ContentItem argument = (ContentItem)currentNode.Operator.GetArguments()[argumentIndex].GetValue();
            if (argument.IsSequence()) {
                sequence = argument.AsSequence();
                for (itemIndex = index; itemIndex < sequence.GetCount(); itemIndex++) items.Add(sequence[itemIndex]);
            }
        }
        sequence = ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray());
        return new System.Collections.Generic.List<ContentItem>((System.Collections.Generic.IEnumerable<ContentItem>)new ContentItem[]{sequence});
    }
    /// <summary>
    /// Returns the tail's first item in text space when it is a number, removing it only when its
    /// magnitude is over 0.001. -200 at font size 10 gives 2 before ToTextUnits and is removed. The
    /// sequence inside items is changed in place.
    /// </summary>
    private double ExtractLeadingOffset(ref System.Collections.Generic.List<ContentItem> items) {
        ContentSequence sequence = (object)items[0] as ContentSequence;
        ContentNumber first = sequence.GetCount() > 0 ? (object)sequence[0] as ContentNumber : null;
        if (first == null) return 0d;
        double offset = ToTextSpace(first.GetNumber());
        if (System.Math.Abs(offset) > 0.001) sequence.RemoveAt(0);
        return offset;
    }
}
