/*
 * Holds a rectangular box given by start and end coordinates on each axis, plus optional anchor
 * and spacer settings, and exposes its fields and computed values to a dynamic member system that
 * looks members up by integer id. A second class writes document nodes out as markup text. It
 * emits element tags, attribute names and text through the inherited Write calls, and passes text
 * and attribute values through one escaping routine. Text is left unescaped when the enclosing
 * element's local name is in a configured set. BeginElement and EndElement each write only part of
 * a start tag, which leaves the attributes to be written between them.
 */
using System;

internal class LayoutBox2 : DynamicMemberBase
{
    /// <summary>
    /// Paired with XStart: Width() subtracts XStart from this value, so it serves as the horizontal
    /// end coordinate.
    /// </summary>
    public double XMin;

    public double XStart;

    /// <summary>
    /// Height() is YEnd minus YStart, and LowerValue falls back to YEnd when no lower anchor is
    /// set.
    /// </summary>
    public double YEnd;

    public double YStart;

    public ColorMatchOption MatchOption;

    /// <summary>
    /// When set, its MaxValue replaces YEnd in LowerValue and Extent; null means no anchor, which
    /// is what HasLowerAnchor tests.
    /// </summary>
    public DisplaySettings LowerAnchor;

    public DisplaySettings LowerSpacer;

    /// <summary>
    /// When set, its MaxValue replaces YStart in UpperValue and Extent.
    /// </summary>
    public DisplaySettings UpperAnchor;

    public DisplaySettings UpperSpacer;

    public bool IsVisible;

    /// <summary>
    /// Starts at -1 through ResetFields. It is set either from a double, truncated by the cast, or
    /// from an object converted by StringOps.ToInt32.
    /// </summary>
    public int Index;

    public LayoutBox2()
    {
        ResetFields(this);
    }

    /// <summary>
    /// Sets every reference field to null, IsVisible to false and Index to -1. The four coordinates
    /// are not touched, so a new box keeps their default of 0.
    /// </summary>
    protected static void ResetFields(LayoutBox2 box)
    {
        box.MatchOption = null;
        box.LowerAnchor = null;
        box.LowerSpacer = null;
        box.UpperAnchor = null;
        box.UpperSpacer = null;
        box.IsVisible = false;
        box.Index = -1;
    }

    public virtual double Width()
    {
        return XMin - XStart;
    }

    public virtual double Height()
    {
        return YEnd - YStart;
    }

    /// <summary>
    /// Midpoint of the horizontal span; for XStart 10 and XMin 30, Width is 20 and the result is 10
    /// + 10 = 20.
    /// </summary>
    public virtual double CenterX()
    {
        return XStart + Width() / 2.0;
    }

    /// <summary>
    /// Goes through the virtual Height(), so a subclass that overrides Height also shifts this
    /// center.
    /// </summary>
    public virtual double CenterY()
    {
        return YStart + Height() / 2.0;
    }

    public virtual bool HasLowerAnchor()
    {
        return LowerAnchor != null;
    }

    public virtual bool HasLowerSpacer()
    {
        return LowerSpacer != null;
    }

    public virtual bool HasUpperAnchor()
    {
        return UpperAnchor != null;
    }

    public virtual bool HasUpperSpacer()
    {
        return UpperSpacer != null;
    }

    /// <summary>
    /// Vertical span between the possibly anchored edges, and equal to Height() when neither anchor
    /// is set. Example: a LowerAnchor MaxValue of 50 and no upper anchor with YStart 10 give 40.
    /// </summary>
    public virtual double Extent()
    {
        return LowerValue() - UpperValue();
    }

    public virtual double LowerValue()
    {
        if (HasLowerAnchor())
        {
            return LowerAnchor.MaxValue;
        }
        return YEnd;
    }

    public virtual double UpperValue()
    {
        if (HasUpperAnchor())
        {
            return UpperAnchor.MaxValue;
        }
        return YStart;
    }

    /// <summary>
    /// Builds a text summary of the four coordinates in the order XStart, XMin, YStart, YEnd. Each
    /// is rounded to 2 decimals before conversion, and they are joined by strings from
    /// StringDecoder2.
    /// </summary>
    public virtual string Describe()
    {
        return StringDecoder2.GetString(1579446507) + StringOps.ToText(PixelMath.RoundToPrecision(XStart, new OptionalValue<int>(2, true))) + StringDecoder2.GetString(1580698598) + StringOps.ToText(PixelMath.RoundToPrecision(XMin, new OptionalValue<int>(2, true))) + StringDecoder2.GetString(1579446498) + StringOps.ToText(PixelMath.RoundToPrecision(YStart, new OptionalValue<int>(2, true))) + StringDecoder2.GetString(1580698598) + StringOps.ToText(PixelMath.RoundToPrecision(YEnd, new OptionalValue<int>(2, true)));
    }

