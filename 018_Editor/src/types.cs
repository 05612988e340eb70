/*
 * Defines element nodes for an HTML-style document tree. Each node pairs a resolved tag name with
 * a content category, checks candidate children, writes its own fields back into attributes,
 * clones itself, and is built from a parsed attribute collection. Most types share one cycle.
 * Parse lifts specific attributes into typed fields and copies the rest with CopyAttributesExcept.
 * SyncAttributes writes those fields back into Attributes. Clone copies the fields and the other
 * attributes, leaving out the field-backed keys so the fields stay their only source.
 * AttachmentNodeBuilder fills its node with one button per attachment of an Aspose.Email message,
 * and EncodedTextElement admits only metadata children, keeping at most one child per managed tag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Aspose.Email;
using GalnoRas.Editor.Options;

/// <summary>
/// Element with three attributes held in string fields. Those fields are copied into Attributes on
/// sync only when they are not blank.
/// </summary>
internal sealed class LinkElement : StyleBase
{
    /// <summary>
    /// Written under the first resolved key in SyncAttributes, Clone and Parse. Stored exactly as
    /// set, so a blank value can sit here without ever being written out.
    /// </summary>
    private string firstAttribute;
    private string secondAttribute;
    private string thirdAttribute;

    public LinkElement()
    {
    }

    public LinkElement(string id)
    {
        this.firstAttribute = id;
    }

    public LinkElement(string id, string rel, string target)
    {
        this.firstAttribute = id;
        this.secondAttribute = rel;
        this.thirdAttribute = target;
    }

    /// <summary>
    /// Resolved on every get with no caching. The same pattern holds for every TagName override
    /// here.
    /// </summary>
    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069087571);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            // An empty collection short-circuits to false, so the branch below returns Metadata. A
            // non-empty collection returns Metadata only if it lacks the resolved attribute. If
            // that attribute is present, the element widens to Metadata, Flow and Phrasing.
            if (!(CollectionHelpers.IsEmpty<INamedValue>(this.Attributes) ? false : this.Attributes.Contains(StringResolver.Resolve(-1069091950))))
            {
                return ElementCategory.Metadata;
            }
            return (ElementCategory.Metadata | ElementCategory.Flow) | ElementCategory.Phrasing;
        }
    }

    /// <summary>
    /// Only non-blank fields are written. Setting a field to blank after an earlier sync leaves the
    /// previously written attribute in place, because nothing here removes it.
    /// </summary>
    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
        if (!StringHelpers.IsBlank(this.firstAttribute))
        {
            this.Attributes.SetAttribute(StringResolver.Resolve(-1069086832), this.firstAttribute);
        }
        if (!StringHelpers.IsBlank(this.secondAttribute))
        {
            this.Attributes.SetAttribute(StringResolver.Resolve(-1069091933), this.secondAttribute);
        }
        if (!StringHelpers.IsBlank(this.thirdAttribute))
        {
            this.Attributes.SetAttribute(StringResolver.Resolve(-1069073420), this.thirdAttribute);
        }
    }

    public override HtmlNode Clone()
    {
        // Fields are copied directly, not through the setter methods, so the clone holds the same
        // values, blank ones included.
        LinkElement emptyElement = new LinkElement();
        emptyElement.firstAttribute = this.firstAttribute;
        emptyElement.secondAttribute = this.secondAttribute;
        emptyElement.thirdAttribute = this.thirdAttribute;
        // The three field-backed keys are left out so the clone's copies of them come only from
        // its fields on the next sync, and never from a stale attribute.
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), new string[]
                                                   {
                                                       StringResolver.Resolve(-1069086832),
                                                       StringResolver.Resolve(-1069091933),
                                                       StringResolver.Resolve(-1069073420)
                                                   });
        return emptyElement;
    }

    /// <summary>
    /// Each getter/setter pair below reads or stores its field with no normalization. ObjectElement
    /// differs here: its setters turn blank values into null.
    /// </summary>
    public string FirstAttribute()
    {
        return this.firstAttribute;
    }

    public void FirstAttribute(string value)
    {
        this.firstAttribute = value;
    }

    public string SecondAttribute()
    {
        return this.secondAttribute;
    }

    public void SecondAttribute(string value)
    {
        this.secondAttribute = value;
    }

    public string ThirdAttribute()
    {
        return this.thirdAttribute;
    }

    public void ThirdAttribute(string value)
    {
        this.thirdAttribute = value;
    }

    /// <summary>
    /// An empty or attribute-less tag yields an element with all three fields null. Each field is
    /// set only when its attribute exists, so a missing attribute keeps null while a present but
    /// blank one is stored.
    /// </summary>
    internal static LinkElement Parse(AttributeCollection htmlTag)
    {
        LinkElement charsetMetadataElement = new LinkElement();
        if (CollectionHelpers.IsEmpty<INamedValue>((IEnumerable<INamedValue>)htmlTag))
        {
            return charsetMetadataElement;
        }
        string id = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069086832));
        if (id != null)
        {
            charsetMetadataElement.FirstAttribute(id);
        }
        string rel = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069091933));
        if (rel != null)
        {
            charsetMetadataElement.SecondAttribute(rel);
        }
        string target = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069073420));
        if (target != null)
        {
            charsetMetadataElement.ThirdAttribute(target);
        }
        // Every attribute except the three lifted into fields is kept as-is on the new element.
        AttributeCollection.CopyAttributesExcept(htmlTag, charsetMetadataElement.GetAttributes(), new string[]
                                                          {
                                                              StringResolver.Resolve(-1069086832),
                                                              StringResolver.Resolve(-1069091933),
                                                              StringResolver.Resolve(-1069073420)
                                                          });
        return charsetMetadataElement;
    }
}

/// <summary>
/// Element with two field-backed attributes. Its category gains Interactive when a particular
/// attribute is present.
/// </summary>
internal sealed class ObjectElement : Element3
{
    private string primaryText;
    private string secondaryText;

    public ObjectElement()
    {
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069091403);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            // With no attributes, or without the resolved attribute, the result is Flow, Phrasing,
            // Embedded and FormAssociated. With that attribute present, Interactive is added.
            if (!(CollectionHelpers.IsEmpty<INamedValue>(this.Attributes) ? false : this.Attributes.Contains(StringResolver.Resolve(-1069092372))))
            {
                return (ElementCategory.Flow | ElementCategory.Phrasing) | ElementCategory.Embedded | ElementCategory.FormAssociated;
            }
            return (((ElementCategory.Flow | ElementCategory.Phrasing) | ElementCategory.Embedded) | ElementCategory.Interactive) | ElementCategory.FormAssociated;
        }
    }

    /// <summary>
    /// Only rejects a null child. Any non-null child passes regardless of its category.
    /// </summary>
    protected internal override void PrependText<T>(T pChild)
    {
        if (ValueValidator2.IsNull((object)pChild))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069091520));
        }
    }

    /// <summary>
    /// primaryText covers three cases: null with the attribute present removes it, non-null sets
    /// it, and null with the attribute absent does nothing.
    /// </summary>
    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
        if (this.primaryText == null && this.Attributes.Contains(StringResolver.Resolve(-1069082198)))
        {
            this.Attributes.Remove(StringResolver.Resolve(-1069082198));
        }
        else if (this.primaryText != null)
        {
            this.Attributes.SetAttribute(StringResolver.Resolve(-1069082198), this.primaryText);
        }
        // The second attribute is written when the field has a value or the key already exists. In
        // the second case it is written with whatever secondaryText currently holds.
        if (this.secondaryText != null || this.Attributes.Contains(StringResolver.Resolve(-1069073420)))
        {
            this.Attributes.SetAttribute(StringResolver.Resolve(-1069073420), this.secondaryText);
        }
    }

    public override HtmlNode Clone()
    {
        ObjectElement emptyElement = new ObjectElement();
        // Fields are copied directly. They were already normalized by the setters or by Parse, so
        // the clone sees the same null-or-value state.
        emptyElement.secondaryText = this.secondaryText;
        emptyElement.primaryText = this.primaryText;
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), new string[]
                                                   {
                                                       StringResolver.Resolve(-1069082198),
                                                       StringResolver.Resolve(-1069073420)
                                                   });
        return emptyElement;
    }

    internal string PrimaryText()
    {
        return this.primaryText;
    }

    /// <summary>
    /// Blank input is stored as null, so the null checks in SyncAttributes treat blank and missing
    /// the same way.
    /// </summary>
    internal void PrimaryText(string value)
    {
        this.primaryText = StringHelpers.IsBlank(value) ? null : value;
    }

    internal string SecondaryText()
    {
        return this.secondaryText;
    }

    internal void SecondaryText(string value)
    {
        this.secondaryText = StringHelpers.IsBlank(value) ? null : value;
    }

    /// <summary>
    /// Both lifted values go through the normalizing setters. A blank attribute therefore ends up
    /// as a null field, and the next SyncAttributes removes or skips it instead of writing it back.
    /// </summary>
    public static ObjectElement Parse(AttributeCollection htmlTag)
    {
        ObjectElement metadataElement = new ObjectElement();
        if (CollectionHelpers.IsEmpty<INamedValue>((IEnumerable<INamedValue>)htmlTag))
        {
            return metadataElement;
        }
        string content = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069082198));
        if (content != null)
        {
            metadataElement.PrimaryText(content);
        }
        string scheme = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069073420));
        if (scheme != null)
        {
            metadataElement.SecondaryText(scheme);
        }
        AttributeCollection.CopyAttributesExcept(htmlTag, metadataElement.GetAttributes(), new string[]
                                                   {
                                                       StringResolver.Resolve(-1069082198),
                                                       StringResolver.Resolve(-1069073420)
                                                   });
        return metadataElement;
    }
}

/// <summary>
/// Element holding one URI-valued attribute as a Uri object. Only phrasing content may be its
/// child.
/// </summary>
internal sealed class SourceElement : Element3
{
    /// <summary>
    /// Null means no such attribute. SyncAttributes removes an existing one in that case.
    /// </summary>
    private Uri source;

    public SourceElement()
    {
    }

    public SourceElement(Uri source)
        : this()
    {
        this.source = source;
    }

    public Uri Source()
    {
        return this.source;
    }

    public void Source(Uri value)
    {
        this.source = value;
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069091064);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    /// <summary>
    /// Delegates the null and category check to HtmlNode.ValidateCategory, requiring the Phrasing
    /// bit on the child.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069091064), child, ElementCategory.Phrasing);
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
        // Existing key: overwrite it with the Uri's string form, or remove it when source is null.
        // Missing key: add it only when source is set.
        if (this.Attributes.Contains(StringResolver.Resolve(-1069104050)))
        {
            if (this.source != null)
            {
                this.Attributes.SetAttribute(StringResolver.Resolve(-1069104050), this.source.ToString());
            }
            else
            {
                this.Attributes.Remove(StringResolver.Resolve(-1069104050));
            }
        }
        else if (this.source != null)
        {
            // Used only when the key is absent. It adds a new declaration object instead of
            // calling SetAttribute.
            this.Attributes.Add(new CssDeclaration3(StringResolver.Resolve(-1069104050), this.source.ToString()));
        }
    }

    public override HtmlNode Clone()
    {
        // The clone shares the same Uri reference. Uri instances are immutable, so this sharing
        // cannot leak changes between the two elements.
        SourceElement emptyElement = new SourceElement(this.source);
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), new string[]
                                                   {
                                                       StringResolver.Resolve(-1069104050)
                                                   });
        return emptyElement;
    }

    internal static SourceElement Parse(AttributeCollection htmlTag)
    {
        SourceElement barePhrasingElement = new SourceElement();
        if (CollectionHelpers.IsEmpty<INamedValue>((IEnumerable<INamedValue>)htmlTag))
        {
            return barePhrasingElement;
        }
        string src = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069104050));
        Uri srcUri;
        // A blank value, or one Uri.TryCreate rejects even as relative or absolute, leaves source
        // null. The raw attribute is still excluded below, so that value is dropped from the
        // element.
        if (!StringHelpers.IsBlank(src) && Uri.TryCreate(src, UriKind.RelativeOrAbsolute, out srcUri))
        {
            barePhrasingElement.Source(srcUri);
        }
        AttributeCollection.CopyAttributesExcept(htmlTag, barePhrasingElement.GetAttributes(), new string[]
                                                       {
                                                           StringResolver.Resolve(-1069104050)
                                                       });
        return barePhrasingElement;
    }
}

/// <summary>
/// Shared base for sectioning-style elements. They report Flow and Sectioning, accept only children
/// carrying the Flow bit, and have no field-backed attributes.
/// </summary>
internal abstract class SectioningElementBase : Element3
{
    protected SectioningElementBase()
    {
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Sectioning;
        }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069094548));
        }
        // Bit test on the child's category. A child with Flow | Phrasing passes, while a child
        // whose category is only Phrasing or only Metadata throws.
        if ((((HtmlNode)(object)child).Category & ElementCategory.Flow) != ElementCategory.Flow)
        {
            // The message is formatted with this element's tag and the child's tag (both
            // upper-cased) plus the child's full category value, which helps show which bit was
            // missing.
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), StringResolver.Resolve(-1069103964),
                              ((HtmlNode)this).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).Category), StringResolver.Resolve(-1069094535));
        }
    }

    /// <summary>
    /// Nothing to sync, because every attribute of these elements lives in Attributes itself.
    /// </summary>
    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
    }
}

internal sealed class SectionElement : SectioningElementBase
{
    public SectionElement()
    {
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069087479);
        }
    }

    /// <summary>
    /// Subclasses supply only the tag name and their own Clone, because the abstract base cannot
    /// create an instance.
    /// </summary>
    public override HtmlNode Clone()
    {
        SectionElement emptyElement = new SectionElement();
        // A null exclusion list copies every attribute, since this element keeps nothing in
        // fields.
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), null);
        return emptyElement;
    }
}

/// <summary>
/// Attribute-free element that accepts only children carrying the Phrasing bit.
/// </summary>
internal sealed class SpanElement3 : Element3
{
    public SpanElement3()
    {
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069109680);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069093923));
        }
        // A child must include Phrasing. A Flow-only child such as a sectioning element is
        // rejected here.
        if ((((HtmlNode)(object)child).Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069093910),
                              ((HtmlNode)(object)child).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).Category), StringResolver.Resolve(-1069093920));
        }
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
    }

    public override HtmlNode Clone()
    {
        SpanElement3 emptyElement = new SpanElement3();
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), null);
        return emptyElement;
    }
}

/// <summary>
/// Builds the element that lists a mail message's attachments, reading the message from the
/// processor held by the MessageAdapter base.
/// </summary>
internal sealed class AttachmentNodeBuilder : MessageAdapter<ParagraphElement>
{
    /// <summary>
    /// Private, so instances come only from Create.
    /// </summary>
    private AttachmentNodeBuilder(IMailMessageProcessor storage)
        : base(storage)
    {
    }

    /// <summary>
    /// Builds a new CssClassList on every access, so each read returns a separate instance carrying
    /// the same resolved class.
    /// </summary>
    internal override CssClassList CreateHandler
    {
        get
        {
            return new CssClassList(StringResolver.Resolve(-1069076705), true);
        }
    }

    internal static AttachmentNodeBuilder Create(IMailMessageProcessor storage)
    {
        return new AttachmentNodeBuilder(storage);
    }

    /// <summary>
    /// Node and Processor come from the base adapter. The node is changed only when attachment
    /// output is enabled and the message has at least one attachment.
    /// </summary>
    internal void AddAttachments()
    {
        Aspose.Email.MailMessage mailMessage = this.Processor.Message();
        if (!this.HasOutputFlag(MailMessageOutput.Attachments) ||
            ((Collection<Attachment>)mailMessage.Attachments).Count == 0)
        {
            return;
        }
        // Adds a fixed attribute value from ValueVariant and then replaces the class attribute.
        // Both happen before any buttons are added, so the node's attributes are set even if
        // adding a child later throws.
        this.Node.GetAttributes().Add((INamedValue)ValueVariant.Variant6);
        if (this.CreateHandler != null)
        {
            this.Node.GetAttributes().ReplaceAttribute((INamedValue)this.CreateHandler);
        }
        // Hands the node and the message's attachment collection to the static overload, which
        // creates the children.
        AttachmentNodeBuilder.AddAttachments((Element3)this.Node, mailMessage.Attachments);
    }

    /// <summary>
    /// Adds one button per attachment, in the collection's enumeration order. An empty collection
    /// returns at once.
    /// </summary>
    private static void AddAttachments(Element3 attachmentsDiv, Aspose.Email.AttachmentCollection attachments)
    {
        if (((Collection<Attachment>)attachments).Count == 0)
        {
            return;
        }
        foreach (Attachment current in (Collection<Attachment>)attachments)
        {
            ButtonElement newAttachment = attachmentsDiv.PrependElement<ButtonElement>(new ButtonElement());
            // Each button is set to the plain button kind and gets the same class and style-name
            // attributes. Only its value and text differ between attachments.
            newAttachment.SetButtonType(ButtonElement.ButtonKind.Button);
            newAttachment.GetAttributes().ReplaceAttribute((INamedValue)new CssClassList(StringResolver.Resolve(-1069076683), true));
            newAttachment.GetAttributes().ReplaceAttribute((INamedValue)new ListStyleName(StringResolver.Resolve(-1069076777), true));
            // The attachment name serves as both the button's control value and its visible text,
            // so two attachments with the same name produce identical buttons.
            newAttachment.SetControlValue(current.Name);
            newAttachment.PrependElement<TextElement2>(new TextElement2(current.Name));
        }
    }
}

/// <summary>
/// Element whose label and typed kind are held in fields, with its form value kept straight in
/// Attributes. Its category depends on its current children.
/// </summary>
internal sealed class ButtonElement2 : Element3
{
    private string label;
    /// <summary>
    /// Defaults to AttributeValueKind.First. SyncAttributes treats that default as not needing to
    /// be written.
    /// </summary>
    private AttributeValueKind buttonType;

    public ButtonElement2()
    {
        this.buttonType = AttributeValueKind.First;
    }

    public string Label()
    {
        return this.label;
    }

    /// <summary>
    /// Blank input clears the label to null, so SyncAttributes skips writing it.
    /// </summary>
    public void Label(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            this.label = null;
            return;
        }
        this.label = value;
    }

    public AttributeValueKind ButtonType()
    {
        return this.buttonType;
    }

    public void ButtonType(AttributeValueKind value)
    {
        this.buttonType = value;
    }

    /// <summary>
    /// Read and written straight through the attribute collection instead of a field. Clone and
    /// Parse therefore carry it along with the other copied attributes.
    /// </summary>
    public string FormValue()
    {
        return this.Attributes.GetValueOrFail(false);
    }

    public void FormValue(string value)
    {
        // Null removes the attribute. Any other value, even an empty string, is written through
        // SetAttributeValue.
        if (value == null)
        {
            this.Attributes.Remove(StringResolver.Resolve(-1069087564));
            return;
        }
        this.Attributes.SetAttributeValue(value);
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069087498);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            // Despite its name, this flag is true when there are no children or when every child
            // carries Phrasing. One child without Phrasing sets it false and stops the loop.
            bool hasNoChildren;
            if (this.ChildElementCount() == 0)
            {
                hasNoChildren = true;
            }
            else
            {
                hasNoChildren = true;
                foreach (HtmlNode current in this.ChildElements())
                {
                    if ((current.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
                    {
                        hasNoChildren = false;
                        break;
                    }
                }
            }
            // Example: a button holding only text-like phrasing children reports Flow | Phrasing |
            // Interactive. Adding one Flow-only child drops it to Flow | Interactive.
            if (!hasNoChildren)
            {
                return ElementCategory.Flow | ElementCategory.Interactive;
            }
            return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Interactive;
        }
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
        if (this.label != null)
        {
            this.Attributes.SetAttribute(StringResolver.Resolve(-1069086832), this.label);
        }
        // Writes the kind when it differs from First, or when the tag already had that attribute.
        // A default-kind button that never had the attribute stays without it.
        if (this.buttonType != AttributeValueKind.First || this.Attributes.Contains(StringResolver.Resolve(-1069100045)))
        {
            this.Attributes.ReplaceAttribute(this.buttonType);
        }
    }

    /// <summary>
    /// The checks run in order. A null child throws. A child whose immediate base type is
    /// TimestampedElement is accepted with no further checks; a deeper subclass does not match and
    /// falls through. A child of this same type throws. Any Interactive child throws. Anything else
    /// must carry Phrasing or Flow.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069104846));
        }
        // Compares BaseType exactly, so only direct subclasses of TimestampedElement skip the
        // remaining checks.
        if (child.GetType().BaseType == typeof(TimestampedElement))
        {
            return;
        }
        if (child.GetType() == base.GetType())
        {
            throw new ArgumentException(StringResolver.Resolve(-1069104945));
        }
        if ((((HtmlNode)(object)child).Category & ElementCategory.Interactive) == ElementCategory.Interactive)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069105005),
                              ((HtmlNode)(object)child).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).Category, StringResolver.Resolve(-1069087498)),
                StringResolver.Resolve(-1069105125));
        }
        // Throws only when both Phrasing and Flow are missing. A child with either bit passes.
        if ((((HtmlNode)(object)child).Category & ElementCategory.Phrasing) != ElementCategory.Phrasing &&
            (((HtmlNode)(object)child).Category & ElementCategory.Flow) != ElementCategory.Flow)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), StringResolver.Resolve(-1069105136), StringResolver.Resolve(-1069146721),
                              ((HtmlNode)(object)child).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).Category), StringResolver.Resolve(-1069105091));
        }
    }

    public override HtmlNode Clone()
    {
        ButtonElement2 emptyElement = new ButtonElement2();
        // Label and kind are copied from fields. Both of their keys are excluded below so the
        // clone writes them from those fields on sync.
        emptyElement.label = this.label;
        emptyElement.buttonType = this.buttonType;
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), new string[]
                                                   {
                                                       StringResolver.Resolve(-1069086832),
                                                       StringResolver.Resolve(-1069100045)
                                                   });
        return emptyElement;
    }

    /// <summary>
    /// Fills the element from a parsed tag. A blank label is ignored, and a missing or unparseable
    /// kind falls back to First.
    /// </summary>
    internal static ButtonElement2 Parse(AttributeCollection htmlTag)
    {
        ButtonElement2 scriptElement = new ButtonElement2();
        if (CollectionHelpers.IsEmpty<INamedValue>((IEnumerable<INamedValue>)htmlTag))
        {
            return scriptElement;
        }
        string src = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069086832));
        if (!StringHelpers.IsBlank(src))
        {
            scriptElement.label = src;
        }
        // ParseOrNull gives null for an absent or unrecognized value, and the next line turns that
        // null into the First default.
        var enumString = AttributeValueKind.ParseOrNull(htmlTag.GetAttributeValue(StringResolver.Resolve(-1069100045)));
        scriptElement.buttonType = enumString != null ? (AttributeValueKind)enumString : AttributeValueKind.First;
        AttributeCollection.CopyAttributesExcept(htmlTag, scriptElement.GetAttributes(), new string[]
                                                 {
                                                     StringResolver.Resolve(-1069086832),
                                                     StringResolver.Resolve(-1069100045)
                                                 });
        return scriptElement;
    }
}

/// <summary>
/// Leaf element with no extra state. It keeps only a tag name and copies all attributes when
/// cloned.
/// </summary>
internal sealed class NavElement : LeafNode
{
    public NavElement()
    {
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069093876);
        }
    }

    public override HtmlNode Clone()
    {
        NavElement emptyElement = new NavElement();
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), null);
        return emptyElement;
    }
}

/// <summary>
/// Element whose single attribute takes one of two QuoteStyle values, stored as a bool. Its
/// children must carry Phrasing.
/// </summary>
internal sealed class DirectionalElement : Element3
{
    /// <summary>
    /// True maps to QuoteStyle.Verbatim and false to QuoteStyle.Alternate. No other value can be
    /// represented.
    /// </summary>
    private bool verbatim;

    internal DirectionalElement(bool seamless)
    {
        this.verbatim = seamless;
    }

    internal QuoteStyle Direction()
    {
        if (this.verbatim)
        {
            return QuoteStyle.Verbatim;
        }
        return QuoteStyle.Alternate;
    }

    /// <summary>
    /// Only the two mapped values are accepted. Any other QuoteStyle throws
    /// ArgumentOutOfRangeException, reporting the value in its attribute form.
    /// </summary>
    internal void Direction(QuoteStyle value)
    {
        if (value == QuoteStyle.Alternate)
        {
            this.verbatim = false;
            return;
        }
        if (value == QuoteStyle.Verbatim)
        {
            this.verbatim = true;
            return;
        }
        throw new ArgumentOutOfRangeException(
            StringResolver.Resolve(-1069104429), value.ToAttributeValue(), StringResolver.Resolve(-1069104408));
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069104505);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069104483));
        }
        if ((((HtmlNode)(object)child).Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069104505).ToUpperInvariant(),
                              ((HtmlNode)(object)child).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).Category), StringResolver.Resolve(-1069104470));
        }
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
        // Always writes the direction, so after sync the attribute is present even when it was
        // missing from the parsed tag.
        this.Attributes.ReplaceAttribute(this.Direction());
    }

    public override HtmlNode Clone()
    {
        // The bool goes through the constructor, and its attribute key is excluded so the clone
        // writes it fresh on sync.
        DirectionalElement emptyElement = new DirectionalElement(this.verbatim);
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), new string[]
                                                   {
                                                       StringResolver.Resolve(-1069074058)
                                                   });
        return emptyElement;
    }

    /// <summary>
    /// Unlike the other Parse methods here, this one never falls back to a default element. A null
    /// collection, a missing, blank or unrecognized value, or a parsed value outside the two
    /// supported ones each throws.
    /// </summary>
    internal static DirectionalElement Parse(AttributeCollection htmlTag)
    {
        if (htmlTag == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069104473));
        }
        string seamlessAttributeValue = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069074058));
        if (seamlessAttributeValue == null)
        {
            // The message includes the collection's attribute count to help explain why the
            // required attribute was not found.
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104452), htmlTag.Count), StringResolver.Resolve(-1069104624));
        }
        if (StringHelpers.IsBlank(seamlessAttributeValue))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069104595), StringResolver.Resolve(-1069103704));
        }
        QuoteStyle? seamlessOption = QuoteStyle.TryParse(seamlessAttributeValue);
        if (!seamlessOption.HasValue)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069103707), seamlessAttributeValue), StringResolver.Resolve(-1069103866));
        }
        DirectionalElement seamlessAttribute;
        // Alternate becomes false and Verbatim becomes true. Any other parsed value reaches the
        // throw below.
        if (seamlessOption.Value == QuoteStyle.Alternate)
        {
            seamlessAttribute = new DirectionalElement(false);
        }
        else
        {
            if (seamlessOption.Value != QuoteStyle.Verbatim)
            {
                throw new ArgumentException(StringResolver.Resolve(-1069103853), StringResolver.Resolve(-1069103915));
            }
            seamlessAttribute = new DirectionalElement(true);
        }
        AttributeCollection.CopyAttributesExcept(htmlTag, seamlessAttribute.GetAttributes(), new string[]
                                                      {
                                                          StringResolver.Resolve(-1069074058)
                                                      });
        return seamlessAttribute;
    }
}

/// <summary>
/// Element holding one string attribute in a field. It refuses children until that string is set.
/// </summary>
internal sealed class LabelElement : Element3
{
    private string text;

    public LabelElement()
        : this(null)
    {
    }

    /// <summary>
    /// Blank input is stored as null, matching the Text setter. The parameterless constructor
    /// passes null through here as well.
    /// </summary>
    public LabelElement(string bases)
    {
        if (StringHelpers.IsBlank(bases))
        {
            this.text = null;
            return;
        }
        this.text = bases;
    }

    public string Text()
    {
        return this.text;
    }

    public void Text(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            this.text = null;
            return;
        }
        this.text = value;
    }

    /// <summary>
    /// Both PrependText and SyncAttributes depend on this null test.
    /// </summary>
    public bool HasText()
    {
        return this.text != null;
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069093225);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    /// <summary>
    /// Checks the Phrasing category first, then requires text to be present. Adding a child to an
    /// element with no text throws InvalidOperationException naming the child's tag.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069093225), child, ElementCategory.Phrasing);
        if (!this.HasText())
        {
            throw new InvalidOperationException(
                string.Format(StringResolver.Resolve(-1069093204), ((HtmlNode)(object)child).TagName.ToUpperInvariant()));
        }
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
        // Null text removes the attribute, so clearing the text also clears it from the output.
        if (this.text == null)
        {
            this.Attributes.Remove(StringResolver.Resolve(-1069093347));
            return;
        }
        this.Attributes.SetAttribute(StringResolver.Resolve(-1069093347), this.text);
    }

    public override HtmlNode Clone()
    {
        // The constructor applies the same blank-to-null rule, so the clone's text matches this
        // element's text.
        LabelElement emptyElement = new LabelElement(this.text);
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), new string[]
                                                   {
                                                       StringResolver.Resolve(-1069093347)
                                                   });
        return emptyElement;
    }

    internal static LabelElement Parse(AttributeCollection htmlTag)
    {
        LabelElement baseElement = new LabelElement();
        if (CollectionHelpers.IsEmpty<INamedValue>((IEnumerable<INamedValue>)htmlTag))
        {
            return baseElement;
        }
        string href = htmlTag.GetAttributeValue(StringResolver.Resolve(-1069093347));
        // Passes through the Text setter, so a blank attribute value becomes null and
        // SyncAttributes later removes that attribute.
        baseElement.Text(href);
        AttributeCollection.CopyAttributesExcept(htmlTag, baseElement.GetAttributes(), new string[]
                                               {
                                                   StringResolver.Resolve(-1069093347)
                                               });
        return baseElement;
    }
}

/// <summary>
/// Attribute-free element whose children must carry Phrasing.
/// </summary>
internal sealed class TimeElement : Element3
{
    public TimeElement()
    {
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069103145);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069103124));
        }
        // The error message is built from the element's tag upper-cased and the child's tag and
        // category. MarkElement and DirectionalElement use the same format.
        if ((((HtmlNode)(object)child).Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069103145).ToUpperInvariant(),
                              ((HtmlNode)(object)child).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).Category), StringResolver.Resolve(-1069103111));
        }
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
    }

    public override HtmlNode Clone()
    {
        TimeElement emptyElement = new TimeElement();
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), null);
        return emptyElement;
    }
}

/// <summary>
/// Attribute-free element whose children must carry Phrasing. It follows the same pattern as
/// TimeElement.
/// </summary>
internal sealed class MarkElement : Element3
{
    public MarkElement()
    {
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069049597);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069089817));
        }
        // A Flow-only child throws ArgumentException, while any child with the Phrasing bit is
        // accepted.
        if ((((HtmlNode)(object)child).Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069049597).ToUpperInvariant(),
                              ((HtmlNode)(object)child).TagName.ToUpperInvariant(),
                              ((HtmlNode)(object)child).Category), StringResolver.Resolve(-1069089796));
        }
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
    }

    public override HtmlNode Clone()
    {
        MarkElement emptyElement = new MarkElement();
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), null);
        return emptyElement;
    }
}

/// <summary>
/// Container that reports no category and no child support, yet admits metadata children through
/// its insert and prepend overrides. It keeps at most one child per managed tag and exposes that
/// child's text and encoding.
/// </summary>
internal sealed class EncodedTextElement : Element3
{
    public EncodedTextElement()
    {
    }

    public override string TagName
    {
        get
        {
            return StringResolver.Resolve(-1069087589);
        }
    }

    public override ElementCategory Category
    {
        get
        {
            return ElementCategory.None;
        }
    }

    /// <summary>
    /// Empty override, so the child checks are done in the InsertElement and PrependElement
    /// overrides instead.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
    }

    /// <summary>
    /// A null child throws. A child without the Metadata bit throws. A MetaElement is merged into
    /// the first existing child with the resolved tag instead of being added, and any other
    /// metadata child goes to the base insert.
    /// </summary>
    public override T InsertElement<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069090014));
        }
        if ((((HtmlNode)(object)child).Category & ElementCategory.Metadata) != ElementCategory.Metadata)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069089985));
        }
        MetaElement titleMetadataElement;
        if ((titleMetadataElement = (object)child as MetaElement) != null)
        {
            List<HtmlNode> titleMetadataChildren = this.FindElementsByTag(StringResolver.Resolve(-1069073416));
            // No existing match, so the new MetaElement is inserted and returned cast to T.
            if (titleMetadataChildren.Count == 0)
            {
                return base.InsertElement<MetaElement>(titleMetadataElement).As<T>();
            }
            MetaElement existingTitleMetadataElement = titleMetadataChildren[0].As<MetaElement>();
            // The existing child keeps its text unless that text is null, in which case it takes
            // the incoming element's text. Either way the incoming element is discarded and the
            // existing one is returned.
            if (existingTitleMetadataElement.GetText() == null)
            {
                existingTitleMetadataElement.SetText(titleMetadataElement.GetText());
            }
            return existingTitleMetadataElement.As<T>();
        }
        return base.InsertElement<T>(child);
    }

    /// <summary>
    /// Same rules as InsertElement, but an unmatched child is added through the base prepend.
    /// </summary>
    public override T PrependElement<T>(T child)
    {
        if (ValueValidator2.IsNull((object)child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069090055));
        }
        if ((((HtmlNode)(object)child).Category & ElementCategory.Metadata) != ElementCategory.Metadata)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069089985));
        }
        MetaElement titleMetadataElement;
        if ((titleMetadataElement = (object)child as MetaElement) != null)
        {
            List<HtmlNode> titleMetadataChildren = this.FindElementsByTag(StringResolver.Resolve(-1069073416));
            if (titleMetadataChildren.Count == 0)
            {
                return base.PrependElement<MetaElement>(titleMetadataElement).As<T>();
            }
            MetaElement existingTitleMetadataElement = titleMetadataChildren[0].As<MetaElement>();
            if (existingTitleMetadataElement.GetText() == null)
            {
                existingTitleMetadataElement.SetText(titleMetadataElement.GetText());
            }
            return existingTitleMetadataElement.As<T>();
        }
        return base.PrependElement<T>(child);
    }

    /// <summary>
    /// Reports false even though the overrides above still add metadata children.
    /// </summary>
    public override bool AllowsChildren
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Free-form comments, plain appends and clearing all children are not supported and throw
    /// NotSupportedException.
    /// </summary>
    public override Element3 AppendComment(string comment)
    {
        throw new NotSupportedException(StringResolver.Resolve(-1069090058));
    }

    public override Element3 Append(string className)
    {
        throw new NotSupportedException(StringResolver.Resolve(-1069090058));
    }

    public override void RemoveChildren()
    {
        throw new NotSupportedException(StringResolver.Resolve(-1069090215));
    }

    protected internal override void SyncAttributes(ISerializationOptions htmlWriter)
    {
    }

    public override HtmlNode Clone()
    {
        EncodedTextElement emptyElement = new EncodedTextElement();
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), emptyElement.GetAttributes(), null);
        return emptyElement;
    }

    /// <summary>
    /// Returns null when no child has the resolved tag, or when the first such child is not a
    /// MetaElement. Otherwise it returns that child's text.
    /// </summary>
    public string TextContent()
    {
        List<HtmlNode> titleMetadataChildren = this.FindElementsByTag(StringResolver.Resolve(-1069073416));
        if (CollectionHelpers.IsEmpty<HtmlNode>(titleMetadataChildren))
        {
            return null;
        }
        MetaElement child = titleMetadataChildren[0] as MetaElement;
        if (child == null)
        {
            return null;
        }
        return child.GetText();
    }

    public void TextContent(string value)
    {
        // Null becomes an empty string, so after this call the getter returns "" rather than null.
        string titleDataText = value == null ? string.Empty : value;
        List<HtmlNode> titleMetadataChildren = this.FindElementsByTag(StringResolver.Resolve(-1069073416));
        if (CollectionHelpers.IsEmpty<HtmlNode>(titleMetadataChildren))
        {
            MetaElement titleMetadataChild = new MetaElement(titleDataText);
            // Calls the base prepend directly, skipping this class's metadata and merge checks
            // because the tag was just found to be absent.
            base.PrependElement<MetaElement>(titleMetadataChild);
            return;
        }
        MetaElement titleMetadataChild2 = titleMetadataChildren[0] as MetaElement;
        // A first match of another type is an error here, while the getter just returns null for
        // the same case.
        if (titleMetadataChild2 == null)
        {
            throw new InvalidOperationException(
                string.Format(StringResolver.Resolve(-1069090179), titleMetadataChildren[0].GetType().FullName));
        }
        titleMetadataChild2.SetText(titleDataText);
    }

    /// <summary>
    /// Reads from the first child with the charset-related resolved tag. It returns null when there
    /// is none, or when that child is not a MetaElement2.
    /// </summary>
    public Encoding Encoding()
    {
        List<HtmlNode> charsetMetadataChildren = this.FindElementsByTag(StringResolver.Resolve(-1069086742));
        if (CollectionHelpers.IsEmpty<HtmlNode>(charsetMetadataChildren))
        {
            return null;
        }
        MetaElement2 child = charsetMetadataChildren[0] as MetaElement2;
        if (child == null)
        {
            return null;
        }
        return child.GetEncoding();
    }

    /// <summary>
    /// Creates a MetaElement2 through the base insert when none exists, otherwise updates the first
    /// match. The value is passed on unchanged, including null.
    /// </summary>
    public void Encoding(Encoding value)
    {
        List<HtmlNode> charsetMetadataChildren = this.FindElementsByTag(StringResolver.Resolve(-1069086742));
        if (CollectionHelpers.IsEmpty<HtmlNode>(charsetMetadataChildren))
        {
            MetaElement2 newCharsetMetadataChild = new MetaElement2(value);
            base.InsertElement<MetaElement2>(newCharsetMetadataChild);
            return;
        }
        MetaElement2 charsetMetadataChild = charsetMetadataChildren[0] as MetaElement2;
        if (charsetMetadataChild == null)
        {
            // Throws when the first matching child is another type, reporting that type's full
            // name, instead of replacing it.
            throw new InvalidOperationException(
                string.Format(StringResolver.Resolve(-1069089299), charsetMetadataChildren[0].GetType().FullName));
        }
        charsetMetadataChild.SetEncoding(value);
    }
}
