/// <summary>
/// An evaluation stack built on ObjectStack that also keeps a chain of CanvasState2 nodes and
/// timestamped ModelSnapshot entries, both held in stacks supplied by the ContentLoader. Pushing a
/// timestamp stores a stamped copy of the current node; popping or restoring flushes the current
/// node and replaces it with the next node taken back. PushEntry and RemoveEntry tie an entry to a
/// node through one shared stamp, so removing the entry unwinds nodes back to that point. The rest
/// wraps primitives into stack items, casts retrieved items, clones, rotates and type-checks items
/// directly in the backing array, and forwards settings to the loader and its reader.
/// </summary>
internal sealed class EvalStack : ObjectStack
{
    public void PushDefaultTimestamp()
    {
        // Stamp 0 marks the node as unstamped, so RestoreNodes passes over it, since it stops only
        // on a stamp above 0.
        this.PushTimestamp(0L);
    }

    public void PushTimestamp(long stamp)
    {
        // A copy is stored and the current node stays current; nodeDepth counts nodes stored this
        // way.
        CanvasState2 node = this.currentNode.CopyInstance();
        node.SetStamp(stamp);
        this.GetNodeStack().CloneTyped(node);
        this.nodeDepth += 1;
    }

    public void PopNode()
    {
        // The outgoing node is flushed before it is replaced.
        this.currentNode.Flush();
        this.currentNode = this.GetNodeStack().CloneNode();
        // Keeps nodeDepth in step with the increment in PushTimestamp.
        this.nodeDepth -= 1;
    }

    public void RestoreNodes(bool keepLast)
    {
        CanvasState2 restored = null;
        // The target is read once from the node that is current on entry, and each node restored
        // below copies its state from that same target.
        DrawingElement target = this.currentNode.GetGraphicsTarget();
        // Unwinds until the node stack yields null or a node with a positive stamp is taken. With
        // stamps 0, 0, 7 from the top down, three passes run, the stamp-7 node ends up current and
        // nodeDepth drops by 3.
        while ((restored = this.GetNodeStack().CloneNode()) != null)
        {
            this.currentNode.Flush();
            this.currentNode = restored;
            if (target is ReportGraphicsContext)
            {
                // State is copied only when the reader's grtl() returns false.
                if (!this.loader.GetReader().grtl())
                {
                    ((IBorderSettings)(object)restored.GetGraphicsTarget()).CopyStateFrom((ReportGraphicsContext)(object)target);
                }
            }
            this.nodeDepth -= 1;
            if (restored.GetStamp() > 0L)
                break;
        }
        // keepLast stores a copy of the stamped node again with the same stamp, so a later restore
        // stops at the same point. Nothing is stored if the stack ran empty.
        if (restored != null && keepLast)
        {
            CanvasState2 saved = restored.CopyInstance();
            saved.SetStamp(restored.GetStamp());
            this.GetNodeStack().CloneTyped(saved);
            this.nodeDepth += 1;
        }
    }

    public void PushEntry(ModelSnapshot entry)
    {
        System.DateTime now = System.DateTime.UtcNow;
        // ToBinary of a UTC DateTime is always positive, so the stamp counts as a stop point in
        // RestoreNodes. The same value links the entry to its node.
        long ticks = now.ToBinary();
        // The entry captures the stack state before the entry and its stamped node are pushed.
        entry.Capture(this, ticks);
        this.GetEntryStack().__nb466f2d196945f29c5666fde(entry);
        this.PushTimestamp(ticks);
        this.entryCount += 1;
    }

    public void RemoveEntry(ModelSnapshot entry)
    {
        long ticks = entry.GetTicks();
        // Entries above the matching one are discarded while searching.
        ModelSnapshot found = FindEntry(ticks);
        if (found != null)
        {
            entry.Apply(this, found);
        }
        // Nodes are restored down to the matching stamp; the count drops only for a found entry.
        int depth;
        // Runs RestoreNodes at least once. It repeats only for a found entry, only while a pass
        // removed a node, and only until the current node carries the entry's stamp.
        do
        {
            // If a pass removes nothing, nodeDepth stays unchanged and the loop ends, so an empty
            // node stack cannot cause an endless loop.
            depth = this.nodeDepth;
            RestoreNodes(false);
        }
        while (found != null && this.nodeDepth != depth && this.currentNode.GetStamp() != ticks);
        if (found != null)
        {
            this.entryCount -= 1;
        }
    }

    private ModelSnapshot FindEntry(long ticks)
    {
        ModelSnapshot found = null;
        while (true)
        {
            // Entries are taken one by one. Non-matching ones are dropped and reduce entryCount.
            // If the stack runs out, the result is null.
            ModelSnapshot entry = this.GetEntryStack().__ncd6eff5b8e7c370a0b1e9f01();
            if (entry == null)
            {
                break;
            }
            if (entry.GetTicks() != ticks)
            {
                this.entryCount -= 1;
                continue;
            }
            found = entry;

            break;
        }
        return found;
    }

