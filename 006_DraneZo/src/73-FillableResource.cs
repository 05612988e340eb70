/*
 * Collects several independent helpers. A fixed 100-entry table maps single indices or index
 * ranges to flags and target indices. A request builder tokenizes text against a layout source,
 * and a matcher node gathers its two children's results into a search session. A singleton keeps
 * running long and decimal totals under locks and starts a background refresh once elapsed time
 * and size thresholds are passed. The rest are two immutable tree nodes with copy-on-change
 * methods, a config section node and a string-backed enumeration with a parser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// Supplies the fixed entry array that RangeTableBase obtains by calling CreateEntries.
/// </summary>
internal sealed class RangeTable21 : RangeTableBase<RangeTable21>
{
    /// <summary>
    /// IndexComparer entries cover one index and RangeValidator entries cover a closed range.
    /// Uppercase entries carry one target index. In the first block each even index points to the
    /// next odd one, e.g. 7898 to 7899, and the odd one has no target. Later each Uppercase index
    /// points eight below, e.g. 7944 to 7936, into the range entry just before it.
    /// </summary>
    protected override ResolvedBinding[] CreateEntries()
    {
        // The declared length 100 must match the initializer count or compilation fails. Entries
        // run in ascending order with no gaps from 7898 to 8046, and holes are filled with
        // Unassigned entries, e.g. 7958..7959 sits between the range 7952..7957 and the single
        // 7960. From 8024 to 8031 Unassigned and Uppercase entries alternate, so only the odd
        // indices have targets.
        return new ResolvedBinding[100]
        {
            new ResolvedBinding(new IndexComparer(7898), EntryFlags.Uppercase, new int[] { 7899 }),
            new ResolvedBinding(new IndexComparer(7899), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7900), EntryFlags.Uppercase, new int[] { 7901 }),
            new ResolvedBinding(new IndexComparer(7901), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7902), EntryFlags.Uppercase, new int[] { 7903 }),
            new ResolvedBinding(new IndexComparer(7903), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7904), EntryFlags.Uppercase, new int[] { 7905 }),
            new ResolvedBinding(new IndexComparer(7905), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7906), EntryFlags.Uppercase, new int[] { 7907 }),
            new ResolvedBinding(new IndexComparer(7907), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7908), EntryFlags.Uppercase, new int[] { 7909 }),
            new ResolvedBinding(new IndexComparer(7909), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7910), EntryFlags.Uppercase, new int[] { 7911 }),
            new ResolvedBinding(new IndexComparer(7911), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7912), EntryFlags.Uppercase, new int[] { 7913 }),
            new ResolvedBinding(new IndexComparer(7913), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7914), EntryFlags.Uppercase, new int[] { 7915 }),
            new ResolvedBinding(new IndexComparer(7915), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7916), EntryFlags.Uppercase, new int[] { 7917 }),
            new ResolvedBinding(new IndexComparer(7917), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7918), EntryFlags.Uppercase, new int[] { 7919 }),
            new ResolvedBinding(new IndexComparer(7919), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7920), EntryFlags.Uppercase, new int[] { 7921 }),
            new ResolvedBinding(new IndexComparer(7921), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7922), EntryFlags.Uppercase, new int[] { 7923 }),
            new ResolvedBinding(new IndexComparer(7923), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7924), EntryFlags.Uppercase, new int[] { 7925 }),
            new ResolvedBinding(new IndexComparer(7925), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7926), EntryFlags.Uppercase, new int[] { 7927 }),
            new ResolvedBinding(new IndexComparer(7927), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7928), EntryFlags.Uppercase, new int[] { 7929 }),
            new ResolvedBinding(new IndexComparer(7929), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7930), EntryFlags.Uppercase, new int[] { 7931 }),
            new ResolvedBinding(new IndexComparer(7931), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7932), EntryFlags.Uppercase, new int[] { 7933 }),
            new ResolvedBinding(new IndexComparer(7933), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7934), EntryFlags.Uppercase, new int[] { 7935 }),
            new ResolvedBinding(new IndexComparer(7935), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(7936, 7943), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7944), EntryFlags.Uppercase, new int[] { 7936 }),
            new ResolvedBinding(new IndexComparer(7945), EntryFlags.Uppercase, new int[] { 7937 }),
            new ResolvedBinding(new IndexComparer(7946), EntryFlags.Uppercase, new int[] { 7938 }),
            new ResolvedBinding(new IndexComparer(7947), EntryFlags.Uppercase, new int[] { 7939 }),
            new ResolvedBinding(new IndexComparer(7948), EntryFlags.Uppercase, new int[] { 7940 }),
            new ResolvedBinding(new IndexComparer(7949), EntryFlags.Uppercase, new int[] { 7941 }),
            new ResolvedBinding(new IndexComparer(7950), EntryFlags.Uppercase, new int[] { 7942 }),
            new ResolvedBinding(new IndexComparer(7951), EntryFlags.Uppercase, new int[] { 7943 }),
            new ResolvedBinding(new RangeValidator(7952, 7957), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(7958, 7959), EntryFlags.Unassigned),
            new ResolvedBinding(new IndexComparer(7960), EntryFlags.Uppercase, new int[] { 7952 }),
            new ResolvedBinding(new IndexComparer(7961), EntryFlags.Uppercase, new int[] { 7953 }),
            new ResolvedBinding(new IndexComparer(7962), EntryFlags.Uppercase, new int[] { 7954 }),
            new ResolvedBinding(new IndexComparer(7963), EntryFlags.Uppercase, new int[] { 7955 }),
            new ResolvedBinding(new IndexComparer(7964), EntryFlags.Uppercase, new int[] { 7956 }),
            new ResolvedBinding(new IndexComparer(7965), EntryFlags.Uppercase, new int[] { 7957 }),
            new ResolvedBinding(new RangeValidator(7966, 7967), EntryFlags.Unassigned),
            new ResolvedBinding(new RangeValidator(7968, 7975), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7976), EntryFlags.Uppercase, new int[] { 7968 }),
            new ResolvedBinding(new IndexComparer(7977), EntryFlags.Uppercase, new int[] { 7969 }),
            new ResolvedBinding(new IndexComparer(7978), EntryFlags.Uppercase, new int[] { 7970 }),
            new ResolvedBinding(new IndexComparer(7979), EntryFlags.Uppercase, new int[] { 7971 }),
            new ResolvedBinding(new IndexComparer(7980), EntryFlags.Uppercase, new int[] { 7972 }),
            new ResolvedBinding(new IndexComparer(7981), EntryFlags.Uppercase, new int[] { 7973 }),
            new ResolvedBinding(new IndexComparer(7982), EntryFlags.Uppercase, new int[] { 7974 }),
            new ResolvedBinding(new IndexComparer(7983), EntryFlags.Uppercase, new int[] { 7975 }),
            new ResolvedBinding(new RangeValidator(7984, 7991), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(7992), EntryFlags.Uppercase, new int[] { 7984 }),
            new ResolvedBinding(new IndexComparer(7993), EntryFlags.Uppercase, new int[] { 7985 }),
            new ResolvedBinding(new IndexComparer(7994), EntryFlags.Uppercase, new int[] { 7986 }),
            new ResolvedBinding(new IndexComparer(7995), EntryFlags.Uppercase, new int[] { 7987 }),
            new ResolvedBinding(new IndexComparer(7996), EntryFlags.Uppercase, new int[] { 7988 }),
            new ResolvedBinding(new IndexComparer(7997), EntryFlags.Uppercase, new int[] { 7989 }),
            new ResolvedBinding(new IndexComparer(7998), EntryFlags.Uppercase, new int[] { 7990 }),
            new ResolvedBinding(new IndexComparer(7999), EntryFlags.Uppercase, new int[] { 7991 }),
            new ResolvedBinding(new RangeValidator(8000, 8005), EntryFlags.None),
            new ResolvedBinding(new RangeValidator(8006, 8007), EntryFlags.Unassigned),
            new ResolvedBinding(new IndexComparer(8008), EntryFlags.Uppercase, new int[] { 8000 }),
            new ResolvedBinding(new IndexComparer(8009), EntryFlags.Uppercase, new int[] { 8001 }),
            new ResolvedBinding(new IndexComparer(8010), EntryFlags.Uppercase, new int[] { 8002 }),
            new ResolvedBinding(new IndexComparer(8011), EntryFlags.Uppercase, new int[] { 8003 }),
            new ResolvedBinding(new IndexComparer(8012), EntryFlags.Uppercase, new int[] { 8004 }),
            new ResolvedBinding(new IndexComparer(8013), EntryFlags.Uppercase, new int[] { 8005 }),
            new ResolvedBinding(new RangeValidator(8014, 8015), EntryFlags.Unassigned),
            new ResolvedBinding(new RangeValidator(8016, 8023), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(8024), EntryFlags.Unassigned),
            new ResolvedBinding(new IndexComparer(8025), EntryFlags.Uppercase, new int[] { 8017 }),
            new ResolvedBinding(new IndexComparer(8026), EntryFlags.Unassigned),
            new ResolvedBinding(new IndexComparer(8027), EntryFlags.Uppercase, new int[] { 8019 }),
            new ResolvedBinding(new IndexComparer(8028), EntryFlags.Unassigned),
            new ResolvedBinding(new IndexComparer(8029), EntryFlags.Uppercase, new int[] { 8021 }),
            new ResolvedBinding(new IndexComparer(8030), EntryFlags.Unassigned),
            new ResolvedBinding(new IndexComparer(8031), EntryFlags.Uppercase, new int[] { 8023 }),
            new ResolvedBinding(new RangeValidator(8032, 8039), EntryFlags.None),
            new ResolvedBinding(new IndexComparer(8040), EntryFlags.Uppercase, new int[] { 8032 }),
            new ResolvedBinding(new IndexComparer(8041), EntryFlags.Uppercase, new int[] { 8033 }),
            new ResolvedBinding(new IndexComparer(8042), EntryFlags.Uppercase, new int[] { 8034 }),
            new ResolvedBinding(new IndexComparer(8043), EntryFlags.Uppercase, new int[] { 8035 }),
            new ResolvedBinding(new IndexComparer(8044), EntryFlags.Uppercase, new int[] { 8036 }),
            new ResolvedBinding(new IndexComparer(8045), EntryFlags.Uppercase, new int[] { 8037 }),
            new ResolvedBinding(new IndexComparer(8046), EntryFlags.Uppercase, new int[] { 8038 })
        };
    }
}

/// <summary>
/// Builds annotation collections for one layout item and stamps each with the same tag and feature
/// set.
/// </summary>
internal sealed class BlockResult : IRequestBuilder
{
    /// <summary>
    /// Gives Create its source for tokenizing and element lookup, and gives Validate the current
    /// item to inspect.
    /// </summary>
    private readonly LayoutItem5 layout;

    private FeatureSet features;

    private string tag;

    public BlockResult(LayoutItem5 layout, string tag, FeatureSet features)
    {
        this.layout = layout;
        this.tag = tag;
        this.features = features;
    }

    /// <summary>
    /// Tokenizes the text, wraps each token in an element state and returns a collection holding
    /// the elements, both slots, the raw token array, the tag, the features and this builder.
    /// </summary>
    public AnnotationCollection2 Create(string text, LayoutSlot slot)
    {
        // A new tokenizer is made on every call, so no tokenizer state carries over between calls.
        // The result exposes two parallel arrays, dsbi and dsbg, which are read with the same
        // index below.
        Tokenizer2.TokenResult tokens = new Tokenizer2().dsau(text, layout.GetSource());
        List<ElementState3> list = new List<ElementState3>();
        for (int i = 0; i < tokens.dsbi().Length; i++)
        {
            // Looks up the element for token i in the source and pairs it with the entry at the
            // same position in dsbg, so dsbg must be at least as long as dsbi.
            ElementState3 element = new ElementState3(layout.GetSource().__n8803f007793c2c5c03932591().__n6c56795844fed1100412af61(tokens.dsbi()[i]), tokens.dsbg()[i]);
            // The position in the token sequence becomes the nesting level, e.g. the third token
            // gets 2.
            element.nestingLevel = i;
            list.Add(element);
        }
        // Keeps the incoming slot's Left and byry but sets the second argument to the token count,
        // e.g. five tokens give 5 whatever the original slot held.
        LayoutSlot resultSlot = new LayoutSlot(slot.Left, tokens.dsbi().Length, slot.byry);
        return new AnnotationCollection2(list, slot, tokens.dsbi(), resultSlot, tag, features, this);
    }

    /// <summary>
    /// Returns false only when all three hold: the kind is GSUB, the name equals one decoded
    /// string, and the item at index has bit 4 set in its identifier. Because &amp;&amp;
    /// short-circuits, index is used only when the first two conditions pass.
    /// </summary>
    public bool Validate(int index, string name, FontTableKind kind)
    {
        FontTableKind tableKind = kind;
        if (tableKind == FontTableKind.GSUB && name == StringDecoder2.GetString(1580477139) && (layout.GetCurrentItem()[index].GetIdentifier() & 4) != 0)
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// A node with two child matchers whose accepted results it gathers into a SearchSession.
/// </summary>
internal sealed class SessionMatcher : ParentBase
{
    /// <summary>
    /// Null until ResetState or SetMetrics runs, and Accept dereferences it, so one of those must
    /// come first.
    /// </summary>
    private SearchSession session;

    public SessionMatcher(BufferState state, ParentBase parent)
        : base(state, parent)
    {
        SetOptional(true);
        // Holds one decoded ASCII byte sequence here and six in startSequences. The bytes come
        // from StringDecoder2 and nothing here inspects them.
        aoid = new byte[1][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471055))
        };
        startSequences = new byte[6][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471043)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471061)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470122)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470140)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470110)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470096))
        };
        // Child order matters: Accept casts GetChildren()[0] to ByteCollector, so the collector
        // must stay first.
        SetChildren(new ByteMatcher[2]
        {
            new ByteCollector(state, this),
            new ContentParser(state, this)
        });
    }

    public SearchSession GetMetrics()
    {
        return session;
    }

    public void SetMetrics(SearchSession value)
    {
        session = value;
    }

    /// <summary>
    /// Replaces the session before the base reset, dropping every state gathered since the last
    /// reset.
    /// </summary>
    public override void ResetState()
    {
        session = new SearchSession();
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        base.AdvanceIndex(index);
    }

    /// <summary>
    /// Adds the accepted child's tracker or writer to the session and raises the session id to the
    /// larger of the two values. It then forwards the value to the base in every case.
    /// </summary>
    public override void Accept(object value)
    {
        ContentParser parser = value as ContentParser;
        if (parser != null)
        {
            ((ByteCollector)GetChildren()[0]).SetEnabled(false);
            session.GetSessionState().Add(parser.GetStateTracker());
            // Keeps the maximum of the two values, e.g. current 3 and faxl 7 gives 7, while
            // current 9 stays 9.
            session.SetSessionId((session.GetSessionId() < parser.GetStateTracker().faxl()) ? parser.GetStateTracker().faxl() : session.GetSessionId());
        }
        else
        {
            // Values that are neither child type add nothing to the session but still reach
            // base.Accept.
            ByteCollector collector = value as ByteCollector;
            if (collector != null)
            {
                session.GetSessionState().Add(collector.GetWriter());
                session.SetSessionId((session.GetSessionId() < collector.GetWriter().faxl()) ? collector.GetWriter().faxl() : session.GetSessionId());
            }
        }

        base.Accept(value);
    }
}

/// <summary>
/// A process-wide singleton that keeps running long and decimal totals. Callers drain a total by
/// reading it, and adding to it can start a refresh on a background thread.
/// </summary>
internal sealed class MemoryMonitor : IValueSerializer
{
    /// <summary>
    /// The constructor sets this and the next two arrays to a single element each, with starting
    /// values -1, -1 and 0.
    /// </summary>
    private long[] longValues;

    private long[] longBuffer;

    private int[] intValues;

    private object objectValue;

    private object rawValue;

    /// <summary>
    /// Guards longTotal, so the add and the read in SetLong, and the read-and-reset in GetLong,
    /// happen as one step.
    /// </summary>
    private readonly object longLock = new object();

    /// <summary>
    /// Guards decimalTotal the same way for SetDecimal and GetDecimal.
    /// </summary>
    private readonly object decimalLock = new object();

    private decimal[] decimalTotal = new decimal[1];

    private long[] longTotal = new long[1];

    /// <summary>
    /// Starts at 0 ticks, so the first refresh check sees far more than 12 hours elapsed and
    /// triggers at once.
    /// </summary>
    private long[] lastRefresh = new long[1];

    /// <summary>
    /// Guards lastRefresh, because reads and writes of a 64-bit value are not guaranteed atomic on
    /// 32-bit platforms.
    /// </summary>
    private readonly object refreshLock = new object();

    /// <summary>
    /// Private, so the static instance below is the only object ever built.
    /// </summary>
    private MemoryMonitor()
    {
        SetObjectValue(new object());
        SetRawValue(new object());
        SetLongValues(new long[1]);
        SetLongBuffer(new long[1]);
        SetIntValues(new int[1]);
        GetLongValues()[0] = -1L;
        GetIntValues()[0] = 0;
        GetLongBuffer()[0] = -1L;
    }

    private static readonly IValueSerializer instance = new MemoryMonitor();

    private const decimal DecimalThreshold = 100m;

    public static IValueSerializer GetInstance()
    {
        return instance;
    }

    public long[] GetLongValues()
    {
        return longValues;
    }

    private void SetLongValues(long[] value)
    {
        longValues = value;
    }

    public long[] GetLongBuffer()
    {
        return longBuffer;
    }

    private void SetLongBuffer(long[] value)
    {
        longBuffer = value;
    }

    public int[] GetIntValues()
    {
        return intValues;
    }

    private void SetIntValues(int[] value)
    {
        intValues = value;
    }

    public object GetObjectValue()
    {
        return objectValue;
    }

    private void SetObjectValue(object value)
    {
        objectValue = value;
    }

    public object GetRawValue()
    {
        return rawValue;
    }

    private void SetRawValue(object value)
    {
        rawValue = value;
    }

    /// <summary>
    /// Reads the last refresh time in ticks under refreshLock.
    /// </summary>
    private long GetLastRefresh()
    {
        long result = 0L;
        lock (refreshLock)
        {
            result = lastRefresh[0];
        }

        return result;
    }

    /// <summary>
    /// Uses the expanded Monitor form of a lock statement, releasing only if the lock was actually
    /// taken.
    /// </summary>
    private void SetLastRefresh(long value)
    {
        object obj = refreshLock;
        bool lockTaken = false;
        try
        {
            Monitor.Enter(obj, ref lockTaken);
            lastRefresh[0] = value;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj);
            }
        }
    }

    public void SetDecimal(decimal amount)
    {
        SetDecimal(amount, true);
    }

    public void SetLong(long amount)
    {
        SetLong(amount, true);
    }

    /// <summary>
    /// Adds amount to the long total and, when refresh is true, may start ServiceProxy's Refresh on
    /// a new thread.
    /// </summary>
    public void SetLong(long amount, bool refresh)
    {
        // Returns without counting only when the looked-up value is 0 and the proxy is not
        // enabled. SetDecimal checks just the first condition.
        if ((int)ServiceProxy.LookupValue() == 0 && !ServiceProxy.IsEnabled())
        {
            return;
        }

        long num = 0L;
        // Adds and snapshots inside the lock, so num includes this call's amount even when other
        // threads add at the same time.
        lock (longLock)
        {
            longTotal[0] += amount;
            num = longTotal[0];
        }

        if (refresh)
        {
            bool flag = false;
            long num2 = DateTime.Now.Ticks - GetLastRefresh();
            // 432000000000 ticks is 12 hours and 50000000 ticks is 5 seconds. A total of 31 after
            // 6 seconds triggers a refresh, the same total after 3 seconds does not, and any total
            // triggers after 12 hours.
            if (num2 > 432000000000L || (num2 > 50000000 && num > 30))
            {
                flag = true;
            }

            if (flag)
            {
                // Refresh runs on its own thread so the caller does not wait. The timestamp is
                // recorded only after the thread starts.
                Thread thread = new Thread(ServiceProxy.GetInstance().Refresh);
                thread.Start();
                SetLastRefresh(DateTime.Now.Ticks);
            }
        }
    }

    /// <summary>
    /// Mirrors SetLong with DecimalThreshold as the size limit. A total of exactly 100 is not
    /// greater than 100, so only the 12-hour rule applies to it.
    /// </summary>
    public void SetDecimal(decimal amount, bool refresh)
    {
        if ((int)ServiceProxy.LookupValue() == 0)
        {
            return;
        }

        decimal num;
        object obj = decimalLock;
        bool lockTaken = false;
        try
        {
            Monitor.Enter(obj, ref lockTaken);
            decimalTotal[0] += amount;
            num = decimalTotal[0];
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj);
            }
        }

        if (!refresh)
        {
            return;
        }

        bool flag = false;
        long num2 = DateTime.Now.Ticks - GetLastRefresh();
        if (num2 > 432000000000L || (num2 > 50000000 && num > DecimalThreshold))
        {
            flag = true;
        }

        if (flag)
        {
            Thread thread = new Thread(ServiceProxy.GetInstance().Refresh);
            thread.Start();
            SetLastRefresh(DateTime.Now.Ticks);
        }
    }

    /// <summary>
    /// Returns the decimal total and sets it to zero in one locked step, so each added amount goes
    /// to exactly one read, e.g. 250 is returned and 0 is left.
    /// </summary>
    public decimal GetDecimal()
    {
        decimal result;
        object obj = decimalLock;
        bool lockTaken = false;
        try
        {
            Monitor.Enter(obj, ref lockTaken);
            result = decimalTotal[0];
            decimalTotal[0] = 0m;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(obj);
            }
        }

        return result;
    }

    /// <summary>
    /// Drains the long total the same way: returns it and sets it to zero under longLock.
    /// </summary>
    public long GetLong()
    {
        long num = 0L;
        lock (longLock)
        {
            num = longTotal[0];
            longTotal[0] = 0L;
        }

        return num;
    }
}

/// <summary>
/// An immutable tree node of kind LabeledStatement that pairs an identifier with a body node.
/// </summary>
internal sealed class Invocation : FillableResource
{
    private IdentifierExpression2 inner;

    private FillableResource body;

    public Invocation(IdentifierExpression2 inner, FillableResource body)
        : base(NodeKind5.LabeledStatement)
    {
        SetInner(inner);
        SetBody(body);
        // Links the body back to this label through its fayg field. body must not be null, and any
        // copy made by WithChildren relinks its own body the same way.
        body.fayg = inner;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal IdentifierExpression2 GetInner()
    {
        return inner;
    }

    private void SetInner(IdentifierExpression2 value)
    {
        inner = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal FillableResource GetBody()
    {
        return body;
    }

    private void SetBody(FillableResource value)
    {
        body = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Invocation Create(IdentifierExpression2 inner, FillableResource body)
    {
        return new Invocation(inner, body);
    }

    /// <summary>
    /// Hands the enumerator the identifier first, then the body.
    /// </summary>
    internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextPair(GetInner(), GetBody());
    }

    protected internal override object AcceptVisitor(NodeVisitor visitor)
    {
        return visitor.VisitInvocation(this);
    }

    /// <summary>
    /// Compares by reference and returns this node when both children are unchanged, otherwise
    /// builds a new node.
    /// </summary>
    public Invocation WithChildren(IdentifierExpression2 inner, FillableResource body)
    {
        if (inner == GetInner() && body == GetBody())
        {
            return this;
        }

        return Create(inner, body);
    }
}

/// <summary>
/// An immutable tree node of kind CallExpression holding a callee, an argument list and an optional
/// flag.
/// </summary>
internal sealed class Switch : ListBackedPropertyHost
{
    private readonly ReadOnlyArray<ListBackedPropertyHost> arguments;

    private ListBackedPropertyHost callee;

    private bool optional;

    public Switch(ListBackedPropertyHost callee, ReadOnlyArray<ListBackedPropertyHost> arguments, bool optional)
        : base(NodeKind5.CallExpression)
    {
        SetCallee(callee);
        this.arguments = arguments;
        SetOptional(optional);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetCallee()
    {
        return callee;
    }

    private void SetCallee(ListBackedPropertyHost value)
    {
        callee = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ListBackedPropertyHost> GetArguments()
    {
        return arguments;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool GetOptional()
    {
        return optional;
    }

    private void SetOptional(bool value)
    {
        optional = value;
    }

    /// <summary>
    /// Copies take this node's optional flag, so WithArguments can never change it.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private Switch Create(ListBackedPropertyHost callee, ReadOnlyArray<ListBackedPropertyHost> arguments)
    {
        return new Switch(callee, arguments, GetOptional());
    }

    /// <summary>
    /// Yields the callee first, then each argument in order.
    /// </summary>
    internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextThenList(GetCallee(), GetArguments());
    }

    protected internal override object AcceptVisitor(NodeVisitor visitor)
    {
        return visitor.VisitSwitch(this);
    }

    /// <summary>
    /// Compares the callee by reference and the arguments with SameItems, and returns this node
    /// when nothing differs.
    /// </summary>
    public Switch WithArguments(ListBackedPropertyHost callee, ReadOnlyArray<ListBackedPropertyHost> arguments)
    {
        if (callee == GetCallee() && arguments.SameItems(GetArguments()))
        {
            return this;
        }

        return Create(callee, arguments);
    }
}

internal sealed class ConfigSection : ContainerNode2
{
    /// <summary>
    /// Returns a fresh ConfigSection on each call rather than this instance.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new ConfigSection();
    }

    internal static string GetDisplayName()
    {
        return StringDecoder2.GetString(1580921897);
    }

    internal override string GetName()
    {
        return GetDisplayName();
    }

    internal override string[] GetChildNames()
    {
        // The two child names come from other types and always appear in this order.
        return new string[2] { VersionSetting.DefaultName(), CharacterTable.byvy() };
    }
}

/// <summary>
/// A string-backed enumeration with four shared instances, built and looked up by the same decoded
/// strings.
/// </summary>
internal sealed class ConfigKind
{
    private readonly string value;

    private ConfigKind(string value)
    {
        this.value = value;
    }

    public static ConfigKind Default = new ConfigKind(StringDecoder2.GetString(1580242858));

    public static ConfigKind Alternate = new ConfigKind(StringDecoder2.GetString(1581239130));

    public static ConfigKind Reserved = new ConfigKind(StringDecoder2.GetString(1581239140));

    public static ConfigKind Custom = new ConfigKind(StringDecoder2.GetString(1581239159));

    internal string GetValue()
    {
        return value;
    }

    /// <summary>
    /// Maps a name to the matching shared instance, so callers can compare results by reference.
    /// Any name that matches none of the four strings throws ArgumentException with the name
    /// formatted into the message.
    /// </summary>
    internal static ConfigKind Parse(string name)
    {
        string text = name;
        if (!(text == StringDecoder2.GetString(1580242858)))
        {
            if (!(text == StringDecoder2.GetString(1581239140)))
            {
                if (!(text == StringDecoder2.GetString(1581239130)))
                {
                    if (!(text == StringDecoder2.GetString(1581239159)))
                    {
                        throw new ArgumentException(string.Format(StringDecoder2.GetString(1581239047), name));
                    }

                    return Custom;
                }

                return Alternate;
            }

            return Reserved;
        }

        return Default;
    }
}
