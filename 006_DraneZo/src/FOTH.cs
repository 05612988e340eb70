/*
 * Reads configuration and layout data from XML and from a token stream into plain objects. The
 * node parsers walk child elements or attributes and store matched values through setters.
 * ModifierBase turns CSS length values into margin amounts, keeps them in three slot holders, and
 * later writes them into a page layout's margins. ValueReader builds an object graph from integer
 * token states through a schema and an object store. XmlReaderWrapper is a forward-only
 * XmlTextReader cursor with typed attribute and value readers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Holds the values read by Parse from one XML element; each field is null until a matching child
/// element is found, except items, which Parse always sets.
/// </summary>
internal sealed class ElementModel
{
    private XmlAttributeValues header;
    private string name;
    private string label;
    private XmlConfigLoader content;
    private ElementInfo3[] items;
    private TextElementReader target;

    internal XmlAttributeValues GetHeader()
    {
        return this.header;
    }

    internal void SetHeader(XmlAttributeValues value)
    {
        this.header = value;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string value)
    {
        this.name = value;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    internal XmlConfigLoader GetContent()
    {
        return this.content;
    }

    internal void SetContent(XmlConfigLoader value)
    {
        this.content = value;
    }

    internal ElementInfo3[] GetItems()
    {
        return this.items;
    }

    internal void SetItems(ElementInfo3[] value)
    {
        this.items = value;
    }

    internal TextElementReader GetTarget()
    {
        return this.target;
    }

    internal void SetTarget(TextElementReader value)
    {
        this.target = value;
    }

    /// <summary>
    /// Builds a new model from the children of the node; attributes of the node itself are not
    /// read.
    /// </summary>
    internal static ElementModel Parse(XmlNode xmlNode)
    {
        ElementModel resultObject = new ElementModel();
        ParseChildren(xmlNode, resultObject);
        return resultObject;
    }

    /// <summary>
    /// Child element names are matched against decoded names, ignoring case. Unmatched children are
    /// skipped. For the single-valued fields a later duplicate child overwrites an earlier one,
    /// while every matching item child is added to the list, in document order.
    /// </summary>
    private static void ParseChildren(XmlNode xmlNode, ElementModel resultObject)
    {
        List<ElementInfo3> items = new List<ElementInfo3>();
        foreach (XmlNode childNode in xmlNode.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580952344), StringComparison.OrdinalIgnoreCase))
            {
                // The header child is handed whole to its own parser; continue skips the rest of
                // the name checks for this child.
                resultObject.SetHeader(XmlAttributeValues.Parse(childNode));
                continue;
            }

            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580952361), StringComparison.OrdinalIgnoreCase))
            {
                // InnerText joins the text of all descendants, so markup nested inside this child
                // is flattened to text.
                resultObject.SetName(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580952375), StringComparison.OrdinalIgnoreCase))
            {
                resultObject.SetLabel(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580939532), StringComparison.OrdinalIgnoreCase))
            {
                resultObject.SetContent(XmlConfigLoader.Load(childNode));
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580952543), StringComparison.OrdinalIgnoreCase))
            {
                items.Add(ElementInfo3.FromXml(childNode));
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580952558), StringComparison.OrdinalIgnoreCase))
            {
                resultObject.SetTarget(TextElementReader.Parse(childNode));
            }
        }

        // Always sets an array, so a node with no item children gives an empty array rather than
        // null.
        resultObject.SetItems(items.ToArray());
    }
}

/// <summary>
/// Adds an unsigned weight to the base settings and fills the base fields (entries, mode, size,
/// title) from one XML node.
/// </summary>
internal sealed class WeightedXmlSettings : XmlSettings3
{
    private uint weight;

    internal uint GetWeight()
    {
        return this.weight;
    }

    internal void SetWeight(uint value)
    {
        this.weight = value;
    }

    /// <summary>
    /// Children are read before attributes; the two steps set different fields, so the order does
    /// not change the result.
    /// </summary>
    internal static WeightedXmlSettings Parse2(XmlNode xmlNode)
    {
        WeightedXmlSettings resultObject = new WeightedXmlSettings();
        ParseChildren(xmlNode, resultObject);
        ParseAttributes(xmlNode, resultObject);
        return resultObject;
    }

    /// <summary>
    /// Only the first child with the matching name is used: the method returns right after reading
    /// it, so later children of that name are ignored.
    /// </summary>
    private static void ParseChildren(XmlNode xmlNode, WeightedXmlSettings resultObject)
    {
        foreach (XmlNode childNode in xmlNode.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580950390), StringComparison.OrdinalIgnoreCase))
            {
                resultObject.SetEntries(XmlSettings3.ReadInnerTexts(childNode.ChildNodes));
                return;
            }
        }
    }

    /// <summary>
    /// Maps three attribute values, ignoring case, to the three ConfigKeyType members; any other
    /// value leaves the mode unchanged.
    /// </summary>
    private static void ApplyMode(WeightedXmlSettings resultObject, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580222789), StringComparison.OrdinalIgnoreCase))
        {
            resultObject.SetMode(ConfigKeyType.Public);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580292625), StringComparison.OrdinalIgnoreCase))
        {
            resultObject.SetMode(ConfigKeyType.Private);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580292651), StringComparison.OrdinalIgnoreCase))
        {
            resultObject.SetMode(ConfigKeyType.Encrypted);
        }
    }

    /// <summary>
    /// Attribute names are matched ignoring case; unknown attributes are ignored, and a value that
    /// fails to parse leaves that field unchanged.
    /// </summary>
    private static void ParseAttributes(XmlNode xmlNode, WeightedXmlSettings resultObject)
    {
        foreach (XmlAttribute attribute in xmlNode.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                uint weightValue;
                // uint.TryParse rejects negative numbers, decimals and values above 4294967295, so
                // "-1" or "2.5" leaves the weight at its previous value.
                if (!uint.TryParse(attribute.Value, out weightValue))
                {
                    continue;
                }

                resultObject.SetWeight(weightValue);
                continue;
            }

            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725613), StringComparison.OrdinalIgnoreCase))
            {
                ApplyMode(resultObject, attribute);
                continue;
            }

            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231550), StringComparison.OrdinalIgnoreCase))
            {
                int sizeValue;
                // Size is a signed int, so unlike the weight a negative value such as "-3" is
                // accepted.
                if (int.TryParse(attribute.Value, out sizeValue))
                {
                    resultObject.SetSize(sizeValue);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950276), StringComparison.OrdinalIgnoreCase))
            {
                // The title is stored exactly as written, with no trimming or parsing.
                resultObject.SetTitle(attribute.Value);
            }
        }
    }
}

/// <summary>
/// A key and text pair read from one XML element: the key from an attribute, the text from the
/// element's content.
/// </summary>
internal sealed class NamedValue2
{
    private string key;
    private string text;

    internal string GetKey()
    {
        return this.key;
    }

    internal void SetKey(string value)
    {
        this.key = value;
    }

    internal string GetText()
    {
        return this.text;
    }

    internal void SetText(string value)
    {
        this.text = value;
    }

    internal static NamedValue2 Parse(XmlNode xmlNode)
    {
        NamedValue2 resultObject = new NamedValue2();
        ParseAttributes(xmlNode, resultObject);
        // InnerText includes the text of nested elements, so the text is the element's whole text
        // content.
        resultObject.SetText(xmlNode.InnerText);
        return resultObject;
    }

    private static void ParseAttributes(XmlNode xmlNode, NamedValue2 resultObject)
    {
        // Every attribute is checked; if several share the matching local name (in different
        // namespaces), the last one seen sets the key.
        foreach (XmlAttribute attribute in xmlNode.Attributes)
        {
            if (!attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            resultObject.SetKey(attribute.Value);
        }
    }
}

/// <summary>
/// Collects margin lengths for three kinds of targets into three slot holders and applies them to
/// the margins of the context's page layouts. Subclasses supply the contexts and the layouts used
/// to resolve percentages.
/// </summary>
internal abstract class ModifierBase
{
    /// <summary>
    /// These codes are compared with CssPrimitiveValue.PrimitiveType to pick the conversion for a
    /// length.
    /// </summary>
    private const ushort PercentageUnit = 2;
    private const ushort PixelUnit = 5;
    private const ushort CentimeterUnit = 6;
    private const ushort MillimeterUnit = 7;
    private const ushort InchUnit = 8;
    private const ushort PointUnit = 9;

    /// <summary>
    /// Shared with subclasses; GetActiveContext and PrepareContext change the layouts reached
    /// through its footer and return this same object.
    /// </summary>
    protected PlotSurface context;
    private SlotHolder primary;
    private SlotHolder secondary;
    private SlotHolder tertiary;

    public abstract PlotSurface GetBaseContext();

    public abstract PlotSurface GetOverrideContext();

    protected abstract PageLayout2 GetDefaultState();

    protected abstract PageLayout2 GetAlternateState();

    /// <summary>
    /// All three slot holders are created here and have only private setters, so each exists for
    /// the whole life of the object and callers change their contents, never replace them.
    /// </summary>
    protected ModifierBase(PlotSurface context)
    {
        this.context = context;
        SetPrimary(new SlotHolder());
        SetSecondary(new SlotHolder());
        SetTertiary(new SlotHolder());
    }

    public SlotHolder GetPrimary()
    {
        return this.primary;
    }

    private void SetPrimary(SlotHolder value)
    {
        this.primary = value;
    }

    public SlotHolder GetSecondary()
    {
        return this.secondary;
    }

    private void SetSecondary(SlotHolder value)
    {
        this.secondary = value;
    }

    public SlotHolder GetTertiary()
    {
        return this.tertiary;
    }

    private void SetTertiary(SlotHolder value)
    {
        this.tertiary = value;
    }

    /// <summary>
    /// Picks the slot holder and reference layout by kind. For Contents the footer's override
    /// layout is preferred, falling back to the subclass default, so percentages are taken from the
    /// page being overridden. Any other kind is ignored.
    /// </summary>
    public void Apply(ValueKind2 valueKind, CssPrimitiveValue value, Kind kind)
    {
        switch (kind)
        {
            case Kind.Contents:
                ApplyToSlots(valueKind, value, GetPrimary(), this.context.GetFooter().GetOverrideLayout() ?? GetDefaultState());
                break;
            case Kind.Appearance:
                ApplyToSlots(valueKind, value, GetSecondary(), GetAlternateState());
                break;
            case Kind.Rect:
                ApplyToSlots(valueKind, value, GetTertiary(), GetDefaultState());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The holder is marked enabled before the switch, so even a value kind outside the four
    /// margins enables it without storing a length.
    /// </summary>
    private void ApplyToSlots(ValueKind2 valueKind, CssPrimitiveValue value, SlotHolder slots, PageLayout2 layout)
    {
        slots.SetIsEnabled(true);

        switch (valueKind)
        {
            case ValueKind2.MarginLeft:
                // Left and right margins pass vertical as false, so a percentage is taken from the
                // layout's End measure; top and bottom pass true and use Start.
                slots.SetFirstSlot(ConvertLength(value, layout, false));
                break;
            case ValueKind2.MarginRight:
                slots.SetSecondSlot(ConvertLength(value, layout, false));
                break;
            case ValueKind2.MarginTop:
                slots.SetThirdSlot(ConvertLength(value, layout, true));
                break;
            case ValueKind2.MarginBottom:
                slots.SetFourthSlot(ConvertLength(value, layout, true));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A percentage is turned into a ratio and multiplied by the page measure converted to
    /// TagKind.Option14, then built with the same factory used for points. For example, 25% of a
    /// measure that converts to 600 gives 150, passed to CreateHzmSixth.
    /// </summary>
    private Amount ConvertLength(CssPrimitiveValue value, PageLayout2 layout, bool vertical)
    {
        Amount result;
        if (value.PrimitiveType == PercentageUnit)
        {
            float ratio = value.GetFloatValue(PercentageUnit) / 100f;
            result = Measurement.CreateHzmSixth((vertical ? layout.GetPageSize().Start().ConvertTo(TagKind.Option14) : layout.GetPageSize().End().ConvertTo(TagKind.Option14)) * ratio);
        }
        else
        {
            result = ConvertAbsolute(value);
        }

        return result;
    }

    /// <summary>
    /// Each absolute unit has its own factory; any other primitive type falls through to the pixel
    /// factory, so an unknown unit is read as pixels.
    /// </summary>
    private Amount ConvertAbsolute(CssPrimitiveValue value)
    {
        float number = value.GetFloatValue(value.PrimitiveType);
        switch (value.PrimitiveType)
        {
            case PixelUnit:
                return Measurement.CreateHzmSeventh(number);
            case PointUnit:
                return Measurement.CreateHzmSixth(number);
            case CentimeterUnit:
                return Measurement.CreateHzmFirst(number);
            case MillimeterUnit:
                return Measurement.CreateHzmSecond(number);
            case InchUnit:
                return Measurement.CreateHzmFourth(number);
            default:
                break;
        }

        return Measurement.CreateHzmSeventh(number);
    }

    /// <summary>
    /// Slot order is left, right, top, bottom, while the set's order differs: left goes to
    /// Quaternary, top to Primary, right to Secondary and bottom to Tertiary. The set is changed in
    /// place and returned.
    /// </summary>
    protected ProfileSet ApplyTransformSet(ProfileSet set, SlotHolder slots)
    {
        set.SetQuaternary(ApplyTransformPoint(set.GetQuaternary(), slots.GetFirstSlot()));
        set.SetPrimary(ApplyTransformPoint(set.GetPrimary(), slots.GetThirdSlot()));
        set.SetSecondary(ApplyTransformPoint(set.GetSecondary(), slots.GetSecondSlot()));
        set.SetTertiary(ApplyTransformPoint(set.GetTertiary(), slots.GetFourthSlot()));
        return set;
    }

    /// <summary>
    /// Replaces the handle only when an amount was given and the handle is still in its initial
    /// state, so a margin already set is never overwritten.
    /// </summary>
    protected StateHandle ApplyTransformPoint(StateHandle handle, Amount amount)
    {
        if (amount != null && handle.IsInitialState())
        {
            return (StateHandle)amount;
        }

        return handle;
    }

    /// <summary>
    /// True only when all four slots of the secondary and tertiary holders compare equal with ==;
    /// two empty (null) slots count as equal.
    /// </summary>
    protected bool HasSameTransform()
    {
        return GetSecondary().GetFourthSlot() == GetTertiary().GetFourthSlot()
            && GetSecondary().GetThirdSlot() == GetTertiary().GetThirdSlot()
            && GetSecondary().GetFirstSlot() == GetTertiary().GetFirstSlot()
            && GetSecondary().GetSecondSlot() == GetTertiary().GetSecondSlot();
    }

    /// <summary>
    /// Uses the same slot to margin mapping as ApplyTransformSet but calls Initialize on the
    /// existing handles, whatever their state; null slots leave their margin as it is.
    /// </summary>
    protected ProfileSet ApplyBounds(ProfileSet set, SlotHolder slots)
    {
        if (slots.GetFirstSlot() != null)
        {
            set.GetQuaternary().Initialize(slots.GetFirstSlot());
        }

        if (slots.GetSecondSlot() != null)
        {
            set.GetSecondary().Initialize(slots.GetSecondSlot());
        }

        if (slots.GetThirdSlot() != null)
        {
            set.GetPrimary().Initialize(slots.GetThirdSlot());
        }

        if (slots.GetFourthSlot() != null)
        {
            set.GetTertiary().Initialize(slots.GetFourthSlot());
        }

        return set;
    }

    /// <summary>
    /// When an override layout exists and contents margins were set, they are written into that
    /// layout's margins, filling only sides still in their initial state. The context is returned
    /// in both cases, changed or not.
    /// </summary>
    protected PlotSurface GetActiveContext()
    {
        if (this.context.GetFooter().GetOverrideLayout() != null && GetPrimary().GetIsEnabled())
        {
            ApplyTransformSet(this.context.GetFooter().GetOverrideLayout().GetMargins(), GetPrimary());
            return this.context;
        }

        return this.context;
    }

    /// <summary>
    /// Works only after Apply has enabled the primary holder. With no override layout, a new one is
    /// created only when some slot differs from the source of the matching margin in the inherited
    /// layout, or the default one if none is inherited. With an override already present, its
    /// margins are changed in place.
    /// </summary>
    protected PlotSurface PrepareContext()
    {
        if (GetPrimary().GetIsEnabled())
        {
            if (this.context.GetFooter().GetOverrideLayout() == null)
            {
                PageLayout2 layout = this.context.GetFooter().GetInheritedLayout() ?? this.context.GetFooter().GetDefaultLayout();
                if (GetPrimary().GetSecondSlot() != layout.GetMargins().GetSecondary().GetSource()
                    || GetPrimary().GetFirstSlot() != layout.GetMargins().GetQuaternary().GetSource()
                    || GetPrimary().GetThirdSlot() != layout.GetMargins().GetPrimary().GetSource()
                    || GetPrimary().GetFourthSlot() != layout.GetMargins().GetTertiary().GetSource())
                {
                    // The margins and page size are copied first, so the new override layout does
                    // not change the layout it was built from.
                    ProfileSet margins = ApplyBounds(ProfileSet.CloneExtensions.Copy(layout.GetMargins()), GetPrimary());
                    this.context.GetFooter().SetOverrideLayout(new PageLayout2(LineSegment2.CloneHelper.CopyOf(layout.GetPageSize()), margins));
                }
            }
            else
            {
                ApplyBounds(this.context.GetFooter().GetOverrideLayout().GetMargins(), GetPrimary());
            }
        }

        return this.context;
    }
}

/// <summary>
/// Exposes a char array through ICharSource; the array is stored as given, not copied, so later
/// writes to it show through this wrapper.
/// </summary>
internal sealed class CharArrayWrapper : ICharSource
{
    private char[] charArray;

    public CharArrayWrapper(char[] charArray)
    {
        this.charArray = charArray;
    }

    public int GetLength()
    {
        return charArray.Length;
    }

    public char GetCharAt(int index)
    {
        return charArray[index];
    }

    /// <summary>
    /// The end index is inclusive: start 2 and end 4 copy the 3 characters at 2, 3 and 4.
    /// Array.Copy throws if end is at or past the array's length.
    /// </summary>
    public ICharSource SubSequence(int start, int end)
    {
        char[] chars = new char[end - start + 1];
        Array.Copy(charArray, start, chars, 0, chars.Length);
        return new CharArrayWrapper(chars);
    }

    public override string ToString()
    {
        return new string(charArray);
    }
}

/// <summary>
/// Builds objects from the tokenizer's integer states, through the schema and the object store. The
/// state field always holds the next unread token, so each method checks it before consuming.
/// </summary>
internal sealed class ValueReader
{
    protected Tokenizer3 tokens;
    protected int state;
    protected TypeSchema schema;
    protected IObjectStore builder;

    public ValueReader(Tokenizer3 tokens, TypeSchema schema, IObjectStore builder)
    {
        this.tokens = tokens;
        this.schema = schema;
        this.builder = builder;
        // The first token is read here so that ReadValue can decide at once between an object and
        // a single member.
        this.state = tokens.NextToken();
    }

    /// <summary>
    /// State 1 starts an object and state 3 a single member. A lone member is returned only if it
    /// is followed by state -1, meaning nothing is left after it; any other start gives null.
    /// </summary>
    public object ReadValue()
    {
        if (state == 1)
        {
            return ReadObject();
        }

        if (state == 3)
        {
            object parsedObject = ReadMember();
            if (state == -1)
            {
                return parsedObject;
            }

            return null;
        }

        return null;
    }

    /// <summary>
    /// Reads an opening token, then the member that owns everything up to the closing token (state
    /// 2). Children are either nested objects (state 1) or members (states 3, 5, 7), each passed to
    /// builder.Assign with the owner. A failed member or a missing close gives null.
    /// </summary>
    public object ReadObject()
    {
        if (state != 1)
        {
            return null;
        }

        state = tokens.NextToken();

        object owner = ReadMember();
        if (owner == null)
        {
            return null;
        }

        while (state == 1 || state == 3 || state == 5 || state == 7)
        {
            if (state == 1)
            {
                object childObject = ReadObject();
                builder.Assign(owner, childObject);
            }
            else
            {
                object member = ReadMember();
                if (member == null)
                {
                    return null;
                }

                builder.Assign(owner, member);
            }
        }

        if (state != 2)
        {
            return null;
        }

        // The closing token is consumed only on success, so the caller sees the token after the
        // object.
        state = tokens.NextToken();
        return owner;
    }

    /// <summary>
    /// Reads an optional label (states 5, 3, 6), then a text node (state 7) or a type name (state
    /// 3) with an optional alias (state 4). The type name must be known to the schema, where id 0
    /// means unknown and gives null. The alias, when present, replaces the type name as the lookup
    /// key.
    /// </summary>
    public object ReadMember()
    {
        string label = null;

        if (state == 5)
        {
            state = tokens.NextToken();
            if (state != 3)
            {
                return null;
            }

            label = tokens.buffer.ToString();
            state = tokens.NextToken();
            if (state != 6)
            {
                return null;
            }

            state = tokens.NextToken();
        }

        if (state == 7)
        {
            state = tokens.NextToken();
            // The text node always gets the same fixed text; only its name changes when a label
            // was read.
            TypeSchema.Node textNode = new TypeSchema.TextNode(new SourceSpan(0, StringDecoder2.GetString(1580704052)));
            if (label != null)
            {
                textNode.Name = label;
            }

            return textNode;
        }

        if (state != 3)
        {
            return null;
        }

        string typeName = tokens.buffer.ToString();
        state = tokens.NextToken();

        // One reserved type name is read as the store's null value; any label read before it is
        // dropped.
        if (typeName.Equals(StringDecoder2.GetString(1580711277)))
        {
            return builder.GetNullValue();
        }

        string key = typeName;
        string alias = null;
        if (state == 4)
        {
            alias = tokens.buffer.ToString();
            key = alias;
            state = tokens.NextToken();
        }

        int typeId = schema.GetTypeId(typeName);
        if (typeId == 0)
        {
            return null;
        }

        object result = builder.GetValueByName(typeId, key);

        // The label and alias flag are set only when the result's runtime type is exactly
        // TypeSchema.Node, so subclasses of Node are returned unchanged.
        if (label != null && result.GetType() == typeof(TypeSchema.Node))
        {
            ((TypeSchema.Node)result).Name = label;
        }

        if (alias != null && result.GetType() == typeof(TypeSchema.Node))
        {
            ((TypeSchema.Node)result).IsAliased = true;
        }

        return result;
    }
}

/// <summary>
/// A BoxModel subtype with a fixed type name and type code 82.
/// </summary>
internal sealed class ResultType03 : BoxModel
{
    public override string GetTypeName()
    {
        return StringDecoder2.GetString(1580487094);
    }

    public override int GetTypeCode()
    {
        return 82;
    }
}

/// <summary>
/// A forward-only cursor over an XmlTextReader, placed on the first content node when built. Most
/// methods move the shared reader, so callers must keep track of where it stands between calls.
/// </summary>
internal sealed class XmlReaderWrapper
{
    private readonly XmlTextReader reader;

    public XmlReaderWrapper(Stream stream)
    {
        // Rewinds before reading, so the stream must be seekable; bytes already read from it are
        // read again.
        stream.Position = 0;
        reader = XmlHelper2.CreateXmlReader(stream);
        reader.MoveToContent();
    }

    public XmlReaderWrapper(string data, IDictionary<object, object> memberInfoCache)
    {
        reader = XmlHelper2.CreateXmlReader(data, memberInfoCache);
        reader.MoveToContent();
    }

    public bool SeekElement(string localElementName)
    {
        return SeekElementWithOptions(localElementName, SkipFlag.None);
    }

    /// <summary>
    /// Advances to the next start element at any depth (returning true) or to the end tag with the
    /// given local name (returning false). End tags with other names are passed over. Text and
    /// whitespace nodes stop the search only if their flag is set. An empty element with that name
    /// returns false at once, since it has no children.
    /// </summary>
    public bool SeekElementWithOptions(string localElementName, SkipFlag nodes)
    {
        reader.MoveToElement();

        if (IsEmptyElement() && GetLocalName() == localElementName)
        {
            return false;
        }

        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    return true;

                case XmlNodeType.EndElement:
                    if (IsEndElementNamed(localElementName))
                    {
                        return false;
                    }

                    break;

                case XmlNodeType.Text:
                    if ((nodes & SkipFlag.Text) != 0)
                    {
                        return true;
                    }

                    break;

                case XmlNodeType.SignificantWhitespace:
                    if ((nodes & SkipFlag.SignificantWhitespace) != 0)
                    {
                        return true;
                    }

                    break;

                case XmlNodeType.Whitespace:
                    if ((nodes & SkipFlag.Whitespace) != 0)
                    {
                        return true;
                    }

                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// Moves forward to the end tag of the current element. Child elements are skipped whole with
    /// Skip, so a nested element of the same name cannot end the loop early. An empty element is
    /// left where it is.
    /// </summary>
    public void SkipUntilEnd()
    {
        reader.MoveToElement();

        if (IsEmptyElement())
        {
            return;
        }

        string localElement = GetLocalName();
        while (!IsEndElementNamed(localElement))
        {
            reader.Read();
            // Skip may land on another sibling element, so this repeats until the reader is off
            // element nodes.
            while (reader.NodeType == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }
    }

    public bool IsEndElementNamed(string localElementName)
    {
        if (reader.NodeType != XmlNodeType.EndElement)
        {
            return false;
        }

        return GetLocalName() == localElementName;
    }

    /// <summary>
    /// Matches by local name only, ignoring the namespace, and takes the first match. The reader is
    /// moved back to the element afterward, so later calls start from the element again.
    /// </summary>
    public string GetAttributeOrDefault(string localAttributeName, string defaultValue)
    {
        string value = defaultValue;
        while (reader.MoveToNextAttribute())
        {
            if (GetLocalName() == localAttributeName)
            {
                value = reader.Value;
                break;
            }
        }

        reader.MoveToElement();

        return value;
    }

    /// <summary>
    /// A missing attribute gives the default; a present one is always parsed, so an empty or
    /// malformed value does not fall back to the default.
    /// </summary>
    public int GetAttributeInt(string localAttributeName, int defaultValue)
    {
        string strValue = GetAttributeOrDefault(localAttributeName, null);

        if (strValue == null)
        {
            return defaultValue;
        }

        return ValueConverter6.ParseIntegerRounded(strValue);
    }

    public double GetAttributeDouble(string localAttributeName, double defaultValue)
    {
        string value = GetAttributeOrDefault(localAttributeName, null);

        if (value == null)
        {
            return defaultValue;
        }

        return ValueConverter6.ParseDoubleOrZero(value);
    }

    public bool GetAttributeBool(string localAttributeName, bool defaultValue)
    {
        string value = GetAttributeOrDefault(localAttributeName, null);

        if (value == null)
        {
            return defaultValue;
        }

        return IsTrueValue(value);
    }

    /// <summary>
    /// Three exact strings count as true, compared with case; every other value is false.
    /// </summary>
    private static bool IsTrueValue(string value)
    {
        if (value == StringDecoder2.GetString(1580726572) || value == StringDecoder2.GetString(1580669102))
        {
            return true;
        }

        return value == StringDecoder2.GetString(1580719090);
    }

    /// <summary>
    /// new Guid throws FormatException for text that is not a valid GUID; only a missing attribute
    /// gives the default.
    /// </summary>
    public Guid GetAttributeGuid(string localAttributeName, Guid defaultValue)
    {
        string strValue = GetAttributeOrDefault(localAttributeName, null);

        if (strValue == null)
        {
            return defaultValue;
        }

        return new Guid(strValue);
    }

    public bool MoveToElement()
    {
        return reader.MoveToElement();
    }

    /// <summary>
    /// Stops at the first attribute whose prefix differs from the compared prefix. The reader is
    /// not moved back to the element, so it stays on that attribute, or past the last one when
    /// nothing is found.
    /// </summary>
    public bool HasNamespacedAttribute()
    {
        while (reader.MoveToNextAttribute())
        {
            if (reader.Prefix != StringDecoder2.GetString(1580712287))
            {
                return true;
            }
        }

        return false;
    }

    public string ReadText()
    {
        return reader.ReadString();
    }

    public int ReadInt()
    {
        return ValueConverter6.ParseIntegerRounded(ReadText());
    }

    public bool ReadBool()
    {
        return ValueConverter6.ParseBool(ReadText());
    }

    /// <summary>
    /// After reading the element's markup the reader sits on the following node; whitespace and
    /// text nodes are then skipped so it ends on the next element, end tag or end of input.
    /// </summary>
    public string ReadOuterXml()
    {
        string rawXml = reader.ReadOuterXml();

        while (reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.Text)
        {
            reader.Read();
        }

        return rawXml;
    }

    internal string GetPrefix()
    {
        return reader.Prefix;
    }

    internal string GetLocalName()
    {
        return reader.LocalName;
    }

    private bool IsEmptyElement()
    {
        return reader.IsEmptyElement;
    }

    internal string GetValue()
    {
        return reader.Value;
    }

    internal int GetValueInt()
    {
        return ValueConverter6.ParseIntegerRounded(GetValue());
    }

    internal double GetValueDouble()
    {
        return ValueConverter6.ParseDoubleOrZero(GetValue());
    }

    internal bool GetValueBool()
    {
        return IsTrueValue(GetValue());
    }

    /// <summary>
    /// The parsed long is masked to its low 32 bits and cast to int. In the default unchecked
    /// context 4294967295 becomes 0xFFFFFFFF and then -1, so values above int.MaxValue come back
    /// negative.
    /// </summary>
    internal int GetValueUInt()
    {
        return (int)(ValueConverter6.ParseLong(reader.Value) & 0xFFFFFFFFL);
    }

    internal string GetNamespaceUri()
    {
        return reader.NamespaceURI;
    }
}
