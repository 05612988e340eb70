/*
 * Holds several independent types that plug into base classes from the wider program. Two Process
 * steps read from and push onto an ExecutionContext. A lazy sequence walks nodes through a
 * StepEnumerator that is created per enumeration. An element scanner emits EncodingSource entries,
 * and a builder splits one table section into numbered row blocks that carry first-row and
 * last-row flags. The only shared state is the static buffers on ByteReaderBase and the delegate
 * cached inside LazySequenceFactory.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

[System.Serializable]
internal sealed class IntegerValue6 : NumericValue3, ISerializable
{
    private int value;
    public IntegerValue6(int value) : base(StringDecoder2.GetString(1580340959)) { this.value = value; }
    public IntegerValue6(int value, int level) : base(StringDecoder2.GetString(1580340959), level) { this.value = value; }
    /// <summary>
    /// Used by the serializer: it reads the keys written in GetObjectData and sets CurrentLevel
    /// after the single-argument base constructor has run.
    /// </summary>
    public IntegerValue6(SerializationInfo info, StreamingContext context) : base(StringDecoder2.GetString(1580340959)) 
    {
        value = (int)info.GetValue(StringDecoder2.GetString(1580704460), typeof(int));
        CurrentLevel = (int)info.GetValue(StringDecoder2.GetString(1580226314), typeof(int));
    }
    public override string GetDescription() { return StringDecoder2.GetString(1581229925); }
    public int GetIntValue() { return value; }
    public override double ToDouble() { return value; }
    public override int ToInt32() { return GetIntValue(); }
    public override long ToInt64() { return value; }
    /// <summary>
    /// Accepts any NumericValue3 and compares through ToInt32, so 5 against a value whose ToInt32
    /// gives 3 returns 1. A null argument fails on the call and a non-NumericValue3 fails at the
    /// cast.
    /// </summary>
    public override int CompareTo(object obj) 
    {
        int own = GetIntValue();
        int other = ((NumericValue3)obj).ToInt32();
        return own > other ? 1 : (own < other ? -1 : 0);
    }
    /// <summary>
    /// Returning the raw value keeps hashing consistent with Equals, which matches only another
    /// IntegerValue6 with the same int, unlike CompareTo, which accepts any NumericValue3.
    /// </summary>
    public override int GetHashCode() { return value; }
    public override bool Equals(object obj) 
    {
        return obj is IntegerValue6 && value == ((IntegerValue6)obj).GetIntValue();
    }
    public override object Clone() { return new IntegerValue6(value); }
    public void GetObjectData(SerializationInfo info, StreamingContext context) 
    {
        info.AddValue(StringDecoder2.GetString(1580704460), value, typeof(int));
        info.AddValue(StringDecoder2.GetString(1580226314), CurrentLevel, typeof(int));
    }
    public override string GetSummary() { return ToString(); }
    public override string ToString() 
    {
        string str = value.ToString();
        return str ?? string.Empty;
    }
}

/// <summary>
/// Supplies the hooks PaletteRecord calls: a big-endian UInt16 point count, then that many values
/// from ReadUnitUInt16s, and a tag check that rejects anything but ChunkTag.Mft2 with
/// InvalidFormatException.
/// </summary>
internal sealed class VertexStreamReader : PaletteRecord
{
    protected override ushort ReadPointCount(BigEndianReader6 reader) { return reader.ReadUInt16BigEndian(); }
    protected override float[] ReadValues(BigEndianReader6 reader, ushort count) { return reader.ReadUnitUInt16s(count); }
    protected override void ValidateKind() 
    {
        if (Tag != ChunkTag.Mft2) throw new InvalidFormatException();
    }
    protected override byte GetDefaultFlag() { return 2; }
    public override bool HasDataKinds() { return true; }
}

[System.Serializable]
internal sealed class DictionaryTransfer : MediumRuleSet
{
    private bool initialized = false;
    public DictionaryTransfer() 
    {
        if (!initialized) initialized = true;
    }
    public DictionaryTransfer(SerializationInfo info, StreamingContext context) {}
    public override string GetKindName() { return StringDecoder2.GetString(1580234897); }
    /// <summary>
    /// Copies the table returned by GetStackFrames into a new ConfigTable sized to its count and
    /// owned by the context's owner, wrapping each key in a StringLiteral, then pushes the copy and
    /// reports success.
    /// </summary>
    public override bool Process(ExecutionContext context) 
    {
        var dict = context.GetStackFrames();
        var newDict = new ConfigTable(dict.Count, context.GetOwner());
        foreach (string key in dict.Keys) 
        {
            StringLiteral kk = new StringLiteral(key);
            ConformanceLevelBase val = dict[kk.GetText()];
            // Each value must be a ProtocolMessage; any other value stops the copy with an
            // InvalidCastException before anything is pushed.
            newDict.SetEntry(kk, (ProtocolMessage)val);
        }
        context.Push(newDict);
        return true;
    }
}

[System.Serializable]
internal sealed class BufferInitializer : ByteReaderBase
{
    private bool initialized = false;
    public BufferInitializer() 
    {
        if (!initialized) 
        {
            InitializeTypes();
            initialized = true;
        }
    }
    public BufferInitializer(SerializationInfo info, StreamingContext context) {}
    private void InitializeTypes() { allowedTypes = new Type[] { typeof(NumericValue3) }; }
    public override string GetKindName() { return StringDecoder2.GetString(1580232748); }
    /// <summary>
    /// Pops a ConfigTable from the binding table and hands it to the base Process before reading
    /// the length. It then replaces all three static buffers with zeroed arrays whose length is the
    /// integer from PeekSsp, so every reader of ByteReaderBase.Buffers sees the new arrays. A
    /// negative length throws OverflowException.
    /// </summary>
    public override bool Process(ExecutionContext context) 
    {
        ConfigTable val = (ConfigTable)context.GetBindingTable().PopExpression();
        base.Process(val);
        int num = context.PeekSsp().GetIntValue();
        ByteReaderBase.Buffers.First = new int[num];
        ByteReaderBase.Buffers.Second = new int[num];
        ByteReaderBase.Buffers.Third = new int[num];
        return true;
    }
}

internal sealed class LazySequenceFactory
{
    /// <summary>
    /// Packs the node, a ParentClassifier over it and a delegate that builds a StepEnumerator into
    /// one triple, so each enumeration of the returned sequence starts its own walk from the same
    /// node.
    /// </summary>
    public IDeferredResult CreateLazySequence(TreeNode18 node) 
    {
        var classifier = new ParentClassifier(node);
        var selector = DelegateCache.CachedSelector;
        // The delegate is created on first use and kept in a static field, so later calls reuse
        // the same instance.
        if (selector == null)
        {
            selector = new Func<TreeNode18, ValueProvider, StepEnumerator>(DelegateCache.Instance.CreateItem);
            DelegateCache.CachedSelector = selector;
        }
        var source = new Triple2<TreeNode18, ValueProvider, Func<TreeNode18, ValueProvider, StepEnumerator>>(node, classifier, selector);
        using (SubscriptionFactory2.DelegateSubscriptions.SubscribeHandler(source))
        {
            return new LazySequence(source);
        }
    }
    [System.Serializable]
    private sealed class DelegateCache
    {
        public static Func<TreeNode18, ValueProvider, StepEnumerator> CachedSelector;
        public static readonly DelegateCache Instance = new DelegateCache();
        internal StepEnumerator CreateItem(TreeNode18 node, ValueProvider provider) 
        {
            return new StepEnumerator(node, provider);
        }
    }
    private sealed class LazySequence : IDeferredResult
    {
        private readonly Triple2<TreeNode18, ValueProvider, Func<TreeNode18, ValueProvider, StepEnumerator>> source;
        public LazySequence(Triple2<TreeNode18, ValueProvider, Func<TreeNode18, ValueProvider, StepEnumerator>> source) { this.source = source; }
        /// <summary>
        /// Walks the whole sequence on every read, so the cost grows with its length and nothing is
        /// cached between reads.
        /// </summary>
        public override int Count 
        {
            get 
            {
                int dd = 0;
                using (var enumer = GetEnumerator()) 
                {
                    while (enumer.MoveNext())
                    {
                        dd = dd + 1;
                    }
                }
                return dd;
            }
        }
        public override IEnumerator<TreeNode18> GetEnumerator() 
        {
            var bb = new LazySequenceEnumerator(source);
            return bb;
        }
        /// <summary>
        /// Advances index + 1 times, so index 0 yields the first node. If the sequence ends first,
        /// the last MoveNext set Current to null and null is returned; for two nodes and index 5
        /// the loop stops on the third MoveNext.
        /// </summary>
        public override TreeNode18 ElementAt(int index) 
        {
            int cc = 0;
            using (var enumer = GetEnumerator()) 
            {
                while (cc <= index && enumer.MoveNext()) 
                {
                    cc = cc + 1;
                }
                return enumer.Current;
            }
        }
        /// <summary>
        /// Builds its StepEnumerator on the first MoveNext and disposes it on Dispose or Reset, so
        /// a reset enumerator restarts from a fresh stepper built from the same node.
        /// </summary>
        internal sealed class LazySequenceEnumerator : IEnumerator<TreeNode18>
        {
            private readonly Triple2<TreeNode18, ValueProvider, Func<TreeNode18, ValueProvider, StepEnumerator>> source;
            private StepEnumerator stepper;
            private TreeNode18 current;
            public LazySequenceEnumerator(Triple2<TreeNode18, ValueProvider, Func<TreeNode18, ValueProvider, StepEnumerator>> source) { this.source = source; }
            private StepEnumerator GetStepper()
            {
                if (stepper == null) stepper = source.GetThird().Invoke(source.GetFirst(), source.GetSecond());
                return stepper;
            }
            public TreeNode18 Current => current;
            private void SetCurrent(TreeNode18 node) { current = node; }
            object System.Collections.IEnumerator.Current
            {
                get 
                {
                    var bb = Current;
                    return bb;
                }
            }
            public void Dispose() { Release(); }
            /// <summary>
            /// Each step takes the stepper's MovePrevious result, and a null result ends the
            /// sequence, so null never appears as an element.
            /// </summary>
            public bool MoveNext() 
            {
                this.SetCurrent(this.GetStepper().MovePrevious());
                return Current != null;
            }
            public void Reset() { Release(); }
            private void Release() 
            {
                if (stepper != null) 
                {
                    stepper.Dispose();
                    stepper = null;
                }
            }
        }
    }
}

internal sealed class TextNodeProvider : ProviderBase3, IRule
{
    public TextNodeProvider() : base(StringDecoder2.GetString(1580485095), StringDecoder2.GetString(1580485113)) 
    {
        SetTitle(StringDecoder2.GetString(1580485000));
        SetTags(new string[] { StringDecoder2.GetString(1580484672) });
    }
    /// <summary>
    /// Emits one EncodingSource for each selected element whose attribute is missing or empty, then
    /// one for each whose text is empty after removing a given substring and trimming. All entries
    /// of the first kind come before the second, and an element meeting both tests appears twice.
    /// </summary>
    internal override IList<EncodingSource> GetChildren(Document8 document) 
    {
        var list = new List<EncodingSource>();
        // The Select is deferred, so the projection runs again for each of the two passes below.
        var nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580484672)).Select(x => x as DomElement);
        foreach (var link in nodes.Where(n => string.IsNullOrEmpty(n.GetAttribute(StringDecoder2.GetString(1580717654)))).Select(n => new ContentWrapper2(n))) 
        {
            list.Add(new EncodingSource(this, StringDecoder2.GetString(1580484693), link));
        }
        foreach (var img in nodes.Where(n => string.IsNullOrEmpty(n.TextContent.Replace(StringDecoder2.GetString(1580694430), string.Empty).Trim())).Select(n => new ContentWrapper2(n))) 
        {
            list.Add(new EncodingSource(this, StringDecoder2.GetString(1580484704), img));
        }
        return list;
    }
}

internal sealed class RowGroupBuilder
{
    private int sectionKind;
    private ICursor2<List<List<ChannelBase2>>> rowGroups;
    private bool markLast;
    private bool markFirst;
    private int position;
    private int totalCount;
    /// <summary>
    /// Kind 1 reads the header, kind 2 the footer, and kind 0 gathers row groups from every
    /// ScopedElement among the body nodes; any other kind throws. markFirst and markLast say
    /// whether this section may own the table's first or last row. For example, a header owns the
    /// last row only when there is neither footer nor body.
    /// </summary>
    public RowGroupBuilder(AssignNode table, int kind)
    {
        sectionKind = kind;
        if (kind == 1)
        {
            rowGroups = new ListCursor3<List<List<ChannelBase2>>>(table.GetHeader().GetRowGroups());
            totalCount = table.GetHeader().GetRowGroups().Sum(g => g.Count);
            markFirst = true;
            if (!table.HasFooter() && !table.HasBody()) markLast = true;
        }
        else if (kind == 2)
        {
            rowGroups = new ListCursor3<List<List<ChannelBase2>>>(table.GetFooter().GetRowGroups());
            totalCount = table.GetFooter().GetRowGroups().Sum(g => g.Count);
            markLast = true;
            if (!table.HasHeader() && !table.HasBody()) markFirst = true;
        }
        else if (kind == 0)
        {
            List<List<List<ChannelBase2>>> coll = new List<List<List<ChannelBase2>>>();
            Node10.NodeEnumerator e3 = table.GetBodyEnumerator();
            while (e3.MoveNext())
            {
                var p = e3.GetCurrent();
                if (p is ScopedElement) coll.AddRange(((ScopedElement)p).GetRowGroups());
            }
            totalCount = coll.Sum(g => g.Count);
            rowGroups = new ListCursor3<List<List<ChannelBase2>>>(coll);
            if (!table.HasHeader()) markFirst = true;
            if (!table.HasFooter()) markLast = true;
        }
        else
        {
            throw new ArgumentException(StringDecoder2.GetString(1579544360) + kind.ToString());
        }
    }
    /// <summary>
    /// Returns one row group per call as an array with one TagGroup per row, and null once all
    /// groups are used; a body with no ScopedElement returns null at once. For groups of 2 and 3
    /// rows, totalCount is 5: the first call yields indices 0 and 1 with the first flag on 0, and
    /// the second yields 2 to 4 with the last flag on 4.
    /// </summary>
    internal TagGroup[] BuildBlocks() {
        if (!rowGroups.MoveNext()) {
            return null;
        }
        var coll = rowGroups.Next();
        var result = new TagGroup[coll.Count];
        var enun = new ListCursor3<List<ChannelBase2>>(coll);
        int idx = 0;
        while (enun.MoveNext())
        {
            position = position + 1;
            // Position counts rows across every group returned so far, so the first and last flags
            // refer to the whole section and not to one group. The first row gets index 0 and the
            // first flag; the last-row flag compares the running count with the number of rows
            // across all row groups.
            result[idx++] = new TagGroup(position - 1, sectionKind, enun.Next(), markLast && totalCount == position, markFirst && position == 1);
        }
        return result;
    }
}
