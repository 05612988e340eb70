/*
 * Defines element node types for the editor's document tree. Each type reports a tag name and
 * content categories, and most check a candidate child in PrependText. The button, named, meta and
 * span types keep their own state in fields. In the shown code those fields reach the attribute
 * collection only in PrepareAttributes, so the Clone and FromAttributes methods that copy
 * attributes leave out the names the fields manage. FromAttributes works the other way round: it
 * reads the managed attributes into fields and copies the rest. PageRule wraps an element so that
 * it gets a CSS class and padding taken from a section writer's page setup, and then syncs
 * headers.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using ZenbeMex;
using Length = GalnoRas.Editor.HtmlCss.Css.DataTypes.Length;

internal sealed partial class ButtonElement : Element3
{
    public ButtonElement()
    {
    }

    /// <summary>
    /// Returns the stored kind, which PrepareAttributes writes out later; it does not read the
    /// current attribute collection.
    /// </summary>
    internal ButtonKind GetButtonType()
    {
        return buttonType;
    }

    /// <summary>
    /// Any value that is not a named ButtonKind member, such as a cast integer, throws
    /// InvalidEnumArgumentException. After a successful call buttonType always holds a defined
    /// member.
    /// </summary>
    internal void SetButtonType(ButtonKind value)
    {
        if (!Enum.IsDefined(value.GetType(), value))
        {
            throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069049665), (int)value, value.GetType());
        }
        buttonType = value;
    }

    internal string GetControlName()
    {
        return controlName;
    }

    internal void SetControlName(string value)
    {
        controlName = value;
    }

    internal string GetControlValue()
    {
        return controlValue;
    }

    internal void SetControlValue(string value)
    {
        controlValue = value;
    }

    internal bool IsDisabled()
    {
        return isDisabled;
    }

    internal void SetDisabled(bool value)
    {
        isDisabled = value;
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069104012); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Interactive | ElementCategory.FormAssociated; }
    }

    /// <summary>
    /// Copies the four fields into the attribute collection just before serialization. A null or
    /// empty name or value removes its attribute rather than writing an empty one.
    /// </summary>
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
        if (string.IsNullOrEmpty(controlName))
        {
            Attributes.Remove(StringResolver.Resolve(-1069074424));
        }
        else
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069074424), controlName);
        }
        if (string.IsNullOrEmpty(controlValue))
        {
            Attributes.Remove(StringResolver.Resolve(-1069049665));
        }
        else
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069049665), controlValue);
        }
        // A buttonType outside the three listed cases leaves the existing type attribute as it is.
        switch (buttonType)
        {
            case ButtonKind.Submit:
                Attributes.SetAttribute(StringResolver.Resolve(-1069073420), StringResolver.Resolve(-1069104121));
                break;
            case ButtonKind.Reset:
                Attributes.SetAttribute(StringResolver.Resolve(-1069073420), StringResolver.Resolve(-1069104110));
                break;
            case ButtonKind.Button:
                // The Button kind writes the same resolved string that TagName returns.
                Attributes.SetAttribute(StringResolver.Resolve(-1069073420), StringResolver.Resolve(-1069104012));
                break;
        }
        // Disabled is written as a boolean attribute whose value repeats its own name, which is a
        // form FromAttributes reads back as disabled. An enabled button has the attribute removed.
        if (!isDisabled)
        {
            Attributes.Remove(StringResolver.Resolve(-1069076777));
            return;
        }
        Attributes.SetAttribute(StringResolver.Resolve(-1069076777), StringResolver.Resolve(-1069076777));
    }

    /// <summary>
    /// A null value throws. A value whose direct base type is TimestampedElement is accepted with
    /// no further checks. Every other value is cast to HtmlNode and must be phrasing but not
    /// interactive. For example, a child with Category Flow | Phrasing | Interactive throws at the
    /// first test, before the phrasing test runs.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069104082));
        }
        // Only the immediate base type is compared, so a type that derives from TimestampedElement
        // through an intermediate class still goes through the category checks.
        if (value.GetType().BaseType == typeof(TimestampedElement))
        {
            return;
        }
        HtmlNode node = (HtmlNode)(object)value;
        if ((node.Category & ElementCategory.Interactive) == ElementCategory.Interactive)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069105005), node.TagName.ToUpperInvariant(), node.Category, StringResolver.Resolve(-1069104012)), StringResolver.Resolve(-1069104069));
        }
        if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069104717), new object[] { StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069104012).ToUpperInvariant(), node.TagName.ToUpperInvariant(), node.Category }), StringResolver.Resolve(-1069104080));
        }
    }

    /// <summary>
    /// Copies the four fields directly, then only the attributes they do not manage. The managed
    /// attributes are rebuilt from the fields by PrepareAttributes instead of being carried over
    /// twice.
    /// </summary>
    public override HtmlNode Clone()
    {
        ButtonElement element = new ButtonElement();
        element.controlName = controlName;
        element.controlValue = controlValue;
        element.buttonType = buttonType;
        element.isDisabled = isDisabled;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), new string[] { StringResolver.Resolve(-1069074424), StringResolver.Resolve(-1069049665), StringResolver.Resolve(-1069073420), StringResolver.Resolve(-1069076777) });
        return element;
    }

    /// <summary>
    /// When CollectionHelpers.IsEmpty reports the collection empty, a button with default fields is
    /// returned. Otherwise each managed attribute is read into its field and the four managed names
    /// are left out of the final copy.
    /// </summary>
    internal static ButtonElement FromAttributes(AttributeCollection attributes)
    {
        ButtonElement button = new ButtonElement();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return button;
        }
        // Empty strings are skipped here just like absent ones, so the fields keep their defaults.
        string name = attributes.GetAttributeValue(StringResolver.Resolve(-1069074424));
        if (!string.IsNullOrEmpty(name))
        {
            button.SetControlName(name);
        }
        string value = attributes.GetAttributeValue(StringResolver.Resolve(-1069049665));
        if (!string.IsNullOrEmpty(value))
        {
            button.SetControlValue(value);
        }
        string disabled = attributes.GetAttributeValue(StringResolver.Resolve(-1069076777));
        // An empty value or a value equal to the attribute's own name, ignoring case, counts as
        // disabled; any other value leaves the button enabled.
        if (disabled != null && (disabled.Length == 0 || string.Equals(StringResolver.Resolve(-1069076777), disabled, StringComparison.OrdinalIgnoreCase)))
        {
            button.SetDisabled(true);
        }
        // A non-empty type string that matches no kind still becomes Submit through
        // ParseButtonType.
        string type = attributes.GetAttributeValue(StringResolver.Resolve(-1069073420));
        if (!string.IsNullOrEmpty(type))
        {
            button.SetButtonType(ParseButtonType(type));
        }
        AttributeCollection.CopyAttributesExcept(attributes, button.GetAttributes(), new string[] { StringResolver.Resolve(-1069074424), StringResolver.Resolve(-1069049665), StringResolver.Resolve(-1069073420), StringResolver.Resolve(-1069076777) });
        return button;
    }

    /// <summary>
    /// The input is trimmed and lowercased before comparing, so surrounding spaces and letter case
    /// do not matter. Blank input and unrecognised input both fall back to Submit.
    /// </summary>
    private static ButtonKind ParseButtonType(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            return ButtonKind.Submit;
        }
        string kind = value.Trim().ToLowerInvariant();
        if (kind == StringResolver.Resolve(-1069104121))
        {
            return ButtonKind.Submit;
        }
        if (kind == StringResolver.Resolve(-1069104110))
        {
            return ButtonKind.Reset;
        }
        if (kind == StringResolver.Resolve(-1069104012))
        {
            return ButtonKind.Button;
        }
        return ButtonKind.Submit;
    }
}

internal sealed partial class GenericElement : StyleBase
{
    /// <summary>
    /// The tag name is stored lowercased, and a null name throws NullReferenceException from
    /// ToLowerInvariant. Without a category argument, Category reports None.
    /// </summary>
    public GenericElement(string name)
    {
        tagName = name.ToLowerInvariant();
        contentFlags = ElementCategory.None;
    }

    /// <summary>
    /// Same as the single-argument constructor, except the caller chooses which categories Category
    /// reports.
    /// </summary>
    public GenericElement(string name, ElementCategory category)
    {
        tagName = name.ToLowerInvariant();
        contentFlags = category;
    }

    public override string TagName
    {
        get { return tagName; }
    }

    public override ElementCategory Category
    {
        get { return contentFlags; }
    }

    /// <summary>
    /// There are no fields to copy into attributes, so the attributes are serialized as they are
    /// held.
    /// </summary>
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }

    /// <summary>
    /// The clone keeps the tag name and category. It passes null as the exclusion list where other
    /// clones name their managed attributes.
    /// </summary>
    public override HtmlNode Clone()
    {
        GenericElement element = new GenericElement(tagName, contentFlags);
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

/// <summary>
/// Keeps its children of one kind. Apart from TitleElement, each child must be a FragmentElement or
/// else a BlockNode or RawTextElement, and the two groups must not be mixed.
/// </summary>
internal sealed class ListElement : Element3
{
    public ListElement()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069103205); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow; }
    }

    /// <summary>
    /// A null value throws and a TitleElement is accepted at once. Any other value must belong to
    /// one of the two groups and agree with the children already present.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069103214));
        }
        if (value.GetType() == typeof(TitleElement))
        {
            return;
        }
        int fragmentCount;
        int blockCount;
        // These tests use exact type equality, while the loop below uses is. A subclass of these
        // types is therefore rejected as a new child, but it is counted when it is already a
        // child.
        bool isFragment = value.GetType() == typeof(FragmentElement);
        bool isBlock = value.GetType() == typeof(BlockNode) || value.GetType() == typeof(RawTextElement);
        if (!isFragment && !isBlock)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069103185), ((HtmlNode)(object)value).TagName), StringResolver.Resolve(-1069103255));
        }
        // When ChildCount() returns false, the mixing checks are skipped and either allowed kind
        // is accepted.
        if (!ChildCount())
        {
            return;
        }
        fragmentCount = 0;
        blockCount = 0;
        // Children outside both groups, such as a TitleElement, are not counted.
        foreach (HtmlNode child in ChildElements())
        {
            if (child is FragmentElement)
            {
                fragmentCount++;
            }
            else if (child is BlockNode || child is RawTextElement)
            {
                blockCount++;
            }
        }
        // If the existing children already mix both groups, this throws InvalidOperationException
        // whatever is being added.
        if (fragmentCount > 0 && blockCount > 0)
        {
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069103258), fragmentCount, blockCount));
        }
        // Example: with two FragmentElement children, adding a BlockNode throws here and reports
        // the count 2, while adding a third FragmentElement passes every check.
        if (fragmentCount > 0 && isBlock)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069103489), ((HtmlNode)(object)value).TagName, fragmentCount), StringResolver.Resolve(-1069090327));
        }
        if (blockCount > 0 && isFragment)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069090330), ((HtmlNode)(object)value).TagName, blockCount), StringResolver.Resolve(-1069090474));
        }
    }

    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        ListElement element = new ListElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

internal sealed class FlowContainerElement : Element3
{
    public FlowContainerElement()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069089879); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow; }
    }

    /// <summary>
    /// A TextAreaElement is accepted before any category test. Every other value goes to
    /// HtmlNode.ValidateCategory with Flow as the required category.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if ((object)value is TextAreaElement)
        {
            return;
        }
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069089879), value, ElementCategory.Flow);
    }

    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        FlowContainerElement element = new FlowContainerElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

/// <summary>
/// Wraps an Element3 subtype for a document writer and styles it as a page region whose spacing
/// comes from the writer's page setup.
/// </summary>
internal sealed class PageRule<T0> : ElementWrapper<T0> where T0 : Element3, new()
{
    /// <summary>
    /// Create supplies an existing target through this constructor. CreateFromParent uses the base
    /// constructor that takes only the parent.
    /// </summary>
    private PageRule(IDocumentWriter parent, T0 target) : base(target, parent)
    {
    }

    private PageRule(IDocumentWriter parent) : base(parent)
    {
    }

    public static PageRule<T0> Create(IDocumentWriter parent, T0 target)
    {
        return new PageRule<T0>(parent, target);
    }

    internal override string TagName
    {
        get { return StringResolver.Resolve(-1069091311); }
    }

    /// <summary>
    /// Delegates to PageLayout&lt;T0&gt;.Select with the wrapped element and this wrapper's
    /// TagName.
    /// </summary>
    public override StyleNode CreateRules(EditPermission permission)
    {
        return PageLayout<T0>.Select(element, TagName);
    }

    /// <summary>
    /// The writer held by the base class must also implement ISectionWriter, because the page setup
    /// is read only through that interface. Otherwise this throws InvalidCastException naming the
    /// interface.
    /// </summary>
    private ISectionWriter GetSectionWriter()
    {
        ISectionWriter sectionWriter = (object)writer as ISectionWriter;
        if (sectionWriter == null)
        {
            throw new InvalidCastException(string.Format(StringResolver.Resolve(-1069183935), typeof(ISectionWriter)));
        }
        return sectionWriter;
    }

    internal static PageRule<T0> CreateFromParent(IDocumentWriter parent)
    {
        return new PageRule<T0>(parent);
    }

    /// <summary>
    /// Adds a CSS class named after TagName to the wrapped element, then sets a style built from
    /// the page setup.
    /// </summary>
    private static void ApplyPageStyle(PageRule<T0> rule)
    {
        // Page margins are read from the section writer's ZenbeMex PageSetup, so this throws
        // InvalidCastException when the writer is not an ISectionWriter.
        PageSetup pageSetup = rule.GetSectionWriter().GetPageSetup();
        rule.element.GetAttributes().Add(new CssClassList(rule.TagName, false));
        // Top padding is zero. The right, bottom and left sides take RightMargin, FooterDistance
        // and LeftMargin, each in points.
        DeclarationBlock style = new DeclarationBlock(new DeclarationCollection(new PaddingValue(
            PaddingTop.FromLength(Length.UnitlessZero),
            PaddingRight.FromLength(Length.FromValueWithUnit(pageSetup.RightMargin, Length.Unit.Points)),
            BottomPaddingValue.FromLength(Length.FromValueWithUnit(pageSetup.FooterDistance, Length.Unit.Points)),
            PaddingLeft.FromLength(Length.FromValueWithUnit(pageSetup.LeftMargin, Length.Unit.Points))))
        {
            // Caps the height at 40 percent of the page height. For example, a PageHeight of 792
            // points gives a maximum height of 316.8 points.
            MaxHeight.FromLength(Length.FromValueWithUnit(pageSetup.PageHeight * 0.4, Length.Unit.Points))
        });
        rule.element.GetAttributes().ReplaceAttribute(style);
    }

    /// <summary>
    /// Styling runs before the header sync, and the sync reads the page setup again together with
    /// the first stylesheet of WordDocument(). Indexing [0] throws ArgumentOutOfRangeException when
    /// that collection is empty.
    /// </summary>
    internal void Apply()
    {
        PageRule<T0>.ApplyPageStyle(this);
        HeaderFooterSynchronizer.SyncHeaders(GetSectionWriter().GetPageSetup(), element, ((Collection<CssStylesheet>)WordDocument())[0]);
    }
}

internal sealed class PhrasingElement : Element3
{
    public PhrasingElement()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069089171); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing; }
    }

    /// <summary>
    /// A null value throws ArgumentNullException. A child whose Category lacks the Phrasing flag
    /// throws ArgumentException, so flow-only content cannot go inside. Unlike ButtonElement,
    /// interactive children are allowed.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069089179));
        }
        HtmlNode node = (HtmlNode)(object)value;
        if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069104717), new object[] { StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069089166), node.TagName.ToUpperInvariant(), node.Category }), StringResolver.Resolve(-1069089270));
        }
    }

    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        PhrasingElement element = new PhrasingElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

internal sealed partial class NamedElement : Element3
{
    internal NamedElement()
    {
    }

    /// <summary>
    /// Null is accepted and means no name attribute. A non-null name must pass
    /// CssIdentifierValidator.IsValidIdentifier with true as its second argument, or the
    /// constructor throws ArgumentException.
    /// </summary>
    internal NamedElement(string name)
    {
        if (name != null && !CssIdentifierValidator.IsValidIdentifier(name, true))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069092684), name), StringResolver.Resolve(-1069092750));
        }
        nameValue = name;
    }

    public string GetValue()
    {
        return nameValue;
    }

    /// <summary>
    /// Applies the same rule as the constructor. An invalid value throws before the assignment, so
    /// the previous name stays in place.
    /// </summary>
    public void SetValue(string value)
    {
        if (value == null)
        {
            nameValue = null;
            return;
        }
        if (!CssIdentifierValidator.IsValidIdentifier(value, true))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069092684), value), StringResolver.Resolve(-1069092849));
        }
        nameValue = value;
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069092860); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Interactive | ElementCategory.FormAssociated; }
    }

    /// <summary>
    /// Requires phrasing content through ValidateCategory and also rejects a child whose exact type
    /// is NamedElement, so one of these cannot be a direct child of another.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069092848));
        }
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069092860), value, ElementCategory.Phrasing);
        if (value.GetType() == typeof(NamedElement))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069092819), StringResolver.Resolve(-1069091865));
        }
    }

    /// <summary>
    /// A null name removes the attribute. Any other stored value has already passed the identifier
    /// check, so it is written unchanged.
    /// </summary>
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
        if (nameValue == null)
        {
            Attributes.Remove(StringResolver.Resolve(-1069091844));
            return;
        }
        Attributes.SetAttribute(StringResolver.Resolve(-1069091844), nameValue);
    }

    /// <summary>
    /// Passing nameValue through the constructor runs the identifier check again on a value that
    /// passed it when it was stored.
    /// </summary>
    public override HtmlNode Clone()
    {
        NamedElement element = new NamedElement(nameValue);
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), new string[] { StringResolver.Resolve(-1069091844) });
        return element;
    }

    /// <summary>
    /// Unlike the button and meta factories, null attributes throw instead of producing an empty
    /// element. The value read goes through the constructor's identifier check, so an invalid value
    /// in the source throws ArgumentException.
    /// </summary>
    internal static NamedElement FromAttributes(AttributeCollection attributes)
    {
        if (attributes == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069091958));
        }
        NamedElement element = new NamedElement(attributes.GetAttributeValue(StringResolver.Resolve(-1069091844)));
        AttributeCollection.CopyAttributesExcept(attributes, element.GetAttributes(), new string[] { StringResolver.Resolve(-1069091844) });
        return element;
    }
}

internal sealed partial class MetaElement2 : StyleBase, IApplicable
{
    public MetaElement2()
    {
    }

    /// <summary>
    /// Stores the encoding that PrepareAttributes later writes out as Encoding.BodyName.
    /// </summary>
    public MetaElement2(Encoding value)
    {
        encoding = value;
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069086742); }
    }

    /// <summary>
    /// Computed on every read from the current attributes. It is Metadata alone, or Metadata | Flow
    /// | Phrasing once one particular attribute is present, so adding or removing that attribute
    /// changes where the element may be placed.
    /// </summary>
    public override ElementCategory Category
    {
        get
        {
            if (CollectionHelpers.IsEmpty<INamedValue>(Attributes) || !Attributes.Contains(StringResolver.Resolve(-1069091950)))
            {
                return ElementCategory.Metadata;
            }
            return ElementCategory.Metadata | ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    /// <summary>
    /// Each string field is written when it is non-blank or when its attribute already exists, so
    /// an existing attribute is overwritten even by a blank or null field. A null encoding leaves
    /// its attribute untouched.
    /// </summary>
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
        if (encoding != null)
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069069623), encoding.BodyName);
        }
        if (!StringHelpers.IsBlank(nameAttr) || Attributes.Contains(StringResolver.Resolve(-1069074424)))
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069074424), nameAttr);
        }
        if (!StringHelpers.IsBlank(httpEquiv) || Attributes.Contains(StringResolver.Resolve(-1069092295)))
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069092295), httpEquiv);
        }
        if (!StringHelpers.IsBlank(contentAttr) || Attributes.Contains(StringResolver.Resolve(-1069074400)))
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069074400), contentAttr);
        }
    }

    /// <summary>
    /// Copies the four fields and then only the attributes they do not manage, so PrepareAttributes
    /// rebuilds the managed ones from the copied fields.
    /// </summary>
    public override HtmlNode Clone()
    {
        MetaElement2 element = new MetaElement2();
        element.contentAttr = contentAttr;
        element.nameAttr = nameAttr;
        element.httpEquiv = httpEquiv;
        element.encoding = encoding;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), new string[] { StringResolver.Resolve(-1069074424), StringResolver.Resolve(-1069092295), StringResolver.Resolve(-1069074400), StringResolver.Resolve(-1069069623) });
        return element;
    }

    public string GetName()
    {
        return nameAttr;
    }

    public void SetName(string value)
    {
        nameAttr = value;
    }

    public string GetHttpEquiv()
    {
        return httpEquiv;
    }

    public void SetHttpEquiv(string value)
    {
        httpEquiv = value;
    }

    public string GetContent()
    {
        return contentAttr;
    }

    public void SetContent(string value)
    {
        contentAttr = value;
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding value)
    {
        encoding = value;
    }

    /// <summary>
    /// Reference equality short-circuits to true. Otherwise the three strings are compared
    /// ordinally and the encodings with object.Equals, and only then are the remaining attributes
    /// compared with the four managed names left out.
    /// </summary>
    public bool Equals(MetaElement2 other)
    {
        if ((object)other == null)
        {
            return false;
        }
        if ((object)other == (object)this)
        {
            return true;
        }
        if (!string.Equals(nameAttr, other.nameAttr) ||
            !string.Equals(httpEquiv, other.httpEquiv) ||
            !string.Equals(contentAttr, other.contentAttr) ||
            !object.Equals(encoding, other.encoding))
        {
            return false;
        }
        return AttributeCollection.AreEqualExcept(Attributes, other.Attributes, new string[] { StringResolver.Resolve(-1069074424), StringResolver.Resolve(-1069092295), StringResolver.Resolve(-1069074400), StringResolver.Resolve(-1069069623) });
    }

    /// <summary>
    /// A node that is not a MetaElement2 casts to null, and Equals turns that into false.
    /// </summary>
    public bool IsApplicableTo(NodeWrapper node)
    {
        MetaElement2 meta = (object)node as MetaElement2;
        return Equals(meta);
    }

    /// <summary>
    /// Unlike ButtonElement.FromAttributes, a value that is present but empty is kept, because only
    /// null is skipped.
    /// </summary>
    internal static MetaElement2 FromAttributes(AttributeCollection attributes)
    {
        MetaElement2 meta = new MetaElement2();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return meta;
        }
        string name = attributes.GetAttributeValue(StringResolver.Resolve(-1069074424));
        if (name != null)
        {
            meta.SetName(name);
        }
        string httpEquivValue = attributes.GetAttributeValue(StringResolver.Resolve(-1069092295));
        if (httpEquivValue != null)
        {
            meta.SetHttpEquiv(httpEquivValue);
        }
        string content = attributes.GetAttributeValue(StringResolver.Resolve(-1069074400));
        if (content != null)
        {
            meta.SetContent(content);
        }
        string charset = attributes.GetAttributeValue(StringResolver.Resolve(-1069069623));
        if (charset != null)
        {
            try
            {
                // The name is lowercased before the lookup. Encoding.GetEncoding throws
                // ArgumentException for an unknown name, which is caught so the element falls back
                // to UTF-8 instead of failing.
                Encoding parsed = Encoding.GetEncoding(charset.ToLowerInvariant());
                meta.SetEncoding(parsed);
            }
            catch (ArgumentException)
            {
                meta.SetEncoding(Encoding.UTF8);
            }
        }
        AttributeCollection.CopyAttributesExcept(attributes, meta.GetAttributes(), new string[] { StringResolver.Resolve(-1069074424), StringResolver.Resolve(-1069092295), StringResolver.Resolve(-1069074400), StringResolver.Resolve(-1069069623) });
        return meta;
    }
}

internal sealed class FlowOnlyElement : Element3
{
    public FlowOnlyElement()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069090960); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow; }
    }

    /// <summary>
    /// The whole check is left to ValidateCategory with Flow required. Unlike several sibling
    /// types, there is no null check of its own here.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069090960), value, ElementCategory.Flow);
    }

    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        FlowOnlyElement element = new FlowOnlyElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

internal sealed class TextElement3 : Element3
{
    public TextElement3()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069091091); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing; }
    }

    /// <summary>
    /// Same rule as PhrasingElement: null throws and any non-phrasing child throws. The error
    /// message uses this element's tag name in upper case.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069091078));
        }
        HtmlNode node = (HtmlNode)(object)value;
        if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069104717), new object[] { StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069091091).ToUpperInvariant(), node.TagName.ToUpperInvariant(), node.Category }), StringResolver.Resolve(-1069091081));
        }
    }

    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        TextElement3 element = new TextElement3();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

/// <summary>
/// Derives from SectioningElementBase and, unlike the Element3 types here, has no PrepareAttributes
/// override in this class.
/// </summary>
internal sealed class ContainerElement2 : SectioningElementBase
{
    public ContainerElement2()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069094401); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow; }
    }

    /// <summary>
    /// After flow validation, rejects a child whose exact type is ContainerElement2 or
    /// FlowContainer, so neither can sit directly inside this element.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069094401), value, ElementCategory.Flow);
        Type type = value.GetType();
        if (type == typeof(ContainerElement2) || type == typeof(FlowContainer))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069094518), ((HtmlNode)(object)value).TagName), StringResolver.Resolve(-1069094584));
        }
    }

    public override HtmlNode Clone()
    {
        ContainerElement2 element = new ContainerElement2();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

internal sealed class InlineElement2 : Element3
{
    public InlineElement2()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069094894); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing; }
    }

    /// <summary>
    /// Null throws, and a child without the Phrasing flag throws ArgumentException. Interactive
    /// phrasing content is accepted.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069094867));
        }
        HtmlNode node = (HtmlNode)(object)value;
        if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069104717), new object[] { StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069094854), node.TagName.ToUpperInvariant(), node.Category }), StringResolver.Resolve(-1069094859));
        }
    }

    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        InlineElement2 element = new InlineElement2();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), element.GetAttributes(), null);
        return element;
    }
}

internal sealed partial class SpanElement2 : Element3
{
    /// <summary>
    /// span starts at 1, the smallest value SetSpan allows.
    /// </summary>
    public SpanElement2()
    {
        span = 1;
    }

    public byte GetSpan()
    {
        return span;
    }

    /// <summary>
    /// Zero throws ArgumentOutOfRangeException. The byte type keeps the upper bound at 255, so
    /// valid spans are 1 to 255.
    /// </summary>
    public void SetSpan(byte value)
    {
        if (value == 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069094182), value, StringResolver.Resolve(-1069094101));
        }
        span = value;
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069094185); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.None; }
    }

    /// <summary>
    /// The default of 1 is left out unless the attribute already exists. In that case it is
    /// refreshed with the current value, so a span of 1 is written back as "1".
    /// </summary>
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
        if (span > 1 || Attributes.Contains(StringResolver.Resolve(-1069094810)))
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069094810), span.ToString());
        }
    }

    /// <summary>
    /// Copies only the span value.
    /// </summary>
    public override HtmlNode Clone()
    {
        return new SpanElement2 { span = span };
    }

    /// <summary>
    /// A null value is ignored here instead of throwing. Any other child must be exactly
    /// LengthStyle.
    /// </summary>
    protected internal override void PrependText<T>(T value)
    {
        if ((object)value == null)
        {
            return;
        }
        if (value.GetType() != typeof(LengthStyle))
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069094176), ((HtmlNode)(object)value).TagName), StringResolver.Resolve(-1069094218));
        }
    }

    /// <summary>
    /// Parsing uses InvariantCulture and allows leading and trailing whitespace, so " 3 " gives 3.
    /// A value of "0" or "256", non-numeric text, or a missing attribute (TryParse returns false on
    /// null) leaves span at 1.
    /// </summary>
    internal static SpanElement2 FromAttributes(AttributeCollection attributes)
    {
        SpanElement2 element = new SpanElement2();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return element;
        }
        byte parsed;
        if (byte.TryParse(attributes.GetAttributeValue(StringResolver.Resolve(-1069094810)), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out parsed) && parsed > 0)
        {
            element.span = parsed;
        }
        return element;
    }
}
