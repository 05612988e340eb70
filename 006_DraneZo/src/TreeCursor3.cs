/*
 * Walks an object tree depth first and turns it into a flat stream of nodes and marker objects.
 * The stream is held in a growable ring buffer that callers read ahead into and consume one entry
 * at a time. An IObjectStore supplies each node's children, counts and text, and two stacks keep
 * the path back to the root during the walk. Marks take a snapshot of the cursor and its lookahead
 * so a caller can rewind to them later.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class TreeCursor3 : IObjectModel, IRowCounter
{
    /// <summary>
    /// Holds the last node that MoveNext produced; it is null once the walk has ended.
    /// </summary>
    private IPropertyList current;

    /// <summary>
    /// When true, PushEnd fetches fresh markers from the adapter instead of using the cached ones.
    /// </summary>
    protected bool EndReached;

    protected internal object RootValue;

    protected IMatrixView owner;

    private IObjectStore adapter;

    /// <summary>
    /// The node whose children are being visited; null means the walk is over.
    /// </summary>
    protected internal object currentNode;

    protected internal object parent;

    /// <summary>
    /// The next child of currentNode to visit; it is -1 until the walk starts.
    /// </summary>
    protected internal int childIndex;

    /// <summary>
    /// One less than the number of entries Reset has consumed, so it starts at -1.
    /// </summary>
    protected int level;

    /// <summary>
    /// Live entries run from bufferHead up to, but not including, bufferTail; equal indexes mean
    /// the buffer is empty.
    /// </summary>
    protected internal int bufferHead;

    protected internal int bufferTail;

    /// <summary>
    /// Mark snapshots, indexed by mark number. Slot 0 holds null, so the first mark is 1.
    /// </summary>
    protected IList<object> SavedStates;

    protected int stateDepth;

    protected int lastSavedState;

    /// <summary>
    /// These markers are cached in the constructor. The first is enqueued before a node's first
    /// child, the second after its last child, and the third at the end of the walk.
    /// </summary>
    protected object downMarker;

    protected object nullMarker;

    protected object emptyMarker;

    /// <summary>
    /// Ancestors of currentNode together with the child index taken at each one. DescendTo pushes
    /// the two stacks together and Ascend pops them together.
    /// </summary>
    protected internal ObjectStack2 nodeStack = new ObjectStack2();

    protected internal ObjectStack2 indexStack = new ObjectStack2();

    /// <summary>
    /// Starts with five slots and doubles whenever Enqueue fills it.
    /// </summary>
    protected internal object[] Buffer = new object[5];

    public TreeCursor3(IObjectStore manager, object initialTreeObject)
    {
        RootValue = initialTreeObject;
        adapter = manager;
        Reset6();
        downMarker = manager.GetValueByName(2, StringDecoder2.GetString(1580711281));
        nullMarker = manager.GetValueByName(3, StringDecoder2.GetString(1580711178));
        emptyMarker = manager.GetValueByName(DefaultValues.Unset, StringDecoder2.GetString(1580706783));
    }

    public object GetRoot()
    {
        return RootValue;
    }

    public void Reset6()
    {
        currentNode = RootValue;
        parent = null;
        childIndex = -1;
        level = -1;
        bufferHead = bufferTail = 0;
    }

    /// <summary>
    /// Example for a root R with leaf children A and B, where Contains is false for all three. The
    /// calls enqueue R; then the down marker and A; then B, the up marker and null currentNode;
    /// then the end marker, returning false.
    /// </summary>
    public bool MoveNext()
    {
        // Every call after the end enqueues another end marker, so reading ahead past the end
        // keeps returning it.
        if (currentNode == null)
        {
            Enqueue(emptyMarker);
            current = null;
            return false;
        }
        if (childIndex == -1)
        {
            current = (IPropertyList)DescendFirst();
            return true;
        }
        if (childIndex < adapter.GetFlags(currentNode))
        {
            current = (IPropertyList)DescendTo(childIndex);
            return true;
        }
        Ascend();
        if (currentNode != null)
        {
            current = (IPropertyList)DescendTo(childIndex);
            return true;
        }
        return false;
    }

    internal object GetCurrent()
    {
        return current;
    }

    public object ReadAt(int index)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1580711221));
    }

    /// <summary>
    /// Lookahead is 1-based, where 1 is the next unconsumed entry. Index -1 gives the last consumed
    /// entry and 0 gives a fixed default. Example: with five slots, head 3 and index 4, the entry
    /// is at (3+4-1)%5 = 1.
    /// </summary>
    public object PeekBuffered(int index)
    {
        if (index == -1)
        {
            return parent;
        }
        if (index < 0)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580711390), StringDecoder2.GetString(1580711327));
        }
        if (index == 0)
        {
            return ConfigHolder.Default;
        }
        FillBuffer(index);
        return Buffer[(bufferHead + index - 1) % Buffer.Length];
    }

    /// <summary>
    /// The buffered count is read once, then MoveNext runs once per missing entry. One MoveNext can
    /// add a node plus markers, so the buffer may end up holding more than count entries.
    /// </summary>
    protected internal void FillBuffer(int count)
    {
        for (int buffered = GetBufferedCount(), i = 1; i <= count - buffered; i++)
        {
            MoveNext();
        }
    }

    protected internal void Enqueue(object value)
    {
        Buffer[bufferTail] = value;
        bufferTail = (bufferTail + 1) % Buffer.Length;
        // When the tail catches the head the buffer is full, so it is unrolled into a buffer twice
        // the size, keeping head equal to tail meaning empty. Example: five slots with head 2;
        // slots 2-4 and 0-1 move to 0-4, head becomes 0 and tail 5.
        if (bufferTail == bufferHead)
        {
            object[] array = new object[2 * Buffer.Length];
            int num = Buffer.Length - bufferHead;
            Array.Copy(Buffer, bufferHead, array, 0, num);
            Array.Copy(Buffer, 0, array, num, bufferTail);
            Buffer = array;
            bufferHead = 0;
            bufferTail += num;
        }
    }

    /// <summary>
    /// Consumes one entry: it makes sure one is buffered, stores it as parent, advances the head
    /// and adds it to level.
    /// </summary>
    public void Reset()
    {
        FillBuffer(1);
        level++;
        parent = Buffer[bufferHead];
        bufferHead = (bufferHead + 1) % Buffer.Length;
    }

    public int PeekIndex(int index)
    {
        object node = (IPropertyList)PeekBuffered(index);
        if (node == null)
        {
            return 0;
        }
        return adapter.GetIndex(node);
    }

    /// <summary>
    /// Creates a mark. The SavedState slot for the next depth is reused or appended, then filled
    /// with the traversal fields, the stack sizes and a copy of the unread lookahead in order. The
    /// depth is returned as the mark. PeekBuffered only reads here, because every index up to count
    /// is already buffered.
    /// </summary>
    public int GetCount()
    {
        if (SavedStates == null)
        {
            SavedStates = new List<object>();
            SavedStates.Add(null);
        }
        stateDepth++;
        SavedState state = null;
        if (stateDepth >= SavedStates.Count)
        {
            state = new SavedState();
            SavedStates.Add(state);
        }
        else
        {
            state = (SavedState)SavedStates[stateDepth];
        }
        state.savedLevel = level;
        state.savedChildIndex = childIndex;
        state.savedNode = currentNode;
        state.savedParent = parent;
        state.savedNodeCount = nodeStack.Count;
        state.savedIndexCount = indexStack.Count;
        int count = GetBufferedCount();
        int target = 0;
        state.savedBuffer = new object[count];
        int offset = 1;
        while (offset <= count)
        {
            state.savedBuffer[target] = PeekBuffered(offset);
            offset++;
            target++;
        }
        lastSavedState = stateDepth;
        return stateDepth;
    }

    /// <summary>
    /// Releases this mark and every mark above it, so the next GetCount reuses the slot.
    /// </summary>
    public void Increment(int marker)
    {
        stateDepth = marker;
        stateDepth--;
    }

    /// <summary>
    /// Restores the traversal fields, passes the saved sizes to each stack's Capacity and rebuilds
    /// the buffer from slot 0, then releases the mark. The saved lookahead fits because the buffer
    /// never shrinks and was never full when the mark was taken.
    /// </summary>
    public void SetCount(int marker)
    {
        if (SavedStates == null)
        {
            return;
        }
        SavedState state = (SavedState)SavedStates[marker];
        level = state.savedLevel;
        childIndex = state.savedChildIndex;
        currentNode = state.savedNode;
        parent = state.savedParent;
        nodeStack.Capacity = state.savedNodeCount;
        indexStack.Capacity = state.savedIndexCount;
        bufferHead = bufferTail = 0;
        while (bufferTail < state.savedBuffer.Length)
        {
            Buffer[bufferTail] = state.savedBuffer[bufferTail];
            bufferTail++;
        }
        Increment(marker);
    }

    public void ClearCount()
    {
        SetCount(lastSavedState);
    }

    /// <summary>
    /// Moves forward to an absolute position by consuming entries until GetTotal equals index;
    /// moving backwards throws. Example: with three entries consumed, index 5 consumes two more.
    /// </summary>
    public void Decrement(int index)
    {
        if (index < GetTotal())
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580711319), StringDecoder2.GetString(1580710985));
        }
        while (GetTotal() < index)
        {
            Reset();
        }
    }

    public int GetTotal()
    {
        return level + 1;
    }

    /// <summary>
    /// Builds a new NodeCounter over the whole tree on every call.
    /// </summary>
    public int GetIndex()
    {
        return new NodeCounter(RootValue).GetIndex();
    }

    /// <summary>
    /// If Contains holds for the root, the root is skipped and its first child is visited.
    /// Otherwise the root itself is enqueued, and a root with no children ends the walk at once.
    /// </summary>
    protected internal object DescendFirst()
    {
        object node = currentNode;
        childIndex = 0;
        if (adapter.Contains(node))
        {
            node = DescendTo(childIndex);
        }
        else
        {
            Enqueue(node);
            if (adapter.GetFlags(currentNode) == 0)
            {
                currentNode = null;
            }
        }
        return node;
    }

    /// <summary>
    /// Enqueues the down marker before a first child when Contains is false, then moves to the
    /// child and enqueues it. Ascend then climbs straight out of a childless child, so the cursor
    /// already points at the next descent.
    /// </summary>
    protected internal object DescendTo(int index)
    {
        object node = null;
        nodeStack.Push(currentNode);
        indexStack.Push(index);
        if (index == 0)
        {
            if (!adapter.Contains(currentNode))
            {
                PushEnd(2);
            }
        }
        currentNode = adapter.GetElement(currentNode, index);
        childIndex = 0;
        node = currentNode;
        Enqueue(node);
        Ascend();
        return node;
    }

    /// <summary>
    /// A kind of 2 enqueues the down marker and any other value enqueues the up marker.
    /// </summary>
    protected internal void PushEnd(int kind)
    {
        object marker = null;
        if (kind == 2)
        {
            if (IsEndReached())
            {
                marker = adapter.GetValueByName(2, StringDecoder2.GetString(1580711281));
            }
            else
            {
                marker = downMarker;
            }
        }
        else if (IsEndReached())
        {
            marker = adapter.GetValueByName(3, StringDecoder2.GetString(1580711178));
        }
        else
        {
            marker = nullMarker;
        }
        Enqueue(marker);
    }

    protected internal void Ascend()
    {
        // Each pop restores a parent and advances its child index. When the parent's last child
        // has been visited, the up marker is enqueued unless Contains holds, and reaching the root
        // ends the walk.
        while (currentNode != null && childIndex >= adapter.GetFlags(currentNode))
        {
            currentNode = nodeStack.Pop();
            if (currentNode == null)
            {
                return;
            }
            childIndex = (int)indexStack.Pop();
            childIndex++;
            if (childIndex >= adapter.GetFlags(currentNode))
            {
                if (!adapter.Contains(currentNode))
                {
                    PushEnd(3);
                }
                if (currentNode == RootValue)
                {
                    currentNode = null;
                }
            }
        }
    }

    public IObjectStore Adapter()
    {
        return adapter;
    }

    public string GetLabel()
    {
        return OwnerFormatter().GetLabel();
    }

    public IMatrixView OwnerFormatter()
    {
        return owner;
    }

    internal void SetOwner(IMatrixView value)
    {
        owner = value;
    }

    internal bool IsEndReached()
    {
        return EndReached;
    }

    public void SetEndReached(bool value)
    {
        EndReached = value;
    }

    public void ReplaceChildren(object parentNode, int startIndex, int stopIndex, object replacement)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1580711005));
    }

    public override string ToString()
    {
        return Format(RootValue, null);
    }

    /// <summary>
    /// Example of the wrapped case: five slots with head 4 and tail 1 give 5-4+1 = 2 entries.
    /// </summary>
    protected int GetBufferedCount()
    {
        if (bufferTail < bufferHead)
        {
            return Buffer.Length - bufferHead + bufferTail;
        }
        return bufferTail - bufferHead;
    }

    /// <summary>
    /// With an owner, the range becomes positions that the owner formats. End is start's rank when
    /// stop is non-null with index 3, and otherwise one less than GetIndex. Without an owner, the
    /// text is built directly.
    /// </summary>
    public string Format(object start, object stop)
    {
        if (start == null)
        {
            return null;
        }
        if (owner != null)
        {
            int begin = adapter.GetDepth(start);
            int end = adapter.GetRank(stop);
            if (stop != null && adapter.GetIndex(stop) == 3)
            {
                end = adapter.GetRank(start);
            }
            else
            {
                end = GetIndex() - 1;
            }
            return owner.Format(begin, end);
        }
        StringBuilder stringBuilder = new StringBuilder();
        AppendFormatted(start, stop, stringBuilder);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Writes the tree in pre-order. Nodes where Contains is false write their text, or a decoded
    /// prefix plus their index, and their children are wrapped in " 2" and " 3". It returns at stop
    /// after writing it. Example: root r with leaves a and b gives "r 2ab 3".
    /// </summary>
    protected internal void AppendFormatted(object node, object stop, StringBuilder builder)
    {
        if (!adapter.Contains(node))
        {
            string text = adapter.GetText(node);
            if (text == null)
            {
                text = StringDecoder2.GetString(1580706615) + adapter.GetIndex(node).ToString();
            }
            builder.Append(text);
        }
        if (node == stop)
        {
            return;
        }
        int count = adapter.GetFlags(node);
        if (count > 0 && !adapter.Contains(node))
        {
            builder.Append(' ');
            builder.Append(2);
        }
        for (int i = 0; i < count; i++)
        {
            object child = adapter.GetElement(node, i);
            AppendFormatted(child, stop, builder);
        }
        if (count > 0 && !adapter.Contains(node))
        {
            builder.Append(' ');
            builder.Append(3);
        }
    }

    /// <summary>
    /// The snapshot held by one mark; GetCount writes it and SetCount reads it.
    /// </summary>
    protected sealed class SavedState
    {
        protected internal int savedChildIndex;

        protected internal int savedLevel;

        protected internal object savedNode;

        protected internal object savedParent;

        protected internal int savedNodeCount;

        protected internal int savedIndexCount;

        protected internal object[] savedBuffer;
    }
}