    /// <summary>
    /// Assigns a numeric value to the member matching id and returns the value. Only Index and the
    /// four coordinates are handled here; other ids go to the base class. The Index case truncates
    /// toward zero, so 3.9 stores 3, yet it still returns 3.9.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
        case 1717616342:
            Index = (int)value;
            return value;
        case 437082891:
            return YStart = value;
        case 4202101:
            return YEnd = value;
        case 847852583:
            return XStart = value;
        case 2089909180:
            return XMin = value;
        default:
            return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// Object-typed setter for the same ids plus the visibility flag and the reference members.
    /// Reference members are cast directly, so a value of another type throws InvalidCastException,
    /// while numeric and boolean members are converted through StringOps. The incoming object is
    /// returned, not the converted value.
    /// </summary>
    public override object SetValue(string name, int id, object value, bool flag)
    {
        switch (id)
        {
        case 1717616342:
            Index = StringOps.ToInt32(value);
            return value;
        case 607902559:
            IsVisible = StringOps.ToBoolean(value);
            return value;
        case 2029742899:
            UpperSpacer = (DisplaySettings)value;
            return value;
        case 180645143:
            UpperAnchor = (DisplaySettings)value;
            return value;
        case 1510960944:
            LowerSpacer = (DisplaySettings)value;
            return value;
        case 577670377:
            LowerAnchor = (DisplaySettings)value;
            return value;
        case 1842566773:
            MatchOption = (ColorMatchOption)value;
            return value;
        case 437082891:
            YStart = StringOps.ToDouble(value);
            return value;
        case 4202101:
            YEnd = StringOps.ToDouble(value);
            return value;
        case 847852583:
            XStart = StringOps.ToDouble(value);
            return value;
        case 2089909180:
            XMin = StringOps.ToDouble(value);
            return value;
        default:
            return base.SetValue(name, id, value, flag);
        }
    }

    /// <summary>
    /// Reads a member by id. Fields and computed values return their current value. Ids that name
    /// methods return a TargetMethodBinding carrying this instance, a name and the same id; each of
    /// those ids is one that Invoke handles. Computed values such as Height have separate property
    /// and method ids.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
        case 1827304135:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579446516), 1827304135);
        case 1867040319:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447113), 1867040319);
        case 2078415748:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447120), 2078415748);
        case 1831959771:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447090), 1831959771);
        case 1831959770:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447260), 1831959770);
        case 1717616342:
            return Index;
        case 1970409517:
            return HasUpperSpacer();
        case 1769926862:
            return HasLowerSpacer();
        case 2029742899:
            return UpperSpacer;
        case 1510960944:
            return LowerSpacer;
        case 1842566773:
            return MatchOption;
        case 1731665092:
            return CenterY();
        case 1731665091:
            return CenterX();
        case 920681479:
            return Height();
        case 1569727974:
            return Width();
        case 2089909180:
            return XMin;
        case 506617473:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579446432), 506617473);
        case 806562728:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447160), 806562728);
        case 661122000:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447278), 661122000);
        case 557417021:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447289), 557417021);
        case 607902559:
            return IsVisible;
        case 621304977:
            return HasUpperAnchor();
        case 577670377:
            return LowerAnchor;
        case 847852583:
            return XStart;
        case 351382143:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579446430), 351382143);
        case 437082891:
            return YStart;
        case 106488656:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447077), 106488656);
        case 180645143:
            return UpperAnchor;
        case 4202101:
            return YEnd;
        case 28964551:
            return HasLowerAnchor();
        case 85512599:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579447042), 85512599);
        default:
            return base.GetFlags(name, id, first, second, third);
        }
    }

    /// <summary>
    /// Numeric-only read path that splits the id range before testing exact ids, and returns the
    /// same values GetFlags gives for the numeric members, with Index widened to double. An id that
    /// matches nothing in its branch, such as 500000000 between 437082891 and 847852583, falls to
    /// the base class.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool first, bool second)
    {
        if (id <= 920681479)
        {
            if (id <= 437082891)
            {
                if (id == 4202101)
                {
                    return YEnd;
                }
                if (id == 437082891)
                {
                    return YStart;
                }
            }
            else
            {
                if (id == 847852583)
                {
                    return XStart;
                }
                if (id == 920681479)
                {
                    return Height();
                }
            }
        }
        else if (id <= 1717616342)
        {
            if (id == 1569727974)
            {
                return Width();
            }
            if (id == 1717616342)
            {
                return Index;
            }
        }
        else
        {
            if (id == 1731665091)
            {
                return CenterX();
            }
            if (id == 1731665092)
            {
                return CenterY();
            }
            if (id == 2089909180)
            {
                return XMin;
            }
        }
        return base.GetNumberWithFlags(name, id, first, second);
    }

    /// <summary>
    /// Calls the parameterless method bound to id; args is not used by any case handled here.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
        case 351382143:
            return UpperValue();
        case 506617473:
            return LowerValue();
        case 661122000:
            return Height();
        case 85512599:
            return HasLowerSpacer();
        case 557417021:
            return Width();
        case 106488656:
            return HasLowerAnchor();
        case 1827304135:
            return Describe();
        case 1867040319:
            return Extent();
        case 2078415748:
            return HasUpperSpacer();
        case 806562728:
            return HasUpperAnchor();
        case 1831959771:
            return CenterY();
        case 1831959770:
            return CenterX();
        default:
            return base.Invoke(name, id, args);
        }
    }

    /// <summary>
    /// Appends 19 member names, then lets the base class add its own, so this class's names come
    /// before the inherited ones.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1579424861));
        names.Add(StringDecoder2.GetString(1579447177));
        names.Add(StringDecoder2.GetString(1579447192));
        names.Add(StringDecoder2.GetString(1579447204));
        names.Add(StringDecoder2.GetString(1579447218));
        names.Add(StringDecoder2.GetString(1579446873));
        names.Add(StringDecoder2.GetString(1579446890));
        names.Add(StringDecoder2.GetString(1579446901));
        names.Add(StringDecoder2.GetString(1579446790));
        names.Add(StringDecoder2.GetString(1579446800));
        names.Add(StringDecoder2.GetString(1580218882));
        names.Add(StringDecoder2.GetString(1579446816));
        names.Add(StringDecoder2.GetString(1579446838));
        names.Add(StringDecoder2.GetString(1580722793));
        names.Add(StringDecoder2.GetString(1580725513));
        names.Add(StringDecoder2.GetString(1581168514));
        names.Add(StringDecoder2.GetString(1581218582));
        names.Add(StringDecoder2.GetString(1581166661));
        names.Add(StringDecoder2.GetString(1581166686));
        base.SetHandler(names);
    }
}

