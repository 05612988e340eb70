/*
 * Represents a scriptable DOM attribute node whose value lives in one of two places. While
 * attached, the value sits in the owner element's attribute entry, reached through Element6; while
 * detached, it sits in the node's own field. Value, NodeValue and TextContent all go through
 * ResolveValue and WriteValue, which choose the place by whether ownerElement is set. AttachTo and
 * DetachWithValue switch between the two states, so whoever detaches the node must pass the
 * current value or it is lost.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Узел атрибута в дереве документа.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("Attr")]
[Scope(ElementKind.Attribute)]
internal sealed class DomAttribute : Node4
{
    private QualifiedName name;
    private Element6 ownerElement;
    /// <summary>
    /// Null until a value is written while detached or handed over on detach; cleared again on
    /// attach.
    /// </summary>
    private NullableText value = NullableText.Null;

    internal DomAttribute(QualifiedName name, DomDocument document)
        : base(document)
    {
        this.name = QualifiedName.NormalizeFor(this, name);
    }

    [Tag("name")]
    public string Name
    {
        get
        {
            return name.Value();
        }
    }

    [Tag("specified")]
    public bool Specified
    {
        get
        {
            // Always reports true, whatever value is held.
            return true;
        }
    }

    [Tag("value")]
    public string Value
    {
        get
        {
            return ResolveValue().GetText();
        }

        set
        {
            // The text is interned in the current shared text table before it is stored.
            NullableText text = TextTable.Shared.GetCurrent().Intern(value);
            WriteValue(text);
        }
    }

    [Tag("ownerElement")]
    public Element6 OwnerElement
    {
        get
        {
            return ownerElement;
        }
    }

    public override string NodeName
    {
        get
        {
            return Name;
        }
    }

    public override string NodeValue
    {
        get
        {
            return Value;
        }

        set
        {
            Value = value;
        }
    }

    public override string TextContent
    {
        get
        {
            return Value;
        }

        set
        {
            Value = value;
        }
    }

    public override string LocalName
    {
        get
        {
            return name.NamespaceUri();
        }
    }

    public override string NamespaceURI
    {
        get
        {
            return name.Prefix();
        }
    }

    public override string Prefix
    {
        get
        {
            return name.LocalName();
        }
    }

    public override ushort NodeType
    {
        get
        {
            // 2 is the DOM node type code for attributes.
            return 2;
        }
    }

    internal QualifiedName GetOwnerNode()
    {
        return name;
    }

    internal NullableText ResolveValue()
    {
        if (ownerElement == null)
        {
            return value;
        }

        // While attached, the value is read from the owner's entry for this name, not from the
        // local field.
        return Element6.FindAttributeByQualifiedName(ownerElement, name).GetStoredValue();
    }

    internal void WriteValue(NullableText text)
    {
        // While attached, writing goes to the owner element and returns early, leaving the local
        // field untouched.
        if (ownerElement != null)
        {
            Element6.SetAttributeEntry(OwnerElement, name, text);
            return;
        }

        value = text;
    }

    internal void AttachTo(Element6 owner)
    {
        ownerElement = owner;
        // The local copy is dropped because the owner element now holds the value.
        value = NullableText.Null;
    }

    internal void DetachWithValue(Element6 owner, NullableText text)
    {
        ownerElement = null;
        value = text;
    }

    protected override void Dispose2(bool disposing)
    {
        if (disposing)
        {
            name = null;
            ownerElement = null;
        }

        base.Dispose2(disposing);
    }
}
