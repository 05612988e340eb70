/*
 * Holds several unrelated helpers for the DraneZo document pipeline: a power-of-two ring buffer
 * with indexed insertion, the alternateContent query key, a resource handler that lets a user
 * loading strategy supply resource bytes, font-size resolution that zeroes table-part sizes, unit
 * value parsing, a rule builder that groups query results by context node, and an
 * attribute-equality filter. The types share no state. The ring buffer is the most involved:
 * Insert relies on ComputeInsertShift to pick the shorter of two block moves and to adjust the
 * head and tail indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Queue over a circular array whose head and tail both move downward through the indexes and wrap
/// by masking; items leave from the head, and enumeration also walks downward from the head.
/// </summary>
internal sealed class RingBuffer<T>: IEnumerable<T>
{
    private T[] m_data;
    private int m_head;
    private int m_tail;
    /// <summary>
    /// Holds the element count; head and tail coincide both when empty and when full, so only this
    /// count tells the two apart.
    /// </summary>
    private int m_tailIndex;  // distinguish empty from full queue
    /// <summary>
    /// Capacity minus one; because the capacity is a power of two, "&amp; m_mask" is the same as
    /// modulo capacity, even for -1.
    /// </summary>
    private int m_mask;
    public RingBuffer(int capacity)
    {
        if (capacity <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(capacity), "deq capacity must be greater than zero.");
        }
        if (!IntExtensions.IsPowerOfTwo(capacity))
        {
            throw new ArgumentException("deq capacity must be a power of 2.", nameof(capacity));
        }
        m_data = new T[capacity];
        // Both indexes start mid-array so that early inserts on either side do not need to wrap.
        m_head = capacity / 2;
        m_tail = capacity / 2;
        m_mask = capacity - 1;
    }
    internal int GetCount()
    {
        return m_tailIndex;
    }
    internal int GetCapacity()
    {
        return m_data.Length;
    }
    public void PushHead(T item)
    {
        // Grows first when full, so the write below never overwrites the head element.
        EnsureCapacity();
        // put the element at the tail.
        m_data[m_tail] = item;

        // move the tail index back one element.
        m_tail = (m_tail - 1) & m_mask;
        m_tailIndex++;
    }
    public T PopHead()
    {
        if (m_tailIndex == 0)
        {
            throw new InvalidOperationException("No elements.");
        }

        var ret = m_data[m_head];

        // move the head back one element in the array
        m_head = (m_head - 1) & m_mask;
        m_tailIndex--;

        return ret;
    }
    /// <summary>
    /// Places item so it becomes the targetIndex-th element counted from the head; index 0 puts it
    /// before the current head and index equal to the count appends it after the last element.
    /// </summary>
    public void Insert(int targetIndex, T item)
    {
        if (targetIndex > m_tailIndex)
        {
            throw new InvalidOperationException("No such element.");
        }

        EnsureCapacity();

        int from, src, dest, DistToMove;

        // The argument order is crossed: m_head binds to the parameter named tail and m_tail to
        // the one named head, so both indexes may be moved inside.
        ComputeInsertShift(m_mask, m_tailIndex, targetIndex, ref m_head, ref m_tail, out from, out src, out dest, out DistToMove);

        if (DistToMove != 0)
        {
            // do the physical memory move (woohoo!)
            System.Array.Copy(m_data, src, m_data, src + dest, DistToMove);
        }

        // put the element in the hole
        m_data[from] = item;

        m_tailIndex++;
    }
    /// <summary>
    /// Doubles the array only when count equals capacity, keeping the downward order from the head
    /// unchanged.
    /// </summary>
    private void EnsureCapacity()
    {
        var capacity = m_data.Length;
        if (m_tailIndex == capacity)
        {
            var newBuffer = new T[capacity * 2];
            // copy the elements up to and including the head.
            var elementsInFront = m_head + 1;
            if (elementsInFront > 0)
            {
                System.Array.Copy(m_data, 0, newBuffer, 0, elementsInFront);
            }

            // Example with capacity 4, head 2 and tail 2: tail becomes 6, slots 0..2 stay in place
            // and old slot 3 goes to slot 7, so walking down from 2 and wrapping at the new mask 7
            // keeps the order.
            m_tail += capacity;


            // copy the remaining elements behind the moved tail.  This may copy nothing.
            var elementsInBack = capacity - elementsInFront;
            if (elementsInBack > 0)
            {
                System.Array.Copy(m_data, m_head + 1, newBuffer, m_tail + 1, elementsInBack);
            }


            // this is now the backing array.
            m_data = newBuffer;
            // For a power-of-two mask m, 2m+1 is the mask for the doubled capacity, e.g. 3 becomes
            // 7.
            m_mask = (m_mask * 2) + 1;
        }
    }
    /// <summary>
    /// Within this method, tail is the buffer's head index and head is its tail index (see Insert),
    /// and from is the array slot that will receive the new item.
    /// </summary>
    public static void ComputeInsertShift(int mask, int tailIndex, int targetIndex, ref int tail, ref int head,
                               out int from, out int src, out int dest, out int DistToMove)
    {
        if (targetIndex == 0)
        {
            // Inserting at index 0 just moves the head index up one slot and uses that slot, with
            // no copying.
            tail = tail + 1 & mask;
            from = tail;
            src = 0;
            dest = 0;
            DistToMove = 0;
        }
        else
        {
            // The slot currently holding element targetIndex, counting downward from the head.
            from = tail - targetIndex & mask;
            if (targetIndex == tailIndex)
            {
                // move the front to one position up (back in the deque)
                head = head - 1 & mask;
                src = 0;
                dest = 0;
                DistToMove = 0;
            }
            else
            {
                // decide which move is the shortest distance.
                var tailDist = (tail + 1 & mask) >= from ? tail - from : int.MaxValue;
                var frontDist = head <= from ? from - head : int.MaxValue;

                // choose to move up the deque (down in the array) for the fewest number of moves.
                if (tailDist <= frontDist)
                {
                    // Example with capacity 8, head 4, three elements at 4,3,2 and targetIndex 1:
                    // from is 3, tailDist 1 and frontDist 2, so slot 4 is copied to 5, the head
                    // becomes 5 and the item goes into slot 4.
                    from++;
                    tail++;
                    src = from;
                    dest = 1;
                    DistToMove = tailDist;
                    return;
                }
                else
                {
                    // choose to move down the deque (up in the array) for fewest moves.
                    src = head + 1;
                    dest = -1;
                    DistToMove = frontDist;
                    head = head - 1 & mask;
                }
            }
        }
    }
    /// <summary>
    /// Yields GetCount() items starting at the head and stepping down with wrap, i.e. in the order
    /// PopHead would return them.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
        var i = m_head;
        for (var i1 = 0; i1 < GetCount(); i1++)
        {
            var item = m_data[i];
            yield return item;

            i = i - 1 & m_mask;
        }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
[Serializable]
internal sealed class SerializableFault : DescriptorBase3
{
    public override string Message()
    {
        return "Bitmask search patterns cannot be empty";
    }
}
/// <summary>
/// Key for an alternateContent query holding two strings; equality, hashing and display all use
/// both of them in the same order.
/// </summary>
internal sealed class CompositeKey4: QueryFactory
{
    public readonly string PrimaryKey;
    public readonly string SecondaryKey;
    public CompositeKey4(string text, string href) : base(3)
    {
        PrimaryKey = text;
        SecondaryKey = href;
    }
    public override DynamicArray<object> GetArguments()
    {
        return new DynamicArray<object>(new object[]
        {
                PrimaryKey,
                SecondaryKey
        });
    }
    public override string GetTypeName()
    {
        return "alternateContent";
    }
    public override int GetHashCode()
    {
        // Hashes the same leading 3 that is passed to the base constructor together with both
        // keys, so equal objects under Equals produce equal hashes.
        return Signature2.ComputeHash(3, new object[] { PrimaryKey, SecondaryKey });
    }
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        var item = obj as CompositeKey4;
        if (item == null)
        {
            return false;
        }

        if (!TypeHelper.AreEqual<object>(PrimaryKey, item.PrimaryKey))
        {
            return false;
        }
        if (!TypeHelper.AreEqual<object>(SecondaryKey, item.SecondaryKey))
        {
            return false;
        }

        return true;
    }
    public override string GetDisplayName()
    {
        // Produces the call form of alternateContent with both keys as arguments.
        return Signature2.FormatCall("alternateContent", new object[] {PrimaryKey,SecondaryKey });
    }
}
/// <summary>
/// Request handler that lets a configured loading strategy supply the bytes for a URL before the
/// request is passed on through Dispatch.
/// </summary>
internal sealed class CredentialResourceHandler: BindingHost
{
    private System.Net.ICredentials credentials;
    private DraneZo.LoadOptions.ResourceLoadingStrategy loadingStrategy;
    internal CredentialResourceHandler(System.Net.ICredentials credentials)
    {
        SetCredentials(credentials);
    }
    internal System.Net.ICredentials GetCredentials()
    {
        return credentials;
    }
    internal void SetCredentials(System.Net.ICredentials value)
    {
        credentials = value;
    }
    internal DraneZo.LoadOptions.ResourceLoadingStrategy GetLoadingStrategy()
    {
        return loadingStrategy;
    }
    internal void SetLoadingStrategy(DraneZo.LoadOptions.ResourceLoadingStrategy value)
    {
        loadingStrategy = value;
    }
    /// <summary>
    /// An empty href returns without dispatching; no strategy, a null result or a cancelled load
    /// dispatch the request unchanged; otherwise the supplied bytes become an OK response before
    /// dispatch.
    /// </summary>
    public override void Accept(RequestContext2 eit)
    {
        if (eit.GetRequest().GetUrl().Href == "")
        {
            return;
        }

        if (GetLoadingStrategy() == null)
        {
            Dispatch(eit);
            return;
        }

        var result = GetLoadingStrategy()(eit.GetRequest().GetUrl().Href);

        if (result == null)
        {
            Dispatch(eit);
            return;
        }

        if (result.ExceptionOfLoadingIfAny != null)
        {
            // An exception reported by the strategy is rethrown as is rather than being wrapped.
            throw result.ExceptionOfLoadingIfAny;
        }

        // Missing data is treated as an error unless LoadingCancelled is also set.
        if (result.Data == null && !result.LoadingCancelled)
        {
            throw new DraneZo.PdfException("Resource handling strategy sand resource, but did not prvoide data for it.");
        }

        // Checked after the data test, so a cancelled result with null data dispatches instead of
        // throwing.
        if (result.LoadingCancelled)
        {
            Dispatch(eit);
            return;
        }

        var response = new ResponseWrapper(System.Net.HttpStatusCode.OK);
        response.SetContent(new ByteContent(result.Data));
        eit.SetResponse(response);
        // A MIME type given by the strategy wins; otherwise the type is derived from the extension
        // of the URL, e.g. ".png" from an href ending in that extension.
        eit.GetResponse().GetData().GetHeaders().SetContentType((MediaType)(result.MIMETypeIfKnown ?? (string)MediaType.FromFilePath(System.IO.Path.GetExtension(eit.GetRequest().GetUrl().Href))));
        Dispatch(eit);
    }
}
/// <summary>
/// Definition of the non-inherited font-size property, including its keyword registry and how its
/// value is resolved.
/// </summary>
internal sealed class CssPropertyDefinition : ResolverBase4
{
    static CssPropertyDefinition()
    {
        keywordRegistry = new Registry2<CssValue3>();
        keywordRegistry.Register("Invalid {0} property value: {1}", ValueCatalog.Palette.InvalidValue);
    }
    [SpecialName]
    public override string GetKeyName()
    {
        return "font-size";
    }
    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FontSize;
    }
    [SpecialName]
    public override bool IsInherited()
    {
        return false;
    }
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }
    public override Registry2<CssValue3> GetKeywordRegistry()
    {
        return keywordRegistry;
    }
    public override CssValue3 ResolveValue(Element6 styleDeclaration, StyleEngine actualValue, TextBoundary context, CssStyleDeclaration nextFontMetrics, CssValue3 currentValue, int pseudoElement)
    {
        // Reads the element's computed display value first, because table-part elements are
        // handled separately below.
        CssValue3 declaredValue = actualValue.ComputeValue(styleDeclaration, context, actualValue.GetPropertyIndex(ValueKind2.Display));
        // Any display other than the seven listed table parts resolves normally; those table parts
        // always get a zero length of unit 5.
        if (declaredValue != ValueCatalog.Palette.TableRowGroup && declaredValue != ValueCatalog.Palette.TableHeaderGroup && declaredValue != ValueCatalog.Palette.TableFooterGroup && declaredValue != ValueCatalog.Palette.TableRow && declaredValue != ValueCatalog.Palette.TableCell && declaredValue != ValueCatalog.Palette.TableColumnGroup && declaredValue != ValueCatalog.Palette.TableColumn)
        {
            NodeState parentStyle = nextFontMetrics.FindEntryById(pseudoElement);
            // When no selected entry exists for this pseudo-element, the size falls back to a
            // default chosen by the font family.
            if (parentStyle == null || !parentStyle.IsSelected())
            {
                // A monospace font family selects the fixed-width default size; any other family
                // uses the general default size.
                ValueKind2 pDefaultFontSize = (nextFontMetrics.GetValueByKey(ValueKind2.FontFamily) == ValueCatalog.Palette.Monospace) ? ValueKind2.DefaultFixedFontSize : ValueKind2.DefaultFontSize;
                return actualValue.ComputeValue(styleDeclaration, context, actualValue.GetPropertyIndex(pDefaultFontSize));
            }
            return base.ResolveValue(styleDeclaration, actualValue, context, nextFontMetrics, currentValue, pseudoElement);
        }
        else
        {
            return new CssLength3(0f, 5);
        }
    }
    private static Registry2<CssValue3> keywordRegistry;
}
/// <summary>
/// Number paired with a unit code; CSSText appends that unit's name to the formatted number.
/// </summary>
internal sealed class NumericUnitValue : NotSupportedWriter
{
    private float number;
    private ushort unitType;
    internal NumericUnitValue(float p, ushort unitType) : base(18)
    {
        number = p;
        this.unitType = unitType;
    }
    /// <summary>
    /// Only codes 28, 29, 30 and 35 have names, so CSSText throws KeyNotFoundException from the
    /// dictionary indexer for any other unitType.
    /// </summary>
    protected static readonly System.Collections.Generic.Dictionary<int, string> UnitNames = new System.Collections.Generic.Dictionary<int, string>()
    {
        {
            28,
            "dpi"
        },
        {
            29,
            "dpcm"
        },
        {
            30,
            "dppx"
        },
        {
            35,
            "auto"
        }
    };
    public override string CSSText
    {
        get
        {
            // Formats with StyleEngine.FormatProvider rather than the current culture, e.g. 96
            // with unit 28 gives "96dpi".
            return number.ToString(StyleEngine.FormatProvider) + UnitNames[unitType];
        }
        set
        {
            ThrowHelper.ThrowError15();
        }
    }
    protected override bool IsEqualTo(CssValue3 pOther)
    {
        var val = pOther as NumericUnitValue;
        // Covers null and any value of another class, so the comparison below never sees a foreign
        // type.
        if (val is null)
        {
            return false;
        }
        if (ReferenceEquals(this, val))
        {
            return true;
        }
        // The value type, the number and the unit type are compared.
        return CSSValueType.Equals(val.CSSValueType) && number.Equals(val.number) && unitType == val.unitType;
    }
}
/// <summary>
/// Maps a measurement's type code to a length object carrying the matching unit code.
/// </summary>
internal abstract class ValueParserBase : PropertyHandlerBase
{
    public override CssValue3 ComputeValue(IMeasurement lu, StyleEngine resolver)
    {
        // Code 13 is the only integer case and is read with GetInt32; the other length codes read
        // a float, e.g. code 15 with 2.5 gives CssLength3(2.5, 3).
        switch (lu.GetInt16())
        {
            case 13:
                return new CssLength(lu.GetInt32(), 1);

            case 14:
                return new CssLength3(lu.GetSingle(), 1);

            case 15:
                return new CssLength3(lu.GetSingle(), 3);

            case 16:
                return new CssLength3(lu.GetSingle(), 4);

            case 17:
                return new CssLength3(lu.GetSingle(), 5);

            case 18:
                return new CssLength3(lu.GetSingle(), 8);

            case 19:
                return new CssLength3(lu.GetSingle(), 6);

            case 20:
                return new CssLength3(lu.GetSingle(), 7);

            case 21:
                return new CssLength3(lu.GetSingle(), 9);

            case 22:
                return new CssLength3(lu.GetSingle(), 10);

            case 23:
                return new CssLength3(lu.GetSingle(), 2);

            case 48:
                return new CssLength3(lu.GetSingle(), 19);

            case 49:
                return new CssLength3(lu.GetSingle(), 20);

            case 52:
                return new CssLength3(lu.GetSingle(), 31);

            case 53:
                return new CssLength3(lu.GetSingle(), 32);

            case 54:
                return new CssLength3(lu.GetSingle(), 33);

            case 55:
                return new CssLength3(lu.GetSingle(), 34);

            case 66:
                // Code 66 is delegated in full to CssValue2.ParseValue.
                return CssValue2.ParseValue(lu);
        }

        // Any code not listed raises the error built by CharUtils.InvalidValue.
        throw CharUtils.InvalidValue(lu.GetInt16());
    }
    /// <summary>
    /// Returns null unless the part is code 13 or 14, so callers can test whether this kind of
    /// value was given.
    /// </summary>
    protected CssValue3 ParseOptionalValue(IMeasurement firstPart, StyleEngine resolver)
    {
        if (firstPart.GetInt16() != 14 && firstPart.GetInt16() != 13)
        {
            return null;
        }

        // A nonzero number is rejected while the document phase is 0; zero is accepted in every
        // phase.
        if (firstPart.GetSingle() != 0 && Accessors.GetPhase(resolver.GetDocument()) == 0)
        {
            throw CharUtils.DuplicateName(firstPart.ToString());
        }

        // Code 14 keeps the float and code 13 the integer, and both get unit 5.
        return firstPart.GetInt16() != 14
             ? new CssLength(firstPart.GetInt32(), 5)
             : new CssLength3(firstPart.GetSingle(), 5);
    }
}
/// <summary>
/// Groups the results of processing providers found under a set of root nodes by the node each
/// result belongs to.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Family)]
internal sealed class RuleSetBuilder
{
    private readonly List<TreeNode6> nodes;
    private readonly ItemFilter store;
    internal RuleSetBuilder(IList<IIdentityProvider> pNodes, ConfigBuilder pDocumentValidator)
    {
        // Every node must be a TreeNode6, otherwise the cast throws while the list is built.
        nodes = pNodes.Select(a => (TreeNode6)a).ToList();
        List<string> documentErrors = pDocumentValidator.GetValidationErrors();
        if (documentErrors.Any())
            throw new ArgumentException($"Document has the following errors: {string.Join(";", documentErrors.ToArray())}", nameof(pDocumentValidator));
        store = pDocumentValidator.GetStore();
    }
    /// <summary>
    /// Creates a builder, lets the action configure it and returns it.
    /// </summary>
    private static ConfigBuilder CreateBuilder(Action<ConfigBuilder> action)
    {
        var builder = new ConfigBuilder();
        action(builder);
        return builder;
    }
    /// <summary>
    /// Walks the tree depth-first; a provider node is added if it matches and its children are
    /// never visited, while a non-matching NamedItemSet cuts off its whole subtree.
    /// </summary>
    private List<ProviderBase3> CollectProviders(TreeNode6 pOwnerNode, MatchFilter pValidator)
    {
        var list = new List<ProviderBase3>();
        if (pOwnerNode is ProviderBase3 spProcessingInstruction)
        {
            if (pValidator.Matches(spProcessingInstruction))
                list.Add(spProcessingInstruction);
        }
        else
        {
            if (pOwnerNode is NamedItemSet elem && !pValidator.Matches(elem))
            {
                return list;
            }
            foreach (var child in pOwnerNode.GetChildren())
            {
                list.AddRange(CollectProviders(child, pValidator));
            }
        }
        return list;
    }
    public Document3 BuildRules(Document8 pComponent)
    {
        var validator = new MatchFilter(store);
        TreeNode6 i;

        var list = new List<ProviderBase3>();
        foreach (var node in nodes)
        {
            i = node;
            list.AddRange(CollectProviders(i, validator));
        }
        var list4 = new List<EncodingSource>();
        // All style rule collectors are handled together by one CompositeRuleCollector; every
        // other provider is queried on its own.
        List<ProviderBase3> list5 = list.FindAll(pi => pi is StyleRuleCollector);
        if (list5.Count<ProviderBase3>() > 0)
        {
            list4.AddRange(new CompositeRuleCollector(list5.Select(pi => (StyleRuleCollector)pi).ToList()).Collect(pComponent));
        }
        foreach (ProviderBase3 pi2 in list.FindAll(pi => !(pi is StyleRuleCollector)))
        {
            var item = new SourceQuery(pi2);
            list4.AddRange(item.Query(pComponent));
        }
        var list6 = new List<TreeNode6>();
        // Keys are the distinct contexts in order of first appearance, followed by each provider
        // that has no context.
        list6.AddRange(from pi in list
                       where pi.GetContext() != null
                       group pi by pi.GetContext() into g
                       select g.Key);
        list6.AddRange(from pi in list
                       where pi.GetContext() == null
                       select pi);
        var dictionary = new Dictionary<IIdentityProvider, List<EncodingSource>>();
        foreach (var item2 in list6)
        {
            var group3 = list4.FindAll(a =>
            {
                // A result is filed under its provider's context when there is one, otherwise
                // under the provider itself, mirroring how the keys were built.
                IIdentityProvider target = (((ProviderBase3)a.GetBody()).GetContext() != null) ? ((ProviderBase3)a.GetBody()).GetContext() : a.GetBody();
                return target.Equals(item2);
            });
            // If a key appears twice, the matching results are appended again rather than
            // replacing the earlier list.
            if (dictionary.ContainsKey((IIdentityProvider)item2))
            {
                dictionary[(IIdentityProvider)item2].AddRange(group3);
            }
            else
            {
                dictionary.Add((IIdentityProvider)item2, group3);
            }
        }
        // Each key becomes one ResultFilter with its results, in dictionary enumeration order.
        return new Document3(dictionary.Select(a => new ResultFilter(a.Key, a.Value)).ToList());
    }
}
internal static class SequenceExtensions2
{
    /// <summary>
    /// Copies the array into a new GrowableList.
    /// </summary>
    public static GrowableList<T> ToCollection<T>(ReadOnlyArray<T> node) where T : ElementBase
    {
        return new GrowableList<T>(node.ToArray());
    }
    /// <summary>
    /// Appends the children in enumeration order using the struct enumerator, which the using block
    /// disposes afterwards.
    /// </summary>
    public static void AddAll<T>(this GrowableList<T> receiver, ReadOnlyArray<T> children) where T : ElementBase
    {
        T node;
        using (ReadOnlyArray<T>.Enumerator2 enumerator = children.GetStructEnumerator())
        {
            while (enumerator.MoveNext())
            {
                node = enumerator.Current;

                receiver.Add(node);
            }
        }
    }
}
/// <summary>
/// Matches element nodes whose named attribute exactly equals the given value.
/// </summary>
internal sealed class AttributeValueFilter : BoolExpression<ScopeContext2>
{
    private readonly string attributeName;

    private readonly string attributeValue;

    public AttributeValueFilter(string pName, string pValue)
    {
        attributeName = pName;
        attributeValue = pValue;
    }

    public override bool Evaluate222(ScopeContext2 pNode)
    {
        // Only node type 1 is cast to Element6; every other node type fails the filter.
        if (pNode.GetEmitter().NodeType == 1)
        {
            string text = ((Element6)pNode.GetEmitter()).GetAttribute(attributeName);
            if (text == null)
            {
                return false;
            }
            // Ordinal, case-sensitive comparison, so "Red" does not match "red"; a missing
            // attribute never matches.
            return string.Equals(text, attributeValue);
        }
        return false;
    }
}