internal sealed class MarkupWriter4 : FilterContext
{
    /// <summary>
    /// Text whose parent is an element (node type 1) with one of the listed local names skips
    /// EscapeText and goes only through the scope's content encoder. All other text, including text
    /// under a non-element parent, is escaped first.
    /// </summary>
    public override void WriteTextNode(TextNode5 node, ScopeHandle scope)
    {
        if (node.ParentNode.NodeType == 1)
        {
            NullableText a = node.ParentElement.GetQualifiedName().GetNameInfo().LocalName;
            // Because of short-circuit order, the session and its Security flags are looked up
            // only when the name matches ActionKey106; that name qualifies only while the Scripts
            // flag is clear.
            if (a.Equals(Config2.ActionKeys.ActionKey007) || a.Equals(Config2.ActionKeys.ActionKey105) || a.Equals(Config2.ActionKeys.ActionKey116) || a.Equals(Config2.ActionKeys.ActionKey070) || a.Equals(Config2.ActionKeys.ActionKey117) || a.Equals(Config2.ActionKeys.ActionKey110) || a.Equals(Config2.ActionKeys.ActionKey112) || (a.Equals(Config2.ActionKeys.ActionKey106) && ((node.OwnerDocument.Context as DocumentSession2).Security & SecurityFlags.Scripts) == 0))
            {
                Write(scope.GetHandle().EncodeTextContent(node.Data, scope));
                return;
            }
        }
        Write(scope.GetHandle().EncodeTextContent(EscapeText(node.Data, isAttribute: false), scope));
    }

    /// <summary>
    /// Writes the closing tag as '&lt;/', the local name with no prefix and '&gt;'. When
    /// IsExcludedA matches the element's qualified name, nothing is written.
    /// </summary>
    public override void OnWritingElement(Element6 element, ScopeHandle scope)
    {
        if (!Config2.ActionKeys.IsExcludedA(element.GetQualifiedName()))
        {
            Write('<');
            Write('/');
            Write(element.LocalName);
            Write('>');
        }
    }

    /// <summary>
    /// Writes node.Data unescaped between two fixed strings.
    /// </summary>
    public override void WriteProcessingNode(CommentNode2 node, ScopeHandle scope)
    {
        Write(StringDecoder2.GetString(1580636881));
        Write(node.Data);
        Write(StringDecoder2.GetString(1580636906));
    }

