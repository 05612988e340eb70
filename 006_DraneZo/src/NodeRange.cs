/*
 * Walks a window of a linked list of record readers, from startNode to endNode inclusive, using a
 * cursor (currentNode) that starts before the window. NextItem and TakeNext move the cursor, while
 * PeekNext and PeekNextNode look ahead without moving it. Past the end, all of them yield the
 * sentinel ItemDescriptor3.ebjs. Sub-ranges made by Compare, SplitAtMatch or the protected
 * constructors share the underlying list but get their own bounds and a fresh cursor, so moving
 * one does not move another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed partial class NodeRange : ILinkedItemList, ItemMeta, IRangeComparer2, IEnumerable<IRecordReader>, IEnumerable
{
    private LinkedList<IRecordReader> list;
    protected readonly LinkedListNode<IRecordReader> startNode;
    protected readonly LinkedListNode<IRecordReader> endNode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected LinkedListNode<IRecordReader> currentNode;
    private string name;
    /// <summary>
    /// Copies the items into a new linked list, so the range's nodes are not shared with the source
    /// sequence.
    /// </summary>
    [DebuggerStepThrough]
    public NodeRange(IEnumerable<IRecordReader> items, string rangeName)
        : this(new LinkedList<IRecordReader>(items))
    {
        SetName(rangeName);
    }
    /// <summary>
    /// The start is found by searching forward from the source's start, and the end by searching
    /// backward from its end. Both searches compare by reference and stay within the source's
    /// bounds. With duplicates this picks the first start and the last end, and an item outside the
    /// bounds gives a null node.
    /// </summary>
    [DebuggerStepThrough]
    protected NodeRange(NodeRange source, IRecordReader start, IRecordReader end)
        : this(source.list, source.FindNodeForward(start), source.FindNodeBackward(end))
    {
        SetName(source.GetName());
    }
    [DebuggerStepThrough]
    protected NodeRange(NodeRange source, LinkedListNode<IRecordReader> start, LinkedListNode<IRecordReader> end)
        : this(source.list, start, end)
    {
        SetName(source.GetName());
    }
    /// <summary>
    /// LinkedList.Find searches the whole list from its head using default equality, not just a
    /// window; a null item leaves that bound null.
    /// </summary>
    [DebuggerStepThrough]
    private NodeRange(LinkedList<IRecordReader> nodes, IRecordReader start, IRecordReader end)
    {
        this.list = nodes;
        if (start != null)
        {
            this.startNode = nodes.Find(start);
        }
        if (end != null)
        {
            this.endNode = nodes.Find(end);
        }
    }
    [DebuggerStepThrough]
    private NodeRange(LinkedList<IRecordReader> nodes, LinkedListNode<IRecordReader> start, LinkedListNode<IRecordReader> end)
    {
        this.list = nodes;
        this.startNode = start;
        this.endNode = end;
    }

    [SpecialName]
    public IRecordReader __n53a3df958be80e7decce572c()
    {
        if (currentNode == null)
        {
            return null;
        }
        return currentNode.Value;
    }

    [SpecialName]
    public LinkedListNode<IRecordReader> GetCurrentNode()
    {
        if (currentNode == null)
        {
            return null;
        }
        return currentNode;
    }
    [SpecialName]
    public string GetName()
    {
        return name;
    }
    private void SetName(string value)
    {
        name = value;
    }
    /// <summary>
    /// The first call moves to startNode and later calls step to Next. At endNode the cursor stays
    /// put and every further call returns the sentinel, as does a range with no start.
    /// </summary>
    [DebuggerStepThrough]
    public IRecordReader NextItem()
    {
        if (this.currentNode == null)
        {
            if (this.startNode == null)
            {
                return ItemDescriptor3.ebjs;
            }
            this.currentNode = this.startNode;
            return this.currentNode.Value;
        }
        if (this.currentNode == this.endNode)
        {
            return ItemDescriptor3.ebjs;
        }
        this.currentNode = this.currentNode.Next;
        return this.currentNode.Value;
    }

    /// <summary>
    /// Gives the same item NextItem would return, without moving the cursor.
    /// </summary>
    [DebuggerStepThrough]
    public IRecordReader PeekNext()
    {
        if (this.currentNode == null)
        {
            if (this.startNode == null)
            {
                return ItemDescriptor3.ebjs;
            }
            return this.startNode.Value;
        }
        if (this.currentNode == this.endNode)
        {
            return ItemDescriptor3.ebjs;
        }
        return this.currentNode.Next.Value;
    }

    /// <summary>
    /// Sentinel results are wrapped in a new node that belongs to no list, so its Next and Previous
    /// are null.
    /// </summary>
    [DebuggerStepThrough]
    public LinkedListNode<IRecordReader> PeekNextNode()
    {
        if (this.currentNode == null)
        {
            if (this.startNode == null)
            {
                return new LinkedListNode<IRecordReader>(ItemDescriptor3.ebjs);
            }
            return this.startNode;
        }
        if (this.currentNode == this.endNode)
        {
            return new LinkedListNode<IRecordReader>(ItemDescriptor3.ebjs);
        }
        return this.currentNode.Next;
    }

    /// <summary>
    /// Needs an end node; a range built with a null end has none.
    /// </summary>
    [DebuggerStepThrough]
    public IRecordReader GetEndItem()
    {
        return endNode.Value;
    }

    /// <summary>
    /// Compares by reference from startNode, stops after endNode, and returns null when the item is
    /// not in the window.
    /// </summary>
    [DebuggerStepThrough]
    public LinkedListNode<IRecordReader> FindNodeForward(IRecordReader item)
    {
        for (var node = startNode; node != null; node = node.Next)
        {
            if ((object)node.Value == (object)item)
            {
                return node;
            }
            if (node == endNode)
            {
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a sub-range over the same list; the protected constructors decide how the items are
    /// resolved to nodes.
    /// </summary>
    [DebuggerStepThrough]
    public ILinkedItemList Compare(IRecordReader start, IRecordReader end)
    {
        return new NodeRange(this, start, end);
    }
    [DebuggerStepThrough]
    public ILinkedItemList Compare(LinkedListNode<IRecordReader> start, LinkedListNode<IRecordReader> end)
    {
        return new NodeRange(this, start, end);
    }
    /// <summary>
    /// Advances like NextItem and then calls Flush before returning the item.
    /// </summary>
    [DebuggerStepThrough]
    public IRecordReader TakeNext()
    {
        var item = NextItem();
        Flush();
        return item;
    }
    [DebuggerStepThrough]
    public void Flush()
    {
    }
    /// <summary>
    /// Consumes one bracketed group and returns the range between its brackets. Example with the
    /// cursor before ( a b ): PeekNextNode gives (, so first becomes a. The scan reads ( to level
    /// 1, then a and b, then ) back to 0, leaving the cursor on ). The result runs from a to b. For
    /// () first lands on ) itself, which equals the cursor, so an empty range is returned.
    /// </summary>
    public ILinkedItemList SplitAtMatch()
    {
        byte open = 0;
        byte close = 0;
        var first = PeekNextNode();
        if ((object)first.Value != (object)ItemDescriptor3.ebjs)
        {
            first = first.Next;
        }
        // The do-while always reads at least one item, so an item that is not an opener ends the
        // scan at level 0 after that single read.
        var level = 0u;
        IRecordReader item;
        do
        {
            item = NextItem();
            if (item.ReadShort() == open)
            {
                level += 1;
            }
            else if (item.ReadShort() == close)
            {
                level -= 1;
            }
        }
        while (level != 0 && (object)item != (object)ItemDescriptor3.ebjs);
        // A level still open means the sentinel was reached first; the range then runs from first
        // to wherever the cursor stopped.
        if (level != 0)
        {
            return Compare(first, this.currentNode);
        }
        if (first == this.currentNode)
        {
            return Compare((LinkedListNode<IRecordReader>)null, (LinkedListNode<IRecordReader>)null);
        }
        return Compare(first, this.currentNode.Previous);
    }
    public void __ndecadf9947ccca5a590701b0()
    {
        __ndecadf9947ccca5a590701b0((byte)0, (byte)0);
    }
    /// <summary>
    /// Runs the same bracket-depth scan as SplitAtMatch, but only moves the cursor past the group
    /// and builds no range.
    /// </summary>
    protected void __ndecadf9947ccca5a590701b0(byte open, byte close)
    {
        uint level = 0;
        IRecordReader item;
        do
        {
            item = NextItem();
            if (item.ReadShort() == open)
            {
                ++level;
            }
            else if (item.ReadShort() == close)
            {
                --level;
            }
        }
        while (level != 0 && (object)item != (object)ItemDescriptor3.ebjs);
    }
    /// <summary>
    /// Every item comes from NextItem, so enumerating moves this range's own cursor, and a new
    /// enumeration starts from wherever the cursor was left.
    /// </summary>
    public IEnumerator<IRecordReader> GetEnumerator()
    {
        return new SentinelEnumerator(new Func<IRecordReader>(ReadNext));
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
    /// <summary>
    /// Joins each node's ReadName from startNode through endNode with no separator; the pooled
    /// builder is returned after its text is taken.
    /// </summary>
    public override string ToString()
    {
        var builder = StringBuilderPool.Rent();
        var node = this.startNode;
        while (true)
        {
            builder.Append(node.Value.ReadName());
            if (node == this.endNode)
                break;
            node = node.Next;
        }
        string text = builder.ToString();
        StringBuilderPool.Return(builder);
        return text;
    }
    /// <summary>
    /// Mirrors FindNodeForward, scanning from endNode back to startNode.
    /// </summary>
    private LinkedListNode<IRecordReader> FindNodeBackward(IRecordReader item)
    {
        for (var node = endNode; node != null; node = node.Previous)
        {
            if ((object)node.Value == (object)item)
            {
                return node;
            }
            if (node == this.startNode)
            {
                break;
            }
        }
        return null;
    }
    private IRecordReader ReadNext()
    {
        return NextItem();
    }
}
