/*
 * Collects small independent parts of a document and style engine. Descriptor classes report a
 * display name, a kind code and, for some, a shared table of named values. Other types are a
 * two-part filter, a counter collection that caches entries on demand, a read-only namespace node,
 * converters between enum values and their text names, and a weighted vector blend. NodeWalker has
 * a public CollectNodes that checks the root and creates the queue. A private recursion then
 * unwraps each node, enqueues qualifying nodes once, and follows references found in keyed or
 * sequential children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

// Describes a source whose tokens are grouped under three fixed keys.
internal sealed class SourceDescriptor2 : ArgumentListBase
{
    public override string DisplayName()
    {
        return StringTable5.Lookup(-844714582);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)357;
    }

    public override bool IsSupported()
    {
        return true;
    }

    /// <summary>
    /// Builds a new list on each call, so a caller may change it without affecting others; the
    /// three keys match the ones BuildGroups fills.
    /// </summary>
    public override List<string> SupportedKeys()
    {
        return new List<string>() { StringTable5.Lookup(-844954977), StringTable5.Lookup(-844955008), StringTable5.Lookup(-844954895) };
    }

    // Every supported key maps to the same list holding the given token.
    protected override Dictionary<string, IList<Token4>> BuildGroups(ParseContext context, Token4 token)
    {
        // One list instance is shared by all three keys, so a token added through one key's list
        // also appears under the other two.
        List<Token4> target = new List<Token4>();
        target.Add(token);
        Dictionary<string, IList<Token4>> dict = new Dictionary<string, IList<Token4>>();
        // Dictionary.Add throws on a duplicate key, so the three lookups must yield distinct
        // strings.
        dict.Add(StringTable5.Lookup(-844954977), target);
        dict.Add(StringTable5.Lookup(-844955008), target);
        dict.Add(StringTable5.Lookup(-844954895), target);
        return dict;
    }
}

// A filter that matches only when both of its parts match.
internal sealed class CombinedSelector : FilterBase
{
    private INamedFilter _first;
    private INamedFilter _second;

    public CombinedSelector(INamedFilter first, INamedFilter second)
    {
        _first = first;
        _second = second;
    }

    public override string DescribeCombined()
    {
        // The first filter's label comes before the separator and the second's after it.
        return _first.GetLabel() + StringTable5.Lookup(-844957652) + _second.GetLabel();
    }

    public override bool Matches(IDocumentOptions options)
    {
        // Short-circuits, so the second filter is consulted only for options the first accepted.
        if (!_first.Matches(options))
        {
            return false;
        }
        return _second.Matches(options);
    }
}

internal sealed class StandardCounterDefinitions : ColorKeywordBase
{
    /// <summary>
    /// Shared by every instance; built once in the static constructor and handed out by Registry as
    /// the same object, so changes through it affect all users.
    /// </summary>
    private static Registry2<CssValue> _registry;

    static StandardCounterDefinitions()
    {
        _registry = new Registry2<CssValue>();
        // Each call pairs a looked-up name with one of the shared predefined values; the first
        // pair's value is also what DefaultValue returns.
        _registry.guzc(StringTable5.Lookup(-844991069), Registry6.Defaults.eobu);
        _registry.guzc(StringTable5.Lookup(-844990739), Registry6.Defaults.emzt);
        _registry.guzc(StringTable5.Lookup(-844990735), Registry6.Defaults.enez);
    }

    public override string DisplayName()
    {
        return StringTable5.Lookup(-844952276);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)366;
    }

    public override bool IsSupported()
    {
        return true;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.eobu;
    }

    public override Registry2<CssValue> Registry()
    {
        return _registry;
    }
}

internal sealed class ExtendedCounterDefinitions : InvariantNameResolver
{
    /// <summary>
    /// Holds a single entry, whose value is the same one DefaultValue returns and Resolve treats
    /// specially.
    /// </summary>
    private static Registry2<CssValue> _lookupTable;

    static ExtendedCounterDefinitions()
    {
        _lookupTable = new Registry2<CssValue>();
        _lookupTable.guzc(StringTable5.Lookup(-844988900), Registry6.Defaults.eneu);
    }

    protected override Registry2<CssValue> GetLookupTable()
    {
        return _lookupTable;
    }

    public override string DisplayName()
    {
        return StringTable5.Lookup(-844955695);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)214;
    }

    public override bool IsSupported()
    {
        return true;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.eneu;
    }

    // The default value is resolved through the parse context; anything else goes to the base.
    public override CssValue Resolve(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue value, int index)
    {
        // Only the value returned by DefaultValue takes this branch; the context computes the
        // replacement from the element, the data type and another context lookup, and the
        // declaration and index are not used here.
        if (value == Registry6.Defaults.eneu)
        {
            return context.eafy(element, dataType, context.eaft((ValueKind3)76));
        }
        return base.Resolve(element, context, dataType, declaration, value, index);
    }
}

// Counters by lower-case name; unknown names are fetched from the source on first use.
internal sealed class CounterCollection : IEnumerable<IPageInfo>, IEnumerable
{
    /// <summary>
    /// Consulted only when a requested name is not already cached.
    /// </summary>
    private xrp _source;
    /// <summary>
    /// Keys are lower-cased names or labels; values are the entries handed out by the indexer and
    /// updated by Register.
    /// </summary>
    private Dictionary<string, IPageInfo> _counters = new Dictionary<string, IPageInfo>();

    internal CounterCollection(xrp source)
    {
        _source = source;
    }

    internal IPageInfo this[string name]
    {
        get
        {
            // A null or empty name is replaced by a fixed table name, so all such requests reach
            // the same counter.
            if (string.IsNullOrEmpty(name))
            {
                name = StringTable5.Lookup(-845016507);
            }
            // ToLower uses the current culture, and Register lowers names the same way, so both
            // paths build matching keys.
            name = name.ToLower();
            if (_counters.ContainsKey(name))
            {
                return _counters[name];
            }
            // On a miss the source supplies an entry whose label may differ from the requested
            // name, so the cache is checked again under that label before anything is added.
            StringTable3 entry = _source.fzxc(name);
            if (_counters.ContainsKey(entry.GetLabel().ToLower()))
            {
                return _counters[entry.GetLabel().ToLower()];
            }
            entry.SetResolver(this);
            // The entry is stored under its lower-cased label, so names that resolve to the same
            // counter share one entry and Register finds it; a lookup by an alias still goes back
            // to the source.
            _counters.Add(entry.GetLabel().ToLower(), entry);
            return entry;
        }
    }

    /// <summary>
    /// Updates an existing counter in place, so entries handed out earlier by the indexer see the
    /// new settings; otherwise a new entry is created and cached.
    /// </summary>
    internal void Register(CompareOperation definition)
    {
        string name = definition.Name.ToLower();
        ILayoutOwner owner;
        if (_counters.ContainsKey(name))
        {
            // Both the indexer and Register store only StringTable3 entries, so this cast holds
            // for every cached value.
            StringTable3 existing = (StringTable3)_counters[name];
            // The counter type is resolved before any field is changed, so a failed lookup throws
            // and leaves the existing entry untouched.
            if (!ngp.dhnm(definition.CounterType, out owner))
            {
                throw new ArgumentException(StringTable5.Lookup(-844985126) + definition.CounterType);
            }
            existing.SetOwner(owner);
            existing.SetSubtitle(definition.Prefix);
            existing.SetTitle(definition.Suffix);
            existing.SetSelector(definition.Fallback);
            // Clearing before adding replaces the items, so registering the same definition twice
            // does not accumulate them.
            existing.GetEntries().Clear();
            existing.GetEntries().AddRange(definition.cvsi());
            return;
        }
        // The entry keeps the name as given, while its key is the lower-cased form.
        StringTable3 entry = new StringTable3(definition.Name);
        ILayoutOwner newOwner;
        if (!ngp.dhnm(definition.CounterType, out newOwner))
        {
            throw new ArgumentException(StringTable5.Lookup(-844985126) + definition.CounterType);
        }
        entry.SetOwner(newOwner);
        entry.SetSubtitle(definition.Prefix);
        entry.SetTitle(definition.Suffix);
        entry.SetSelector(definition.Fallback);
        entry.GetEntries().AddRange(definition.cvsi());
        entry.SetResolver(this);
        _counters.Add(name, entry);
    }

    public IEnumerator<IPageInfo> GetEnumerator()
    {
        // Follows the dictionary's order; adding a counter during enumeration, including through
        // the indexer, makes the enumerator throw.
        return _counters.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

// Namespace node of an element; prefix and namespace come from the owning element and are read-only.
[Scriptable]
[DomName("XPathNamespace")]
internal sealed class XPathNamespaceNode : Node3, IAttrNode
{
    private Element6 _ownerElement;

    /// <summary>
    /// The owner element is dereferenced here, so it must not be null.
    /// </summary>
    internal XPathNamespaceNode(Element6 ownerElement) : base(ownerElement.OwnerDocument)
    {
        OwnerElement = ownerElement;
    }

    public Element6 OwnerElement
    {
        get { return _ownerElement; }
        private set { _ownerElement = value; }
    }

    public override string NodeName
    {
        get { return StringTable5.Lookup(-844912779); }
    }

    public override string Prefix
    {
        get { return OwnerElement.Prefix; }
        // Setting always throws through the error helper; the prefix is only ever read from the
        // owner element.
        set { ErrorHelper.ThrowErrorCode7(); }
    }

    public override string LocalName
    {
        // As with XPath namespace nodes, the local name is the prefix being bound.
        get { return OwnerElement.Prefix; }
    }

    public override ushort NodeType
    {
        // 13 is the XPath namespace node type, outside the DOM's own range of 1 to 12.
        get { return 13; }
    }

    public override string NamespaceURI
    {
        get { return OwnerElement.NamespaceURI; }
    }

    public override string NodeValue
    {
        // Read from the owner element on each access, so it follows later changes to that element.
        get { return OwnerElement.NamespaceURI; }
        set { ErrorHelper.ThrowErrorCode7(); }
    }
}

internal sealed class TokenCodeTable : abdv
{
    /// <summary>
    /// Maps five table strings to codes 1 to 5; Add throws if two lookups return the same string.
    /// </summary>
    private static readonly Dictionary<string, ushort> _tokenCodes;

    static TokenCodeTable()
    {
        _tokenCodes = new Dictionary<string, ushort>();
        _tokenCodes.Add(StringTable5.Lookup(-844915193), 1);
        _tokenCodes.Add(StringTable5.Lookup(-844717856), 2);
        _tokenCodes.Add(StringTable5.Lookup(-844915192), 3);
        _tokenCodes.Add(StringTable5.Lookup(-844915175), 4);
        _tokenCodes.Add(StringTable5.Lookup(-844867830), 5);
    }

    protected override Dictionary<string, ushort> TokenCodes()
    {
        // Returns the shared dictionary itself, not a copy.
        return _tokenCodes;
    }
}

internal sealed class IndexOperand2 : ValueBase3
{
    /// <summary>
    /// -1 means no index has been parsed or set, and Write emits nothing in that state.
    /// </summary>
    private int _index = -1;

    public IndexOperand2()
    {
    }

    public override string SourceName()
    {
        return StringTable5.Lookup(-844201092);
    }

    public int Index()
    {
        return _index;
    }

    public void SetIndex(int index)
    {
        _index = index;
    }

    // The number sits between a two-character opening and a one-character closing.
    public override int ParseValue(string text)
    {
        // For a five-character text such as "xy12z", Substring(2, 2) gives "12" and the index
        // becomes 12; a three-character text gives "" and 0, and a text shorter than three
        // characters makes Substring throw.
        string number = text.Substring(2, text.Length - 1 - 2);
        if (number.Length == 0)
        {
            _index = 0;
        }
        else
        {
            // Non-numeric content or a value outside the int range makes int.Parse throw, leaving
            // the previous index in place.
            _index = int.Parse(number);
        }
        // Returns 0 on every successful parse.
        return 0;
    }

    // Only indexes in the range 0..32767 are written.
    public override void Write(RenderContext2 context)
    {
        // The lower bound skips the unset value -1, and the upper bound keeps the index within a
        // signed 16-bit range.
        if (_index > -1 && _index < 32768)
        {
            context.__n44a1b102c91f815ae024bc8d().__na17401bd4b96c79f1485cf8b(_index);
        }
    }

    public override string ToString()
    {
        // A table template has one placeholder replaced by the index, and the base class's bmms
        // text is put in front.
        string text = ValueBase3.bmms + StringTable5.Lookup(-844201214).Replace(StringTable5.Lookup(-844751025), _index.ToString());
        // When the inherited accessor returns an object, its string form is appended; the accessor
        // is called twice.
        if (__n5514c7aa17a58222ba8d7ef4() != null)
        {
            text += __n5514c7aa17a58222ba8d7ef4().ToString();
        }
        return text;
    }
}

// Blends two weighted vectors; the result keeps the second weight.
internal sealed class AccumulatorMath : MatrixTransformBase
{
    /// <summary>
    /// Each coordinate is weighted and summed: (1, 2, 3, weight 2) and (4, 5, 6, weight 0.5) give x
    /// = 2 + 2 = 4, y = 4 + 2.5 = 6.5, z = 6 + 3 = 9 and weight 0.5.
    /// </summary>
    public override void __n7102807eefa71fabad004834(float x1, float y1, float z1, float weight1, float x2, float y2, float z2, float weight2, out float x, out float y, out float z, out float weight)
    {
        Func<float, float, float> add = (left, right) => left + right;
        x = add(x1 * weight1, x2 * weight2);
        y = add(y1 * weight1, y2 * weight2);
        z = add(z1 * weight1, z2 * weight2);
        weight = weight2;
    }

    public override Vector4 __n7102807eefa71fabad004834(Vector4 first, Vector4 second)
    {
        float firstWeight = first.W;
        float secondWeight = second.W;
        // Same rule as the scalar overload: the three coordinates are scaled by their own W, and
        // the result's W is the second vector's W.
        Vector3 firstPart = new Vector3(first.gzol, first.Y, first.gzon) * firstWeight;
        Vector3 secondPart = new Vector3(second.gzol, second.Y, second.gzon) * secondWeight;
        return new Vector4(firstPart + secondPart, secondWeight);
    }
}

internal sealed class SourceCollection : IStyleCatalog
{
    private TabStopProperties[] _sources;

    public SourceCollection(TabStopProperties[] sources)
    {
        _sources = sources;
    }

    public NameValuePair2[] GetSheets()
    {
        // Allocates a new empty array on each call.
        return new NameValuePair2[0];
    }

    public ChildNode2[] GetRules()
    {
        // Produces one rule per source, in array order, each under the same table name; a null
        // source array makes the loop throw.
        List<ChildNode2> rules = new List<ChildNode2>();
        foreach (TabStopProperties source in _sources)
        {
            rules.Add(new ChildNode2(StringTable5.Lookup(-844725646), source));
        }
        return rules.ToArray();
    }
}

internal static class ModeConverter3
{
    /// <summary>
    /// Values 0 to 3 map to table names and 4 maps to null; any other value throws
    /// ArgumentException.
    /// </summary>
    public static string ToWireName(HeaderFooterBlock.hfc mode)
    {
        switch (mode)
        {
            case (HeaderFooterBlock.hfc)0:
                return StringTable5.Lookup(-844751866);
            case (HeaderFooterBlock.hfc)1:
                return StringTable5.Lookup(-844740210);
            case (HeaderFooterBlock.hfc)2:
                return StringTable5.Lookup(-845095562);
            case (HeaderFooterBlock.hfc)3:
                return StringTable5.Lookup(-845095556);
            case (HeaderFooterBlock.hfc)4:
                return null;
        }
        throw new ArgumentException(StringTable5.Lookup(-845015779));
    }

    public static bool TryParseExact(string text, out HeaderFooterBlock.hfc mode)
    {
        if (text == StringTable5.Lookup(-844751866))
        {
            mode = (HeaderFooterBlock.hfc)0;
            return true;
        }
        if (text == StringTable5.Lookup(-844740210))
        {
            mode = (HeaderFooterBlock.hfc)1;
            return true;
        }
        if (text == StringTable5.Lookup(-845095562))
        {
            mode = (HeaderFooterBlock.hfc)2;
            return true;
        }
        if (text == StringTable5.Lookup(-845095556))
        {
            mode = (HeaderFooterBlock.hfc)3;
            return true;
        }
        // Besides the four names ToWireName emits, a fifth table string selects value 4.
        if (text == StringTable5.Lookup(-844714411))
        {
            mode = (HeaderFooterBlock.hfc)4;
            return true;
        }
        // On failure the mode is set to 0, so callers must check the return value, not the mode.
        mode = (HeaderFooterBlock.hfc)0;
        return false;
    }

    public static bool TryParse(string text, out HeaderFooterBlock.hfc mode)
    {
        // The input is lower-cased with the current culture before comparing, so null text throws;
        // only lower-case table strings can match.
        string lower = text.ToLower();
        if (lower == StringTable5.Lookup(-844751866))
        {
            mode = (HeaderFooterBlock.hfc)0;
            return true;
        }
        if (lower == StringTable5.Lookup(-844740210))
        {
            mode = (HeaderFooterBlock.hfc)1;
            return true;
        }
        if (lower == StringTable5.Lookup(-845095562))
        {
            mode = (HeaderFooterBlock.hfc)2;
            return true;
        }
        if (lower == StringTable5.Lookup(-845095556))
        {
            mode = (HeaderFooterBlock.hfc)3;
            return true;
        }
        if (lower == StringTable5.Lookup(-844714411))
        {
            mode = (HeaderFooterBlock.hfc)4;
            return true;
        }
        mode = (HeaderFooterBlock.hfc)0;
        return false;
    }
}

internal static class KindConverter4
{
    public static string ToLabel(yax.yay kind)
    {
        switch (kind)
        {
            case (yax.yay)0:
                return StringTable5.Lookup(-845107814);
            case (yax.yay)1:
                return StringTable5.Lookup(-845107800);
            case (yax.yay)2:
                return StringTable5.Lookup(-845107641);
        }
        // Only values 0 to 2 have labels; anything else throws.
        throw new ArgumentException(StringTable5.Lookup(-845015779));
    }

    public static bool TryParseExact(string text, out yax.yay kind)
    {
        if (text == StringTable5.Lookup(-845107814))
        {
            kind = (yax.yay)0;
            return true;
        }
        if (text == StringTable5.Lookup(-845107800))
        {
            kind = (yax.yay)1;
            return true;
        }
        if (text == StringTable5.Lookup(-845107641))
        {
            kind = (yax.yay)2;
            return true;
        }
        kind = (yax.yay)0;
        return false;
    }

    public static bool TryParse(string text, out yax.yay kind)
    {
        string lower = text.ToLower();
        // For values 0 and 2 this case-insensitive form compares against different table entries
        // than ToLabel and TryParseExact; only value 1 shares its entry with them.
        if (lower == StringTable5.Lookup(-845107632))
        {
            kind = (yax.yay)0;
            return true;
        }
        if (lower == StringTable5.Lookup(-845107800))
        {
            kind = (yax.yay)1;
            return true;
        }
        if (lower == StringTable5.Lookup(-845107602))
        {
            kind = (yax.yay)2;
            return true;
        }
        kind = (yax.yay)0;
        return false;
    }
}

// A boolean value stored as "1" or "0" in text form.
internal sealed partial class BooleanState : ConverterBase4
{
    public BooleanState(bool value)
    {
        fpeh(value);
    }

    public override bool ApplyText(string text)
    {
        // Any integer other than 1, including 0 and negatives, becomes false, and non-numeric text
        // makes int.Parse throw.
        bool value = int.Parse(text) == 1;
        // The return value reports whether the stored value actually changed.
        if ((bool)fpeg() != value)
        {
            fpeh(value);
            return true;
        }
        return false;
    }

    public override string ToText()
    {
        // The invariant culture makes the output exactly "1" or "0".
        return ((bool)fpeg() ? 1 : 0).ToString(CultureInfo.InvariantCulture);
    }

    protected override ConverterBase4 CreateCopy()
    {
        BooleanState copy = new BooleanState();
        // The stored value is copied into the new instance through the same setter used everywhere
        // else.
        copy.fpeh(fpeg());
        return copy;
    }
}

internal sealed class NodeWalker
{
    public static IFlowNode ResolveNode(PdfObject node)
    {
        // The same test decides which nodes CollectNodes puts in the queue.
        if (node.__na9ba3e4f7fefeb85a82d1be0())
        {
            return node.__nbad25f458777881a9093bb20();
        }
        return node.__n0381571341fd1b84c8c08ce7();
    }

    public static PdfObject UnwrapContainer(PdfObject node)
    {
        if (node is IFlowNode)
        {
            return node.__nbad25f458777881a9093bb20().GetNext();
        }
        return node;
    }

    public static bool IsSatisfied(IEditState state)
    {
        // True only when the state is not enabled and is locked.
        if (state.IsEnabled())
        {
            return false;
        }
        return state.IsLocked();
    }

    public static Queue<PdfObject> CollectNodes(PdfObject root)
    {
        if (root == null)
        {
            // Only the root is checked here; the recursion checks each node it reaches.
            throw new ArgumentNullException(StringTable5.Lookup(-844125769));
        }
        // The queue keeps discovery order and doubles as the visited set.
        Queue<PdfObject> nodes = new Queue<PdfObject>();
        CollectNodes(root, nodes);
        return nodes;
    }

    private static void CollectNodes(PdfObject node, Queue<PdfObject> nodes)
    {
        if (node == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844125764));
        }
        // The container is worked out before the node itself is considered for the queue.
        PdfObject container = UnwrapContainer(node);
        if (node.__na9ba3e4f7fefeb85a82d1be0())
        {
            // Queue.Contains is a linear scan, so each check costs time proportional to the queue
            // length.
            if (!nodes.Contains(node))
            {
                nodes.Enqueue(node);
            }
        }
        if (container != null)
        {
            // Two container shapes are walked: keyed collections in the order of their keys, and
            // sequences in their own order; any other container has no children to visit.
            if (container.__nc2b89bead005e8517b410044() || container.__neb5661315b71fd96414900ec())
            {
                INamedNodeCollection children = container.__n60ce7a6f460d0f6727ed136b();
                foreach (string key in children.Keys())
                {
                    VisitChild(children.Get(key), nodes);
                }
            }
            else if (container.__n5a785295b18b9d9dc573f12f())
            {
                foreach (PdfObject child in container.__n11a3872c28fcfe6b207b95d2())
                {
                    VisitChild(child, nodes);
                }
            }
        }
    }

    private static void VisitChild(PdfObject node, Queue<PdfObject> nodes)
    {
        // Only children that pass this test are followed, so the walk descends through these nodes
        // and skips all others.
        if (node.__na9ba3e4f7fefeb85a82d1be0())
        {
            IFlowNode target = node.__nbad25f458777881a9093bb20();
            // A target already in the queue is not walked again, and recursion depth grows with
            // the length of a reference chain.
            if (!nodes.Contains((PdfObject)target))
            {
                CollectNodes((PdfObject)target, nodes);
            }
        }
    }
}
