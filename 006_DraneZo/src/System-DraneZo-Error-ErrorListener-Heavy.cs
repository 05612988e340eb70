/*
 * Collects several small pieces of a style and selector engine. A formula keeps its number as text
 * and parses it again with a culture parser on every evaluation. A namespace filter hands out its
 * node filters only for elements in one namespace. A selector node records its kind, combinator,
 * subkind and operands, and can render itself back to selector text. A property descriptor
 * computes a list value by walking a chain of measurements, and two small classes fill in
 * base-class members with fixed values or empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

/// <summary>
/// Sealed ModelBase subclass; it keeps a message and a target and leaves both overridden hooks
/// empty.
/// </summary>
internal sealed class NamedVisitor : ModelBase
{
    /// <summary>
    /// Stores the message in the inherited eqwd field and the element in target, then sets isActive
    /// to true, so a new instance starts active.
    /// </summary>
    public NamedVisitor(
        string message,
        ReportElement schemaInfo)
    {
        this.eqwd = message;
        this.target = schemaInfo;
        this.isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement content)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}

/// <summary>
/// Holds a numeric expression as text and evaluates it on request.
/// </summary>
internal sealed class Formula
{
    /// <summary>
    /// Source text of the formula. After construction it is either the caller's text, a number
    /// formatted as text, or a fixed fallback string; it never changes afterwards.
    /// </summary>
    private readonly string _enumString;

    /// <summary>
    /// Formats the number in general format, so Evaluate parses the same value back from text
    /// rather than holding the double directly.
    /// </summary>
    internal Formula(double minValue) => this._enumString = ValueConverter5.FormatDoubleGeneral(minValue);

    internal Formula(string enumString)
    {
        // When UtilityHelpers.HasLength reports no length for the argument, a fixed decoded string
        // is stored instead, so later parsing always gets some stored text.
        if (!UtilityHelpers.HasLength(enumString))
            this._enumString = StringDecoder2.GetString(1580706923);
        else
            this._enumString = enumString;
    }

    /// <summary>
    /// Parses the stored text with the given culture parser on every call; nothing is cached, so
    /// the same formula can give different numbers for different cultures.
    /// </summary>
    internal double Evaluate(ILocaleNumberParser culture)
    {
        Formula _this = this;
        return NumberParser3.ParseDouble(_this._enumString, culture);
    }

    /// <summary>
    /// Evaluates with the same culture, then passes the parsed number through
    /// UnitConversion.AngleUnitsToDegrees and returns that converted value.
    /// </summary>
    internal double EvaluateRounded(ILocaleNumberParser culture)
    {
        return UnitConversion.AngleUnitsToDegrees(this.Evaluate(culture));
    }

    /// <summary>
    /// Returns the stored text unchanged, including the fallback string when the constructor
    /// received no text.
    /// </summary>
    internal string GetSource() => this._enumString;
}

/// <summary>
/// Keeps a list of node filters that apply only to elements of one namespace.
/// </summary>
internal sealed class NamespaceFilter
{
    /// <summary>
    /// Namespace URI this filter applies to; Filter compares it ordinally, so a difference in case
    /// counts as a different namespace.
    /// </summary>
    private readonly string _type;
    /// <summary>
    /// Filters in the order they were added; duplicates are kept, and a filter added twice is
    /// yielded twice when it matches.
    /// </summary>
    private readonly List<NodeFilterChain> _valrepr;

    /// <summary>
    /// Private so instances are made only through Create; the list always starts empty.
    /// </summary>
    private NamespaceFilter(string targetType)
    {
        this._valrepr = new List<NodeFilterChain>();
        this._type = targetType;
    }

    public static NamespaceFilter Create(string targetType) => new NamespaceFilter(targetType);

    /// <summary>
    /// Appends one filter and returns this same instance so calls chain, for example
    /// Create(ns).Add(a).Add(b) holds two filters in that order.
    /// </summary>
    public NamespaceFilter Add(NodeFilterChain userValue)
    {
        NamespaceFilter _this = this;
        _this._valrepr.Add(userValue);
        return this;
    }

    /// <summary>
    /// Returns the filters that match the specified element, or none when its namespace differs.
    /// </summary>
    public IEnumerable<NodeFilterChain> Filter(Element6 node)
    {
        // Ordinal string.Equals also treats two null values as equal, so a null namespace matches
        // only a filter created with a null type.
        if (!string.Equals(node.NamespaceURI, this._type, StringComparison.Ordinal))
            return Enumerable.Empty<NodeFilterChain>();
        // Where is lazy: Matches runs only when the result is enumerated, again on each
        // enumeration, and it sees filters added after this call.
        return this._valrepr.Where(filter => filter.Matches(node));
    }
}

/// <summary>
/// One part of a parsed selector. Kind decides which of the public fields are meaningful, and parts
/// are linked into a chain through Previous and Parent.
/// </summary>
internal sealed class SelectorNode
{
    /// <summary>
    /// Single storage slot shared by the three subkind enums. Whichever SetSubkind overload ran
    /// last wins, and each getter casts the number back without checking which enum wrote it.
    /// </summary>
    private int _primitiveValueType;
    public Combinator Modifiers;
    public NodeKind7 Kind;
    public SelectorNode Previous;
    public SelectorNode Parent;
    public QualifiedName Reference;
    public NullableText Name;
    public TokenSlice Value;
    public StepExpression Argument;
    public TokenSlice[] Values;
    public ElementList2 Context;

    /// <summary>
    /// Links next below this node: next gets this as Parent, this gets next as Previous, and the
    /// combinator p is stored on this node, not on next.
    /// </summary>
    public void Attach(SelectorNode next, Combinator p)
    {
        next.Parent = this;
        this.Previous = next;
        this.Modifiers = p;
    }

    public void SetTarget(QualifiedName t)
    {
        this.Reference = t;
    }

    public void SetName(NullableText n)
    {
        this.Name = n;
    }

    public void SetValue(TokenSlice predefined)
    {
        this.Value = predefined;
    }

    public void SetKind(NodeKind7 kind)
    {
        this.Kind = kind;
    }

    /// <summary>
    /// The three SetSubkind overloads all write _primitiveValueType, so setting a pseudo-element
    /// subkind overwrites any pseudo-class or nth subkind set before it.
    /// </summary>
    public void SetSubkind(NodeTestKind enumType)
    {
        this._primitiveValueType = (int)enumType;
    }

    public NodeTestKind GetPseudoClass()
    {
        SelectorNode _this = this;
        return (NodeTestKind)_this._primitiveValueType;
    }

    public void SetSubkind(TextBoundary primitiveType)
    {
        this._primitiveValueType = (int)primitiveType;
    }

    public TextBoundary GetPseudoElement()
    {
        SelectorNode _this = this;
        return (TextBoundary)_this._primitiveValueType;
    }

    public void SetSubkind(Kind charRef)
    {
        this._primitiveValueType = (int)charRef;
    }

    public Kind GetNthKind()
    {
        SelectorNode _this = this;
        return (Kind)_this._primitiveValueType;
    }

    public void SetArgument(StepExpression name)
    {
        this.Argument = name;
    }

    public void SetValues(TokenSlice[] tokens)
    {
        this.Values = tokens;
    }

    public void SetContext(ElementList2 switchValidator)
    {
        this.Context = switchValidator;
    }

    /// <summary>
    /// Returns true for every kind from 4 through 10 inclusive; the nested checks test 5, 4 and 6
    /// first, then 7, 8, 9 and finally 10. All other kinds return false.
    /// </summary>
    public bool IsAttributeSelector()
    {
        SelectorNode _this = this;
        if (_this.Kind != (NodeKind7)5)
        {
            SelectorNode current = this;
            if (current.Kind != (NodeKind7)4)
            {
                SelectorNode node = this;
                if (node.Kind != (NodeKind7)6)
                    if (this.Kind != (NodeKind7)7 && this.Kind != (NodeKind7)8 && this.Kind != (NodeKind7)9)
                        return this.Kind == (NodeKind7)10;
            }
        }
        return true;
    }

    /// <summary>
    /// Kind 14 is the raw text case, which AppendTo writes as Name with no prefix.
    /// </summary>
    public bool IsText()
    {
        SelectorNode _this = this;
        return _this.Kind == (NodeKind7)14;
    }

    /// <summary>
    /// True only when the combinator is neither 1 nor 0; for example, Modifiers 2 gives true, while
    /// 0 or 1 gives false.
    /// </summary>
    public bool IsSimple()
    {
        SelectorNode _this = this;
        return _this.Modifiers != (Combinator)1 && (byte)this.Modifiers != 0u;
    }

    /// <summary>
    /// The text is copied out with ToString before the builder goes back to the pool, because the
    /// pooled builder may be reused after Return.
    /// </summary>
    public string ToText()
    {
        System.Text.StringBuilder source = StringBuilderPool.Rent();
        this.AppendTo(source);
        string xpath = source.ToString();
        StringBuilderPool.Return(source);
        return xpath;
    }

    /// <summary>
    /// Appends the text of this selector part to the specified StringBuilder.
    /// </summary>
    /// <param name="source">The StringBuilder instance to which the text will be appended.</param>
    public void AppendTo(System.Text.StringBuilder source)
    {
        // Dispatches on Kind. 1 writes a qualified name, 2 writes '#' and Name, 3 writes '.' and
        // Name, 14 writes the bare Name, 11, 13 and 12 go to the subkind switches, and kinds 4 to
        // 10 write a bracketed attribute. Any other kind appends nothing.
        SelectorNode _this = this;
        if (_this.Kind == (NodeKind7)1)
        {
            // The namespace component and '|' are written only when that component is not null;
            // for example, a name with no namespace renders as the local name alone.
            ComponentKey qName = Accessors.GetKind(_this.Reference);
            if (!NullableText.IsNull(qName.Component2))
            {
                source.Append(qName.Component2.GetText());
                source.Append('|');
            }
            source.Append(qName.Component1.GetText());
        }
        else
        {
            if (_this.Kind == (NodeKind7)2)
            {
                source.Append('#');
                source.Append(_this.Name.GetText());
                return;
            }
            if (_this.Kind == (NodeKind7)3)
            {
                source.Append('.');
                source.Append(_this.Name.GetText());
                return;
            }
            if (_this.Kind == (NodeKind7)14)
            {
                source.Append(_this.Name.GetText());
                return;
            }
            // Each listed pseudo-class writes ':' and a fixed name. An unlisted subkind falls to
            // default and writes nothing, not even the ':'.
            if (_this.Kind == (NodeKind7)11)
            {
                switch (_this.GetPseudoClass())
                {
                    case (NodeTestKind)2:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380347));
                        return;
                    case (NodeTestKind)3:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380997));
                        return;
                    case (NodeTestKind)4:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381012));
                        return;
                    case (NodeTestKind)5:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381031));
                        return;
                    case (NodeTestKind)6:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380939));
                        return;
                    case (NodeTestKind)7:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380972));
                        return;
                    case (NodeTestKind)8:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380984));
                        return;
                    case (NodeTestKind)9:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381125));
                        return;
                    case (NodeTestKind)10:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580665988));
                        return;
                    case (NodeTestKind)1:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580664554));
                        return;
                    case (NodeTestKind)11:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381142));
                        return;
                    case (NodeTestKind)12:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580461153));
                        return;
                    case (NodeTestKind)13:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580486868));
                        return;
                    case (NodeTestKind)24:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381156));
                        return;
                    case (NodeTestKind)16:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381168));
                        return;
                    case (NodeTestKind)17:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580435158));
                        return;
                    case (NodeTestKind)18:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381060));
                        return;
                    case (NodeTestKind)19:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381077));
                        return;
                    case (NodeTestKind)20:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381098));
                        return;
                    case (NodeTestKind)21:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580381115));
                        return;
                    case (NodeTestKind)22:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380740));
                        return;
                    case (NodeTestKind)23:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380756));
                        return;
                    case (NodeTestKind)14:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380775));
                        return;
                    case (NodeTestKind)15:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580539698));
                        return;
                    case (NodeTestKind)25:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580434782));
                        return;
                    case (NodeTestKind)26:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380795));
                        return;
                    case (NodeTestKind)27:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580435138));
                        return;
                    // Writes the context list first and Name right after it inside one pair of
                    // parentheses; Name is appended as an object, so its ToString text is what
                    // appears.
                    case (NodeTestKind)28:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580571987));
                        source.Append('(');
                        _this.Context.AppendTo(source);
                        source.Append((object)_this.Name);
                        source.Append(')');
                        return;
                    // Subkinds 30 to 33 share one functional form: a fixed name, then the argument
                    // text from Argument.Describe inside parentheses.
                    case (NodeTestKind)30:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380687));
                        source.Append('(');
                        source.Append(_this.Argument.Describe());
                        source.Append(')');
                        return;
                    case (NodeTestKind)31:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380703));
                        source.Append('(');
                        source.Append(_this.Argument.Describe());
                        source.Append(')');
                        return;
                    case (NodeTestKind)32:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380714));
                        source.Append('(');
                        source.Append(_this.Argument.Describe());
                        source.Append(')');
                        return;
                    case (NodeTestKind)33:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380724));
                        source.Append('(');
                        source.Append(_this.Argument.Describe());
                        source.Append(')');
                        return;
                    // Values are joined with a separator written only before items after the
                    // first; three values render as v0, sep, v1, sep, v2, and an empty array
                    // renders as the name followed by "()".
                    case (NodeTestKind)34:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580674059));
                        source.Append('(');
                        for (int i = 0; i < _this.Values.Length; ++i)
                        {
                            if (i != 0)
                                source.Append(StringDecoder2.GetString(1580704150));
                            source.Append(_this.Values[i].ToText());
                        }
                        source.Append(')');
                        return;
                    // Writes Name as an object inside parentheses, the same way case 28 writes it
                    // after its context list.
                    case (NodeTestKind)29:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580695820));
                        source.Append('(');
                        source.Append((object)_this.Name);
                        source.Append(')');
                        return;
                    case (NodeTestKind)35:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580434782));
                        return;
                    case (NodeTestKind)36:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380893));
                        return;
                    case (NodeTestKind)37:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580438287));
                        return;
                    case (NodeTestKind)38:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380881));
                        return;
                    case (NodeTestKind)39:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380902));
                        return;
                    case (NodeTestKind)40:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380916));
                        return;
                    case (NodeTestKind)41:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380807));
                        return;
                    case (NodeTestKind)42:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580449164));
                        return;
                    case (NodeTestKind)43:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580456006));
                        return;
                    case (NodeTestKind)44:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380819));
                        return;
                    case (NodeTestKind)45:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380836));
                        return;
                    case (NodeTestKind)46:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580477963));
                        return;
                    case (NodeTestKind)47:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580380859));
                        return;
                    case (NodeTestKind)48:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580383556));
                        return;
                    case (NodeTestKind)49:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580383568));
                        return;
                    case (NodeTestKind)50:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580708682));
                        return;
                    case (NodeTestKind)51:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580383608));
                        return;
                    case (NodeTestKind)52:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580383493));
                        return;
                    case (NodeTestKind)53:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580383515));
                        return;
                    default:
                        return;
                }
            }
            else if (_this.Kind == (NodeKind7)13)
            {
                // The nth subkinds handled here are 1, 2, 4, 8 and 16, and only 16 adds an
                // argument through Argument.Describe. Any other value, including a sum such as 3,
                // matches no case and writes nothing.
                switch (_this.GetNthKind())
                {
                    case (Kind)1:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580726392));
                        return;
                    case (Kind)2:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580725851));
                        return;
                    case (Kind)4:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580719903));
                        return;
                    case (Kind)8:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580539698));
                        return;
                    case (Kind)16:
                        source.Append(':');
                        source.Append(StringDecoder2.GetString(1580383524));
                        source.Append('(');
                        source.Append(_this.Argument.Describe());
                        source.Append(')');
                        return;
                    default:
                        return;
                }
            }
            else if (_this.Kind == (NodeKind7)12)
            {
                // Every pseudo-element case writes the same prefix string followed by a fixed
                // name. The default case writes that prefix followed by Name, so subkinds not
                // listed here still render.
                switch (_this.GetPseudoElement())
                {
                    case TextBoundary.FirstLine:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580411103));
                        break;
                    case TextBoundary.FirstLetter:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580410930));
                        break;
                    case TextBoundary.Selection:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580411118));
                        break;
                    case TextBoundary.Before:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580674625));
                        break;
                    case TextBoundary.After:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580716898));
                        break;
                    case TextBoundary.TargetText:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580383537));
                        break;
                    case TextBoundary.SpellingError:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580383683));
                        break;
                    case TextBoundary.GrammarError:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580383726));
                        break;
                    case TextBoundary.Placeholder:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580383738));
                        break;
                    case TextBoundary.Marker:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580666699));
                        break;
                    case TextBoundary.FileSelectorButton:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(StringDecoder2.GetString(1580383620));
                        break;
                    default:
                        source.Append(StringDecoder2.GetString(1580383550));
                        source.Append(_this.Name.GetText());
                        break;
                }
            }
            else
            {
                // Kinds 4 to 10 render as '[' and the optional namespace with '|' and the local
                // name, then an operator and Value for each listed kind, then ']'.
                if (_this.IsAttributeSelector())
                {
                    source.Append('[');
                    ComponentKey qName2 = Accessors.GetKind(_this.Reference);
                    if (!NullableText.IsNull(qName2.Component2))
                    {
                        source.Append(qName2.Component2.GetText());
                        source.Append('|');
                    }
                    source.Append(qName2.Component1.GetText());
                    // Kind 5 has no case, so it renders as the bracketed name alone; kind 4 writes
                    // '=' followed by whatever Value.ToText returns.
                    switch (_this.Kind)
                    {
                        case (NodeKind7)4:
                            source.Append('=');
                            source.Append(this.Value.ToText());
                            break;
                        case (NodeKind7)6:
                            source.Append(StringDecoder2.GetString(1580383657));
                            source.Append(this.Value.ToText());
                            break;
                        case (NodeKind7)7:
                            source.Append(StringDecoder2.GetString(1580383648));
                            source.Append(this.Value.ToText());
                            break;
                        case (NodeKind7)9:
                            source.Append(StringDecoder2.GetString(1580383675));
                            source.Append(this.Value.ToText());
                            break;
                        case (NodeKind7)10:
                            source.Append(StringDecoder2.GetString(1580383666));
                            source.Append(this.Value.ToText());
                            break;
                        case (NodeKind7)8:
                            source.Append(StringDecoder2.GetString(1580383301));
                            source.Append(this.Value.ToText());
                            break;
                    }
                    source.Append(']');
                }
            }
        }
    }

    /// <summary>
    /// Returns the topmost ancestor node in the tree from the current node.
    /// </summary>
    /// <returns>The root node of the tree containing this instance.</returns>
    public SelectorNode GetRoot()
    {
        // Follows Parent links upward and stops at the first node with no parent; a node that was
        // never passed to Attach as next returns itself.
        SelectorNode root = this;
        for (; root.Parent != null; root = root.Parent)
        {
        }
        return root;
    }
}

/// <summary>
/// Property descriptor whose value is a list. It shares one keyword registry across all instances
/// and builds its computed value from a chain of measurements.
/// </summary>
internal sealed class ArrayDescriptor : ResolverBase4
{
    /// <summary>
    /// Static registry shared by every instance. It is filled once in the static constructor and
    /// returned as the same object by each registry call.
    /// </summary>
    private static Registry2<CssValue3> registry;

    static ArrayDescriptor()
    {
        ArrayDescriptor.registry = new Registry2<CssValue3>();
        // Registers one keyword entry through fauj, mapping a fixed decoded name to
        // ValueCatalog.Palette.afnf.
        ArrayDescriptor.registry.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        // Returns a fixed decoded string as the key name for this descriptor.
        return StringDecoder2.GetString(1580376495);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        // Reports value type 49 for this descriptor.
        return (ValueKind2)49;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    /// <summary>
    /// Creates a new one-element list holding ValueCatalog.Palette.afme on every call, so callers
    /// do not share one list instance.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[1]
        {
            ValueCatalog.Palette.afme
        });
    }

    /// <summary>
    /// Returns the shared static registry rather than a copy, so changes made through it apply to
    /// every instance.
    /// </summary>
    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return ArrayDescriptor.registry;
    }

    /// <summary>
    /// Walks the measurement chain through Floor until it reaches null, computing each link with
    /// the base ComputeValue and adding the results in order. A chain of three links gives a
    /// three-item list, and a null start gives an empty list.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement scrap, StyleEngine arguments)
    {
        CssValueList values = new CssValueList();
        for (; scrap != null; scrap = scrap.Floor())
        {
            values.AddItem(base.ComputeValue(scrap, arguments));
        }
        return values;
    }
}

/// <summary>
/// LocalizedTextBase subclass that differs from its base only in the format name it returns.
/// </summary>
internal sealed class LabelProvider2 : LocalizedTextBase
{
    /// <summary>
    /// Returns a fixed decoded string as the format name.
    /// </summary>
    protected override string GetFormatName()
    {
        return StringDecoder2.GetString(1580658553);
    }
}
