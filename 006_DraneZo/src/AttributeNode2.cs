using System;

/// <exclude />
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("Attr")]
[Priority(PriorityLevel.High)]
internal sealed class AttributeNode2 : Node3
{
    /// <summary>
    /// Created in the constructor from the given context and bound to this node; Name, LocalName,
    /// NamespaceURI and Prefix all read from it.
    /// </summary>
    private ElementContext2 domNode;
    private Element6 ownerElement;
    /// <summary>
    /// Holds the value only while no owner element is set; it starts as Empty, so a detached
    /// attribute has a value before any assignment.
    /// </summary>
    private AttributeKey3 valueConcrete = AttributeKey3.Empty;

    /// <summary>Constructs an attribute node.</summary>
    /// <param name="node">The attribute context.</param>
    /// <param name="document">The owner document.</param>
    internal AttributeNode2(ElementContext2 node, DocumentContext document) : base(document)
    {
        this.domNode = ElementContext2.Create(this, node);
    }

    /// <summary>Returns attribute name.</summary>
    [DomName("name")]
    public String Name
    {
        get
        {
            return domNode.QualifiedName();
        }
    }

    /// <summary>Returns true.</summary>
    [DomName("specified")]
    public Boolean Specified
    {
        get
        {
            // Always true; an attribute node here is never reported as a default value.
            return true;
        }
    }

    /// <summary>Gets or sets attribute value.</summary>
    [DomName("value")]
    public String Value
    {
        get
        {
            return GetValue().GetLiteralValue();
        }
        set
        {
            AttributeKey3 newValue = ValueFactory.Instance.GetHost().BuildDOMString(value);
            SetValue(newValue);
        }
    }

    /// <summary>Returns the element which owns the attribute.</summary>
    [DomName("ownerElement")]
    public Element6 OwnerElement
    {
        get
        {
            return this.ownerElement;
        }
    }

    /// <summary>Returns the attribute name.</summary>
    public override String NodeName
    {
        get
        {
            return this.Name;
        }
    }

    /// <summary>Gets or sets the value in this Attr.</summary>
    public override String NodeValue
    {
        get
        {
            return this.Value;
        }
        set
        {
            this.Value = value;
        }
    }

    /// <summary>Gets or sets the text content of this node and its descendants. </summary>
    public override String TextContent
    {
        get
        {
            return this.Value;
        }
        set
        {
            this.Value = value;
        }
    }

    /// <summary>
    /// Returns the local part of  the qualified name of this node.</summary>
    public override String LocalName
    {
        get
        {
            return this.domNode.LocalName();
        }
    }

    /// <summary>
    /// Returns the namespace URI of this node.</summary>
    public override String NamespaceURI
    {
        get
        {
            return this.domNode.NamespaceURI();
        }
    }

    /// <summary>
    /// Returns the namespace prefix of this node.</summary>
    public override String Prefix
    {
        get
        {
            return this.domNode.Prefix();
        }
    }

    /// <summary>Return the Attr type.</summary>
    public override UInt16 NodeType
    {
        get
        {
            // 2 is the DOM node type code for an attribute.
            return 2;
        }
    }
    internal ElementContext2 GetQualifiedName()
    {
        return this.domNode;
    }
    /// <summary>
    /// While attached, reads come from the owner element's attribute storage, and the local
    /// valueConcrete is ignored.
    /// </summary>
    internal AttributeKey3 GetValue()
    {
        if (this.ownerElement != null)
        {
            return Element6.GetAttributeConcrete(this.ownerElement, this.domNode).ToAttributeKey();
        }
        return valueConcrete;
    }
    /// <summary>
    /// Writes follow the same rule as GetValue: to the owner element when attached, otherwise to
    /// the local field.
    /// </summary>
    internal void SetValue(AttributeKey3 value)
    {
        if (this.ownerElement != null)
        {
            Element6.SetAttributeConcrete(this.OwnerElement, this.domNode, value);
        }
        else
        {
            this.valueConcrete = value;
        }
    }
    /// <summary>
    /// Attaching clears the local value, because reads and writes now go through the owner element.
    /// </summary>
    internal void AttachTo(Element6 ownerElement)
    {
        this.ownerElement = ownerElement;
        this.valueConcrete = AttributeKey3.Empty;
    }
    internal void AttachTo(Element6 ownerElement, AttributeKey3 value)
    {
        this.ownerElement = null;
        this.valueConcrete = value;
    }

    /// <exclude />
    protected override void Dispose(bool disposing)
    {
        // References are cleared only on an explicit dispose, before the base class runs its own
        // cleanup.
        if (disposing)
        {
            this.domNode = null;
            this.ownerElement = null;
        }
        base.Dispose(disposing);
    }
}