    /// <summary>
    /// Replaces characters one at a time: '&amp;' and the no-break space always, '"' only for
    /// attributes, and '&lt;' and '&gt;' only for text. A '&lt;' inside an attribute value
    /// therefore passes through unchanged. With isAttribute false, 'a&lt;b' becomes 'a', the '&lt;'
    /// replacement string, then 'b'.
    /// </summary>
    internal string EscapeText(string text, bool isAttribute)
    {
        System.Text.StringBuilder stringBuilder = StringBuilderPool.Rent();
        foreach (char value in text)
        {
            if (value.Equals('&'))
            {
                stringBuilder.Append(StringDecoder2.GetString(1580669167));
            }
            else if (value.Equals('\u00a0'))
            {
                stringBuilder.Append(StringDecoder2.GetString(1580725075));
            }
            else if (isAttribute && value.Equals('"'))
            {
                stringBuilder.Append(StringDecoder2.GetString(1580633887));
            }
            else if (!isAttribute && value.Equals('<'))
            {
                stringBuilder.Append(StringDecoder2.GetString(1580669155));
            }
            else if (!isAttribute && value.Equals('>'))
            {
                stringBuilder.Append(StringDecoder2.GetString(1580669172));
            }
            else
            {
                stringBuilder.Append(value);
            }
        }
        // The result string is taken before the builder goes back to the pool, because a returned
        // builder may be reused and overwritten.
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }

    /// <summary>
    /// Opens a start tag without closing it. Elements in either of two namespaces are written by
    /// local name, and all others by their full qualified name.
    /// </summary>
    public override void BeginElement(Element6 element, ScopeHandle scope)
    {
        Write('<');
        if (Config2.MarkerKeys.MarkerKey1.EqualsText(element.NamespaceURI) || Config2.MarkerKeys.MarkerKey3.EqualsText(element.NamespaceURI))
        {
            Write(element.LocalName);
        }
        else
        {
            Write(element.GetQualifiedName().GetNameInfo().QualifiedName.GetText());
        }
    }

    /// <summary>
    /// Writes a space, the attribute name and '=', but not the value. With no second qualifier, the
    /// first qualifier alone is the name. MarkerKey5 and MarkerKey4 map to a fixed prefix joined to
    /// the first qualifier by a separator string. MarkerKey6 writes MarkerKey7 alone when the first
    /// qualifier equals it, and otherwise joins it to the first qualifier. Any other case uses the
    /// scope's qualified name. Returns true in every case.
    /// </summary>
    public override bool WriteAttributeName(Element6 element, LookupKey2 key, ScopeHandle scope)
    {
        Write(' ');
        if (NullableText.IsNull(key.GetSecondQualifier()))
        {
            Write((object)key.GetFirstQualifier());
        }
        else if (Config2.MarkerKeys.MarkerKey5.Equals(key.GetSecondQualifier()))
        {
            Write(Config2.MarkerKeys.MarkerKey8?.ToString() + StringDecoder2.GetString(1580706436) + key.GetFirstQualifier()?.ToString());
        }
        else if (Config2.MarkerKeys.MarkerKey6.Equals(key.GetSecondQualifier()))
        {
            if (Config2.MarkerKeys.MarkerKey7.Equals(key.GetFirstQualifier()))
            {
                Write(Config2.MarkerKeys.MarkerKey7.GetText());
            }
            else
            {
                Write(Config2.MarkerKeys.MarkerKey7.GetText() + StringDecoder2.GetString(1580706436) + key.GetFirstQualifier().GetText());
            }
        }
        else if (Config2.MarkerKeys.MarkerKey4.Equals(key.GetSecondQualifier()))
        {
            Write(Config2.MarkerKeys.MarkerKey9?.ToString() + StringDecoder2.GetString(1580706436) + key.GetFirstQualifier()?.ToString());
        }
        else
        {
            Write(key.GetScope().GetNameInfo().QualifiedName.GetText());
        }
        Write('=');
        return true;
    }

    /// <summary>
    /// A null value yields an empty string instead of reaching EscapeText; otherwise attribute
    /// escaping applies, which leaves '&lt;' and '&gt;' as they are.
    /// </summary>
    public override string EncodeAttributeValue(string value, ScopeHandle scope)
    {
        if (value == null)
        {
            return string.Empty;
        }
        return EscapeText(value, isAttribute: true);
    }

    /// <summary>
    /// Completes the start tag opened by BeginElement after the attributes have been written.
    /// </summary>
    public override void EndElement(Element6 element, ScopeHandle scope)
    {
        Write('>');
    }
}