    public bool GetOption()
    {
        return this.option;
    }

    public int GetEntryCount()
    {
        return this.entryCount;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public bool IsBusy()
    {
        return this.busy;
    }

    public void SetBusy(bool value)
    {
        if (value != this.busy)
        {
            this.busy = value;
            // The reader info is told only about a real change, and only when it exists.
            if (this.loader.GetReaderInfo() != null)
            {
                this.loader.GetReaderInfo().eoum(value);
            }
        }
    }

    public ProgressTracker2 GetSessionState()
    {
        return this.loader.GetTracker();
    }

    public ValueStore2 GetValueStore()
    {
        return this.loader.__nabea2c66d3e909f4f17241a1();
    }

    public CloneOperation GetNodeStack()
    {
        return this.loader.GetChildren();
    }

    public DiagnosticsSink GetEntryStack()
    {
        return this.loader.GetDiagnostics();
    }

    public void ExecuteOperation(ValueList3 operation)
    {
        ValueStore2 store = GetValueStore();
        // The operation is pushed onto the value store before the loader's ProcessLoop runs.
        // Afterwards the store is fetched again and __n6759cbaf1b2fc70a34d41d40 is called on it.
        object pushed = ((ObjectList)store).Push(operation);
        this.loader.ProcessLoop();
        GetValueStore().__n6759cbaf1b2fc70a34d41d40();
    }

    public void BeginGuard()
    {
        // Guards nest, and IsGuarded stays true while BeginGuard calls outnumber EndGuard calls.
        this.guardDepth += 1;
    }

    public void EndGuard()
    {
        this.guardDepth -= 1;
    }

    public bool IsGuarded()
    {
        return this.guardDepth > 0;
    }

    public void Push(DocumentItem item)
    {
        base.Push(item);
    }

    public void Push(int value)
    {
        // Each primitive overload wraps its value in its own item type; a long goes into
        // ComparableFlagB.
        base.Push(new IntegerValue(value));
    }

    public void Push(long value)
    {
        base.Push(new ComparableFlagB(value));
    }

    public void Push(double value)
    {
        base.Push(new DoubleValue(value));
    }

    public void Push(bool value)
    {
        base.Push(new BoolValue(value));
    }

    public AttributeBase PeekAsAttribute()
    {
        // Each PeekAs method casts the item the base returns, and an item of the wrong type throws
        // InvalidCastException.
        return (AttributeBase)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public ActionTypeBase PeekAsStringValue()
    {
        return (ActionTypeBase)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public IntegerValue PeekAsIntValue()
    {
        return (IntegerValue)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public ComparableFlagB PeekAsLongValue()
    {
        return (ComparableFlagB)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public DoubleValue PeekAsDoubleValue()
    {
        return (DoubleValue)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public BoolValue PeekAsBoolValue()
    {
        return (BoolValue)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public NamedKey PeekAsNamedKey()
    {
        return (NamedKey)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public FontIdentity PeekAsNullValue()
    {
        return (FontIdentity)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public CanvasState2 PeekAsStackNode()
    {
        return (CanvasState2)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public ArrayNode PeekAsDelegateValue()
    {
        return (ArrayNode)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public ValueList3 PeekAsOperation()
    {
        return (ValueList3)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public TextSegment6 PeekAsArrayRef()
    {
        return (TextSegment6)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public ConfigSection PeekAsBinding()
    {
        return (ConfigSection)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public Directive PeekAsEventValue()
    {
        return (Directive)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public ModelSnapshot PeekAsTimedEntry()
    {
        return (ModelSnapshot)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public IStreamSource PeekAsReference()
    {
        return (IStreamSource)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public IStreamProvider PeekAsHandle()
    {
        return (IStreamProvider)base.__n6759cbaf1b2fc70a34d41d40();
    }

    public void SwapTopTwo()
    {
        // gyms is the backing array, with the top at Size - 1. At least two items are needed.
        object top = this.gyms[this.Size - 1];
        this.gyms[this.Size - 1] = this.gyms[this.Size - 2];
        this.gyms[this.Size - 2] = top;
    }

    public void PushCloneOfTop()
    {
        // The original stays in place and its clone becomes the new top.
        base.Push(((DocumentItem)this.gyms[this.Size - 1]).Clone());
    }

    public void PushCloneRange(int count)
    {
        // end is fixed before the loop, so new clones are not cloned again. With [a,b,c,d] and
        // count 3, the stack becomes [a,b,c,d,b',c',d'].
        int start = this.Size - count;
        int end = this.Size;
        for (int index = start; index < end; index++)
        {
            base.Push(((DocumentItem)this.gyms[index]).Clone());
        }
    }

    public void PushCloneAt(int depth)
    {
        // A depth of 0 or less does nothing. Depth 1 clones the item just below the top: [a,b,c]
        // becomes [a,b,c,b'].
        if (depth <= 0)
        {
            return;
        }
        base.Push(((DocumentItem)this.gyms[this.Size - depth - 1]).Clone());
    }

    public void RotateTop(int count, int shift)
    {
        if (shift < 0)
        {
            // A negative shift counts from the other end: count 4 with shift -1 becomes shift 3.
            shift = count + shift;
        }
        if (shift == count || shift == 0)
        {
            return;
        }
        // The top shift items are saved and the rest of the count block slides up. Count 4, shift
        // 1 on [a,b,c,d] saves [d], moves a,b,c up one place and gives [d,a,b,c].
        object[] moved = new object[shift];
        for (int index = 0; index < shift; index++)
        {
            moved[index] = this.gyms[this.Size - shift + index];
        }
        // Copies run downward so that no source slot is overwritten before it has been read.
        for (int index = count - shift - 1; index >= 0; index--)
        {
            this.gyms[this.Size - count + shift + index] = this.gyms[this.Size - count + index];
        }
        for (int index = 0; index < shift; index++)
        {
            this.gyms[this.Size - count + index] = moved[index];
        }
    }

    public bool SeekMarker()
    {
        // Scans down from the top for the nearest NamedValueNode. When one is found, Size becomes
        // its index, which drops the marker and everything above it. When none is found, Size is
        // left unchanged and false is returned.
        int index = this.Size - 1;
        if (index < 0)
            return false;
        while (index >= 0 && !(this.gyms[index] is NamedValueNode))
            index -= 1;
        if (index < 0)
            return false;
        this.Size = index;
        return true;
    }

    public bool ReleaseMarker()
    {
        bool found = this.SeekMarker();
        if (found)
        {
            // Raising Size by one keeps the marker itself while still dropping everything above
            // it.
            this.Size += 1;
        }
        return found;
    }

    public bool MatchesTypes(System.Type first)
    {
        if (this.Size < 1)
        {
            return false;
        }
        // In every MatchesTypes overload the first type checks the deepest of the items tested and
        // the last type checks the top.
        if (IsOfType(this.gyms[this.Size - 1], first))
        {
            return true;
        }
        return false;
    }

    public bool MatchesTypes(System.Type first, System.Type second)
    {
        if (this.Size < 2)
        {
            return false;
        }
        if (IsOfType(this.gyms[this.Size - 2], first) && IsOfType(this.gyms[this.Size - 1], second))
            return true;
        return false;
    }

    public bool MatchesTypes(System.Type first, System.Type second, System.Type third)
    {
        if (this.Size < 3)
        {
            return false;
        }
        if (IsOfType(this.gyms[this.Size - 3], first) && IsOfType(this.gyms[this.Size - 2], second) && IsOfType(this.gyms[this.Size - 1], third))
            return true;
        return false;
    }

    public bool MatchesTypes(System.Type first, System.Type second, System.Type third, System.Type fourth)
    {
        if (this.Size < 4)
        {
            return false;
        }
        if (IsOfType(this.gyms[this.Size - 4], first) && IsOfType(this.gyms[this.Size - 3], second) && IsOfType(this.gyms[this.Size - 2], third) && IsOfType(this.gyms[this.Size - 1], fourth))
            return true;
        return false;
    }

    public bool MatchesTypes(System.Type first, System.Type second, System.Type third, System.Type fourth, System.Type fifth)
    {
        if (this.Size < 5)
        {
            return false;
        }
        if (IsOfType(this.gyms[this.Size - 5], first) && IsOfType(this.gyms[this.Size - 4], second) && IsOfType(this.gyms[this.Size - 3], third) && IsOfType(this.gyms[this.Size - 2], fourth) && IsOfType(this.gyms[this.Size - 1], fifth))
            return true;
        return false;
    }

    private static bool IsOfType(object value, System.Type type)
    {
        // Passes for the exact type, a subclass, or any type assignable to it, which includes
        // interfaces.
        System.Type valueType = value.GetType();
        if (!valueType.IsSubclassOf(type))
        {
            if (!(valueType == type))
                return type.IsAssignableFrom(valueType);
        }
        return true;
    }

    public bool MatchesTypes(System.Type[] types)
    {
        // The array form applies the fixed overloads' rule to any count; an empty array always
        // matches.
        if (this.Size < types.Length)
        {
            return false;
        }
        int index = 0;
        while (index < types.Length)
        {
            if (!IsOfType(this.gyms[this.Size - types.Length + index], types[index]))
                return false;
            index += 1;
        }
        return true;
    }

    public void EnterScope()
    {
        this.scopeDepth += 1;
    }

    public void ExitScope()
    {
        // The counter is decremented first, so it is already negative when the exception is
        // thrown.
        this.scopeDepth -= 1;
        if (this.scopeDepth < 0)
        {
            throw new global::System.InvalidOperationException(StringTable5.Lookup(-845025383));
        }
    }

    public bool IsInScope()
    {
        return this.scopeDepth > 0;
    }

    public void Refresh()
    {
        this.loader.__n0cf2d29097cf2974818deae8();
    }

    public int NextSequence()
    {
        // The counter is incremented before it is returned, so the first call after ResetSequence
        // returns 1.
        this.sequence += 1;
        return this.sequence;
    }

    public void ResetSequence()
    {
        this.sequence = 0;
    }

    public void SetCurrentNode(CanvasState2 node)
    {
        this.currentNode = node;
    }

    public CanvasState2 GetCurrentNode()
    {
        return this.currentNode;
    }

    public Registry4 GetRegistry()
    {
        return this.registry;
    }

    public bool CheckSessionFlag()
    {
        return this.loader.GetEnabled();
    }

    public void SetLabel(string label)
    {
        this.loader.AddError(label);
    }

    public bool GetGlobalSuppress()
    {
        return ContentLoader.GetGlobalSuppress();
    }

    public bool IsSessionOpen()
    {
        return this.loader.GetActive();
    }

    public bool IsSuspended()
    {
        return this.loader.GetSuspended();
    }

    public string GetSessionName()
    {
        return this.loader.GetReader().grsw();
    }

    public global::System.Collections.Generic.Dictionary<DocumentItem, ConfigSection> GetBindings()
    {
        return this.loader.GetPendingRequests();
    }

    public global::System.Collections.Generic.Dictionary<DocumentItem, ConfigSection> GetOverrides()
    {
        return this.loader.GetCompletedRequests();
    }

    public bool? GetOptionalFlag()
    {
        return this.loader.GetReader().grsy();
    }

    public void SetOptionalFlag(bool? value)
    {
        this.loader.GetReader().grsz(value);
    }

    public bool GetFlagA()
    {
        return this.loader.GetReader().grta();
    }

    public void SetFlagA(bool value)
    {
        this.loader.GetReader().grtb(value);
    }

    public bool GetFlagB()
    {
        return this.loader.GetReader().grtc();
    }

    public void SetFlagB(bool value)
    {
        this.loader.GetReader().grtd(value);
    }

    internal BufferedStreamBase GetLogger()
    {
        return this.loader.GetReaderHeader();
    }

    internal Environment2 GetEnvironment()
    {
        return this.loader.GetReader().grtp();
    }

    internal bool GetFlagC()
    {
        // Any nonzero value from grtj() counts as true.
        return (int)this.loader.GetReader().grtj() != 0;
    }

    internal FontData GetBuffer()
    {
        return this.loader.GetReader().grto();
    }

    internal long GetStreamPosition()
    {
        // Reports the current position of the reader's stream.
        return this.loader.GetReader().__n7459589e0b68beeb1227b0ca().Position;
    }

    internal long[] GetTimestamps(string key)
    {
        return this.loader.GetReader().grte(key);
    }

    internal long[] GetOffsets(string key)
    {
        return this.loader.GetReader().grtf(key);
    }

    internal string GetText()
    {
        return this.loader.GetReader().grtr();
    }

    internal void SetText(string text)
    {
        this.loader.GetReader().grts(text);
    }

    internal void SetBytes(byte[] data)
    {
        this.loader.GetReader().grtt(data);
    }

    public override void Reset3()
    {
        base.Reset3();
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-845027259);
    }

    /// <summary>
    /// Each stack gets its own new Registry4. enabled starts true and every counter starts at zero.
    /// </summary>
    public EvalStack(ContentLoader loader, CanvasState2 node, bool option)
    {
        this.loader = loader;
        this.currentNode = node;
        this.option = option;
        this.registry = new Registry4();
    }

    /// <summary>
    /// The loader supplies the node stack, the entry stack, the value store and the reader that
    /// many members forward to.
    /// </summary>
    private readonly ContentLoader loader;
    /// <summary>
    /// The node that PopNode, RestoreNodes and RemoveEntry flush and replace.
    /// </summary>
    private CanvasState2 currentNode;
    private readonly Registry4 registry;
    private readonly bool option;
    private bool enabled = true;
    private bool busy;
    private int scopeDepth;
    /// <summary>
    /// Rises with each stored node and falls with each one taken back. RemoveEntry compares it
    /// between passes to see whether a pass removed anything.
    /// </summary>
    private int nodeDepth;
    /// <summary>
    /// Rises with each PushEntry and falls with each entry that is discarded or removed.
    /// </summary>
    private int entryCount;
    private int guardDepth;
    private int sequence;
}
