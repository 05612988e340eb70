/*
 * Groups small internal helpers. Two property descriptors report a key, a value kind and the
 * palette's initial value as their default, and one of them turns a chained measurement into a
 * list of up to four values. A pipeline drains pooled items into a cache, and it needs both its
 * pool and its cache to be set before Refresh runs. A rule walks a document's elements and records
 * findings from their sibling and container structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class NamedTypeDescriptor : PdfValueParser {
    /// <summary>
    /// The alias table is shared by every instance and is filled once by the static constructor.
    /// Its single alias maps to the palette's initial value.
    /// </summary>
    private static Registry2<CssValue3> aliases;
    static NamedTypeDescriptor() {
        aliases = new Registry2<CssValue3>();
        aliases.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Initial);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580376546);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() {
        return ValueKind2.NamedType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsList() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Initial;
    }
    public override Registry2<CssValue3> GetAliases() {
        return aliases;
    }
}
internal sealed class NodeChainResolver : ValueParserBase {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580657516);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() {
        return ValueKind2.NodeChain;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsList() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Initial;
    }
    /// <summary>
    /// Walks the chain through Floor and converts each link by its position. Positions 0 and 1 use
    /// the base conversion. Position 2 uses the ChainLink property when GetInt16 is 35 and the base
    /// conversion otherwise. Position 3 always uses ChainLink, and a fifth link throws. For
    /// example, three plain links give a three-item list.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
        CssValueList values = new CssValueList();
        IMeasurement current = measurement;
        int position = 0;
        while (current != null) {
            if (position == 0) {
                // A first link whose GetInt16 is 35 is accepted only when its label matches the
                // alias string, ignoring case. The result is then the initial value alone, and
                // later links are never read. Any other label throws an error built from the head
                // measurement's label.
                if (current.GetInt16() == 35) {
                    if (StringDecoder2.GetString(1580699529).Equals(current.GetLabel(), StringComparison.OrdinalIgnoreCase)) {
                        values.AddItem(ValueCatalog.Palette.Initial);
                        return values;
                    }
                    throw PropertyHandlerBase.CreateIdent(measurement.GetLabel());
                }
                values.AddItem(base.ComputeValue(current, engine));
            } else if (position == 1) {
                values.AddItem(base.ComputeValue(current, engine));
            } else if (position == 2) {
                if (current.GetInt16() == 35) {
                    values.AddItem(engine.GetProperty(ValueKind2.ChainLink).ComputeValue(current, engine));
                } else {
                    values.AddItem(base.ComputeValue(current, engine));
                }
            } else if (position == 3) {
                values.AddItem(engine.GetProperty(ValueKind2.ChainLink).ComputeValue(current, engine));
            } else {
                // Chains longer than four links are rejected. The error carries the head
                // measurement's code, not the code of the link that overflowed.
                throw CharUtils.InvalidValue(measurement.GetInt16());
            }
            current = current.Floor();
            position++;
        }
        return values;
    }
}
internal sealed class DefaultWriterFactory : ObserverSource {
    [System.Runtime.CompilerServices.SpecialName]
    public override string Describe() {
        return StringDecoder2.GetString(1579584099);
    }
    internal override RenderBase CreateRenderer() {
        // Each call builds a new TextMeasurer; nothing is cached.
        return new TextMeasurer();
    }
}
internal sealed class EndpointPair2 {
    private BlockValue first;
    private BlockValue second;
    /// <summary>
    /// Reads both handles from the pair once at construction; the setters can replace them
    /// afterwards.
    /// </summary>
    internal EndpointPair2(HandlePair pair) {
        SetFirst(pair.GetFirstHandle());
        SetSecond(pair.GetSecondHandle());
    }
    internal BlockValue GetFirst() {
        return first;
    }
    internal void SetFirst(BlockValue value) {
        first = value;
    }
    internal BlockValue GetSecond() {
        return second;
    }
    internal void SetSecond(BlockValue value) {
        second = value;
    }
}
internal sealed class RuntimeFlags {
    /// <summary>
    /// ThreadStatic gives each thread its own copy, which starts at zero on every thread. The depth
    /// field below is one value shared by all threads.
    /// </summary>
    [System.ThreadStatic]
    private static int threadDepth;
    private static int depth;
    private static bool traceEnabled;
    private static bool strict;
    /// <summary>
    /// The static constructor runs the resource invoker once, before any member of this class is
    /// first used.
    /// </summary>
    static RuntimeFlags() {
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        System.IO.Stream stream = ResourceLoader7.OpenStream();
        string key = ".W&p9Ci+(/";
        invoker.Invoke(stream, key, null);
    }
    internal static void InitializeResources() {
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        System.IO.Stream stream = ResourceLoader7.OpenStream();
        string key = "`GK@*Ci+(/";
        invoker.Invoke(stream, key, null);
    }
    internal static int ReadVersion() {
        return (int)ResourceLoader7.CreateInvoker().InvokeResult(ResourceLoader7.OpenStream(), "SS`+WCi+(/", null);
    }
    internal static int GetThreadDepth() {
        return threadDepth;
    }
    internal static void SetThreadDepth(int value) {
        threadDepth = value;
    }
    internal static int GetDepth() {
        return depth;
    }
    internal static void SetDepth(int value) {
        depth = value;
    }
    internal static bool IsTraceEnabled() {
        return traceEnabled;
    }
    internal static void SetTraceEnabled(bool value) {
        traceEnabled = value;
    }
    internal static bool IsStrict() {
        return strict;
    }
    internal static void SetStrict(bool value) {
        strict = value;
    }
}
internal sealed class ReportingPipeline<T0> : ICollectionHolder<T0>, IBufferPool<T0> where T0 : class {
    private QueuedPool<T0> collection;
    private BoundedCache<T0> entries;
    [System.Runtime.CompilerServices.SpecialName]
    public QueuedPool<T0> GetCollection() {
        return collection;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetCollection(QueuedPool<T0> value) {
        collection = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public BoundedCache<T0> GetEntries() {
        return entries;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEntries(BoundedCache<T0> value) {
        entries = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int Order() {
        return int.MaxValue;
    }
    public void OnPageSaved(int page) {
    }
    /// <summary>
    /// Drains the pool and logs each item. Any exception is passed to the cache's OnError. In every
    /// case, including after an error, the cache is closed and the end entry is logged.
    /// </summary>
    public void Refresh() {
        // Both collaborators must be set first. A missing one throws ArgumentException before
        // anything is logged or closed.
        if (collection == null) {
            throw new System.ArgumentException(StringDecoder2.GetString(1581224717));
        }
        if (entries == null) {
            throw new System.ArgumentException(StringDecoder2.GetString(1581224749));
        }
        try {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
            // The loop stops at the first pair whose key is -1 or whose value is null. A null
            // value inside the pool therefore ends the drain even if more items follow.
            for (KeyValuePair<int, T0> item = collection.TakeNext(); item.Key != -1 && item.Value != null; item = collection.TakeNext()) {
                LogItem(item.Key, item.Value);
            }
        } catch (System.Exception error) {
            entries.OnError(error);
        } finally {
            entries.Close();
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
        }
    }
    protected void LogItem(int key, T0 item) {
        // The format string gets the item's runtime type name as argument 0 and the key as
        // argument 1.
        TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1580922948), item.GetType().Name, key), this);
    }
}
internal sealed class SiblingRule : ProviderBase3, IRule {
    public SiblingRule() : base(StringDecoder2.GetString(1580441702), StringDecoder2.GetString(1580441720)) {
        SetTitle(StringDecoder2.GetString(1580441615));
        SetTags(new[] { StringDecoder2.GetString(1580441645), StringDecoder2.GetString(1580441636), StringDecoder2.GetString(1580441663) });
    }
    /// <summary>
    /// Runs two passes over the document. The first checks each element matched by one selector: it
    /// records a finding when the element is not nested inline, and another when the neighbouring
    /// sibling is missing or has neither of two accepted names. The second records a finding for
    /// each container that lacks either of two kinds of descendant.
    /// </summary>
    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document) {
        List<EncodingSource> results = new List<EncodingSource>();
        LinkItemProvider provider = new LinkItemProvider();
        foreach (var element in document.QuerySelectorAll(StringDecoder2.GetString(1580441654))
            .Select(m => m as DomElement)) {
            var wrapper = new ContentWrapper2(element);
            if (!provider.IsNestedInline(element)) {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580441797), wrapper));
            }
            // Which sibling is checked depends on the element's own name: one name looks forward
            // to the next element sibling, and every other name looks back to the previous one.
            DomElement sibling = (DomElement)(element.NodeName == StringDecoder2.GetString(1580441815)
                ? element.NextElementSibling
                : element.PreviousElementSibling);
            // A missing sibling and a wrongly named sibling record the same finding code, so one
            // element can add up to two findings in this pass.
            if (sibling == null) {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580441838), wrapper));
            } else if (sibling.NodeName != StringDecoder2.GetString(1580441815) && sibling.NodeName != StringDecoder2.GetString(1580441851)) {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580441838), wrapper));
            }
        }
        foreach (var container in document.QuerySelectorAll(StringDecoder2.GetString(1580441645))
            .Select(m => m as DomElement)) {
            var wrapper = new ContentWrapper2(container);
            // A container is flagged when either kind of descendant is absent, not only when both
            // are.
            if (!container.QuerySelectorAll(StringDecoder2.GetString(1580441815)).Any()
                || !container.QuerySelectorAll(StringDecoder2.GetString(1580441851)).Any()) {
                // This finding uses the same decoded string that the constructor passes as the
                // rule's second base argument.
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580441720), wrapper));
            }
        }
        return results;
    }
}
