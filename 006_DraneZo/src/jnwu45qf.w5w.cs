internal sealed partial class NodeRange : ILinkedSequence, IStringProvider, ILinkedListOps, System.Collections.Generic.IEnumerable<INumericInfo>, System.Collections.IEnumerable
{
    /// <summary>
    /// The underlying list. Slices made with Slice or SliceNodes receive this same list object, so
    /// all ranges over it see the same nodes.
    /// </summary>
    private System.Collections.Generic.LinkedList<INumericInfo> nodes;
    /// <summary>
    /// First and last bound the view inclusively. Either one is null when a slice lookup found
    /// nothing.
    /// </summary>
    protected readonly System.Collections.Generic.LinkedListNode<INumericInfo> first;
    protected readonly System.Collections.Generic.LinkedListNode<INumericInfo> last;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected System.Collections.Generic.LinkedListNode<INumericInfo> current;
    private string label;
    [System.Diagnostics.DebuggerStepThrough]
    public NodeRange(System.Collections.Generic.IEnumerable<INumericInfo> tags, string tagSequenceString) : this(new System.Collections.Generic.LinkedList<INumericInfo>(tags))
    {
        SetLabel(tagSequenceString);
    }

    [System.Diagnostics.DebuggerStepThrough]
    protected NodeRange(NodeRange tagSeq, INumericInfo firstTag, INumericInfo lastTag) : this(tagSeq.nodes, tagSeq.FindNode(firstTag), tagSeq.FindNodeBackward(lastTag))
    {
        SetLabel(tagSeq.GetLabel());
    }

    [System.Diagnostics.DebuggerStepThrough]
    protected NodeRange(NodeRange tagSeq, System.Collections.Generic.LinkedListNode<INumericInfo> firstTagNode, System.Collections.Generic.LinkedListNode<INumericInfo> lastTagNode) : this(tagSeq.nodes, firstTagNode, lastTagNode)
    {
        SetLabel(tagSeq.GetLabel());
    }

    [System.Diagnostics.DebuggerStepThrough]
    private NodeRange(System.Collections.Generic.LinkedList<INumericInfo> tags, INumericInfo firstTag, INumericInfo lastTag)
    {
        nodes = tags;
        if (firstTag != null)
        {
            first = tags.Find(firstTag);
        }

        if (lastTag != null)
        {
            last = tags.Find(lastTag);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    private NodeRange(System.Collections.Generic.LinkedList<INumericInfo> tags, System.Collections.Generic.LinkedListNode<INumericInfo> firstTagNode, System.Collections.Generic.LinkedListNode<INumericInfo> lastTagNode)
    {
        nodes = tags;
        first = firstTagNode;
        last = lastTagNode;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INumericInfo CurrentValue()
    {
        if (current == null)
        {
            return null;
        }

        return current.Value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.LinkedListNode<INumericInfo> CurrentNode()
    {
        if (current == null)
        {
            return null;
        }

        return current;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public INumericInfo MoveNext()
    {
        if (current == null)
        {
            if (first != null)
            {
                current = first;
                return current.Value;
            }

            return StyledRecord.Default;
        }

        if ((object)current == (object)last)
        {
            return StyledRecord.Default;
        }

        current = current.Next;
        return current.Value;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public INumericInfo PeekPrevious()
    {
        if (current == null)
        {
            if (first != null)
            {
                return first.Value;
            }

            return StyledRecord.Default;
        }

        if ((object)current == (object)last)
        {
            return StyledRecord.Default;
        }

        return current.Next.Value;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public System.Collections.Generic.LinkedListNode<INumericInfo> PreviousNode()
    {
        if (current == null)
        {
            if (first != null)
            {
                return first;
            }

            return new System.Collections.Generic.LinkedListNode<INumericInfo>(StyledRecord.Default);
        }

        if ((object)current == (object)last)
        {
            return new System.Collections.Generic.LinkedListNode<INumericInfo>(StyledRecord.Default);
        }

        return current.Next;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public INumericInfo LastValue()
    {
        return last.Value;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public System.Collections.Generic.LinkedListNode<INumericInfo> FindNode(INumericInfo tag)
    {
        for (System.Collections.Generic.LinkedListNode<INumericInfo> linkedListNode = first; linkedListNode != null; linkedListNode = linkedListNode.Next)
        {
            if ((object)linkedListNode.Value == (object)tag)
            {
                return linkedListNode;
            }

            if ((object)linkedListNode == (object)last)
            {
                break;
            }
        }

        return null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public ILinkedSequence Slice(INumericInfo firstTag, INumericInfo lastTag)
    {
        return new NodeRange(this, firstTag, lastTag);
    }

    [System.Diagnostics.DebuggerStepThrough]
    public ILinkedSequence SliceNodes(System.Collections.Generic.LinkedListNode<INumericInfo> firstTagNode, System.Collections.Generic.LinkedListNode<INumericInfo> lastTagNode)
    {
        return new NodeRange(this, firstTagNode, lastTagNode);
    }

    [System.Diagnostics.DebuggerStepThrough]
    public INumericInfo TakeNext()
    {
        INumericInfo result = MoveNext();
        Release();
        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public void Release()
    {
    }

    public ILinkedSequence SplitBalanced()
    {
        byte tagOpen = 0;
        byte tagClose = 0;
        System.Collections.Generic.LinkedListNode<INumericInfo> linkedListNode = PreviousNode();
        if ((object)linkedListNode.Value != (object)StyledRecord.Default)
        {
            linkedListNode = linkedListNode.Next;
        }

        uint depth = 0u;
        INumericInfo item;
        do
        {
            item = MoveNext();
            if (item.Kind() == tagOpen)
            {
                depth++;
                // The continue skips the closing test, so an item equal to tagOpen is never also
                // counted as closing.
                continue;
            }

            if (item.Kind() == tagClose)
            {
                depth--;
            }
        }
        while (depth != 0 && (object)item != (object)StyledRecord.Default);
        // If the depth never returned to zero, the slice runs from the start to wherever the
        // cursor stopped.
        if (depth != 0)
        {
            return SliceNodes(linkedListNode, current);
        }

        // If the start is where the cursor stopped, an empty slice with null bounds is returned.
        if ((object)linkedListNode == (object)current)
        {
            return SliceNodes(null, null);
        }

        // Otherwise the slice ends just before the item that closed the group.
        return SliceNodes(linkedListNode, current.Previous);
    }

    public void SkipBalanced()
    {
        // Both kinds are passed as 0. Because the opening test runs first, every kind-0 item
        // raises the depth.
        SkipBalancedPair(0, 0);
    }

    protected void SkipBalancedPair(byte tagOpen, byte tagClose)
    {
        uint depth = 0u;
        INumericInfo item;
        do
        {
            item = MoveNext();
            if (item.Kind() == tagOpen)
            {
                depth++;
            }
            else if (item.Kind() == tagClose)
            {
                depth--;
            }
        }
        while (depth != 0 && (object)item != (object)StyledRecord.Default);
    }

    public System.Collections.Generic.IEnumerator<INumericInfo> GetEnumerator()
    {
        return new DelegateEnumerator(NextValue);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public override string ToString()
    {
        var stringBuilder = StringBuilderPool.Acquire();
        System.Collections.Generic.LinkedListNode<INumericInfo> linkedListNode = first;
        while (true)
        {
            stringBuilder.Append(linkedListNode.Value.Label());
            if ((object)linkedListNode != (object)last)
            {
                linkedListNode = linkedListNode.Next;
                continue;
            }

            break;
        }

        var result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }

    private System.Collections.Generic.LinkedListNode<INumericInfo> FindNodeBackward(INumericInfo lastTag)
    {
        for (System.Collections.Generic.LinkedListNode<INumericInfo> linkedListNode = last; linkedListNode != null; linkedListNode = linkedListNode.Previous)
        {
            if ((object)linkedListNode.Value == (object)lastTag)
            {
                return linkedListNode;
            }

            if ((object)linkedListNode == (object)first)
            {
                break;
            }
        }

        return null;
    }

    private INumericInfo NextValue()
    {
        return MoveNext();
    }
}
