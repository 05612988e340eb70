using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DraneZo;

#nullable disable

/// <summary>
///     Represents an XMP field.
///     This is an abstract superclass intended as a common base class for
///     XMP struct, array and property nodes.
/// </summary>
internal abstract class XmpNode : IXmpMetadataField, IXmlNodeStore
{
    /// <summary>
    /// One XML document per thread, shared by all nodes on that thread, so nodes and attributes
    /// made here all belong to it.
    /// </summary>
    [ThreadStatic] private static SafeXmlDocument _doc;
    private readonly INamespaceResolver2 _owner;
    private XmpField _fieldValue;
    private readonly List<XmpField> _innerFields = new List<XmpField>();
    /// <summary>
    /// AddChildField and RemoveChildField lock on this; ChildFields and HasChildFields read without
    /// it.
    /// </summary>
    private readonly object _innerFieldsLock = new object();

    public abstract XmlNode ReadNode();

    public abstract void WriteNode(XmlNode node);

    public abstract bool CanRead(XmlNode node);

    public abstract XmpFieldType FieldType { get; }

    /// <summary>
    ///     Creates new instance of an <see cref="XmpNode" /> for the specified field.
    /// </summary>
    /// <param name="field">
    ///     The field of new instance of a <see cref="XmpNode" />.
    /// </param>
    /// <param name="data">
    ///     Parameters for root, default namespaces, namespace prefixes for an <see cref="XmpNode" />.
    /// </param>
    /// <param name="allowEmpty">
    ///     Specifies should be exception thrown if <paramref name="data" /> eq null or new instance should be created.
    /// </param>
    protected XmpNode(XmpField field, INamespaceResolver2 data, bool allowEmpty = false)
        : this(data, allowEmpty)
    {
        // The field's prefix is mapped only if the resolver does not know it yet; an existing
        // mapping is kept, even to a different namespace.
        if (data.Resolve(field.Prefix) == null) data.AddMapping(field.Prefix, field.NamespaceUri);
        _fieldValue = field;
    }

    /// <summary>
    ///     Creates new instance of an empty <see cref="XmpNode" />.
    /// </summary>
    /// <param name="data">
    ///     Parameters for root, default namespaces, namespace prefixes for an <see cref="XmpNode" />.
    /// </param>
    /// <param name="allowEmpty">
    ///     Specifies should be exception thrown if <paramref name="data" /> eq null or new instance should be created.
    /// </param>
    protected XmpNode(INamespaceResolver2 data, bool allowEmpty = false)
    {
        // A null resolver is accepted only with allowEmpty; the node then serves as its own
        // resolver, so a subclass allowing null must implement INamespaceResolver2, or the
        // resolver is null.
        if (data == null)
            if (!allowEmpty)
                throw new ArgumentNullException("data");

        _fieldValue = XmpField.Empty;
        _owner = data == null ? this as INamespaceResolver2 : data;
    }

    /// <summary>
    /// Returns the string value of this part of the XMP information
    /// </summary>
    /// <returns>string value of <see cref="XmpNode"/></returns>
    public override string ToString()
    {
        return Field.Name + ": " + Field.Value;
    }

    /// <summary>
    ///     Returns locker object for internal fields collection.
    /// </summary>
    /// <returns></returns>
    protected object GetSyncRoot()
    {
        return _innerFieldsLock;
    }

    /// <summary>
    ///     Returns namespace data of an <see cref="XmpNode" />.
    /// </summary>
    public INamespaceResolver2 NamespaceContext => _owner;

    /// <summary>
    ///     Returns <see cref="XmpField" /> data of an <see cref="XmpNode" />.
    /// </summary>
    public virtual XmpField Field => _fieldValue;

    /// <summary>
    ///     Sets <see cref="XmpField" /> data for an <see cref="XmpNode" />.
    /// </summary>
    /// <param name="xmpField">
    ///     <see cref="XmpField" /> data for an <see cref="XmpNode" />.
    /// </param>
    protected virtual void SetField(XmpField xmpField)
    {
        _fieldValue = xmpField;
    }

    /// <summary>
    ///     Returns array of inner members of an <see cref="XmpNode" />.
    /// </summary>
    public XmpField[] ChildFields => _innerFields.ToArray();

    /// <summary>
    ///     Whether <see cref="XmpNode" /> has its inner members.
    /// </summary>
    public bool HasChildFields => _innerFields.Count > 0;

    /// <summary>
    ///     Add a child field.
    /// </summary>
    /// <param name="field">
    ///     The field to add.
    /// </param>
    public void AddChildField(XmpField field)
    {
        // Checks run in a fixed order, so a field failing several of them gets the first matching
        // exception.
        lock (_innerFieldsLock)
        {
            if (!IsFieldAllowed(field))
                throw new InvalidOperationException("You cannot add this field to this container.");
            if (field.IsEmpty)
                throw new ArgumentException("Can't add empty field into container");
            if (_innerFields.IndexOf(field) >= 0)
                throw new ArgumentException("Can't add field twice");
            // The language tag can only be the first child.
            if (field == XmpField.Lang && _innerFields.Count > 0)
                throw new ArgumentException("Can't add language tag");
            // Once the language tag is the only child, nothing else can be added, so a
            // language-tagged list stays at that one entry.
            if (_innerFields.Count == 1 && _innerFields[0] == XmpField.Lang)
                throw new InvalidOperationException("Can't add another field, list can't contain only language tag");
            if (_innerFields.Contains(field))
                throw new ArgumentException("Field already exists in a container");
            _innerFields.Add(field);
        }
    }

    /// <summary>
    ///     Removes the <see cref="XmpField" /> with the specific name from the list of nested properties of the <see cref="XmpNode" />.
    /// </summary>
    /// <param name="name"></param>
    public void RemoveChildField(string name)
    {
        lock (_innerFieldsLock)
        {
            // Iterates a copy so removing from the list does not break the loop; only the first
            // field with the name is removed.
            foreach (var innerField in ChildFields)
                if (innerField.Name == name)
                {
                    _innerFields.Remove(innerField);
                    return;
                }
        }
    }

    /// <summary>
    ///     Checks whether the <paramref name="node" /> holds a nested structure.
    /// </summary>
    /// <param name="node">
    ///     Node to check.
    /// </param>
    protected bool IsStructNode(XmlNode node)
    {
        // Two struct forms are recognised: a nested title element holding a local-name element, or
        // a node whose parse-type attribute is "Resource" with a local-name child.
        if (node != null && node.HasChildNodes &&
            FindChildNode(node, NamespaceContext.GetTitle()) != null &&
            FindChildNode(FindChildNode(node, NamespaceContext.GetTitle()),
                NamespaceContext.GetLocalName()) != null)
            return true;

        if (node != null && node.Attributes != null &&
            node.Attributes[NamespaceContext.GetParseType()] != null &&
            node.Attributes[NamespaceContext.GetParseType()].Value == "Resource" &&
            FindChildNode(node, NamespaceContext.GetLocalName()) != null) return true;
        return false;
    }

    protected static XmlDocument GetDocument()
    {
        // Created lazily because a thread-static initializer would only run on the first thread.
        if (_doc == null)
            _doc = new SafeXmlDocument();
        return _doc;
    }

    protected virtual XmlNode ParseChildren(XmlNode node)
    {
        var currentNode = node;
        // For a struct, attributes of the nested element become children, except namespace
        // declarations.
        if (IsStructNode(node))
        {
            var rdfNode = FindChildNode(node, NamespaceContext.GetTitle()) ?? node;
            foreach (XmlAttribute attribute in rdfNode.Attributes)
                if (attribute.Prefix != "xmlns" && attribute.Name != NamespaceContext.GetParseType())
                    AddChildField(new XmpField(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI,
                        (XmpValue) attribute.Value));

            foreach (XmlNode childNode in rdfNode.ChildNodes)
            {
                // The local-name element becomes the node returned to the caller; other children
                // become child fields, and only the last matching element is kept.
                if (childNode.NodeType == XmlNodeType.Element && childNode.Name == NamespaceContext.GetLocalName())
                    currentNode = childNode;
                else
                {
                    var item = CreateFieldFromNode(childNode, NamespaceContext);
                    if (item != null)
                        AddChildField(item.Field);
                }
            }

            // A struct without that element is rejected rather than parsed as itself.
            if (ReferenceEquals(currentNode, node))
                throw new ArgumentException("Specified array is not a valid RDF Bag, Sequence or Alternative");
        }
        else
        {
            // A non-struct node contributes only its language attribute as a child, if present.
            var attribute = node.Attributes[XmpField.Lang.Name];
            if (attribute != null) AddChildField(new XmpField(XmpField.Lang, new XmpValue(attribute.Value)));
        }

        return currentNode;
    }

    protected virtual bool IsFieldAllowed(XmpField field)
    {
        return true;
    }

    /// <summary>
    /// Numbers use the invariant culture so output does not vary with the current culture; a double
    /// keeps its original text when it has one.
    /// </summary>
    protected static string FormatValue(XmpValue value)
    {
        if (value == null)
            throw new ArgumentNullException("value");
        if (value.IsInteger)
            return value.ToInteger().ToString((IFormatProvider) CultureInfo.InvariantCulture);
        if (value.IsDouble)
        {
            if (string.IsNullOrEmpty(value.ToStringValue()))
                return value.ToDouble().ToString((IFormatProvider) CultureInfo.InvariantCulture);
            return value.ToStringValue();
        }

        if (value.IsDateTime)
            return CommonHelpers.FormatDateString(value.ToDateTime());
        return value.ToString();
    }

    public static IXmpMetadataField CreateFieldFromNode(XmlNode xmlNode, INamespaceResolver2 properties)
    {
        switch (properties.GetDocument2().Resolve(xmlNode))
        {
            case XmpFieldType.Struct:
                return new XmpRuleList(xmlNode, properties);
            case XmpFieldType.Array:
                return new ArrayField(xmlNode, properties);
            case XmpFieldType.Property:
                return new XmpTextField(xmlNode, properties);
            case XmpFieldType.Unknown:
                // Unknown nodes are still wrapped, while CreateFieldFromField returns null for the
                // same type.
                return new XmpPacketNode(xmlNode, properties, false);
            default:
                throw new ArgumentOutOfRangeException("xmlNode");
        }
    }

    public static IXmpMetadataField CreateFieldFromField(XmpField field, INamespaceResolver2 properties)
    {
        switch (field.FieldType)
        {
            case XmpFieldType.Struct:
                return new XmpRuleList(field, properties);
            case XmpFieldType.Array:
                return new ArrayField(field, properties);
            case XmpFieldType.Property:
                return new XmpTextField(field, properties);
            case XmpFieldType.Unknown:
                return null;
            default:
                throw new ArgumentOutOfRangeException("field");
        }
    }

    protected XmlElement AppendToElement(XmlElement element)
    {
        XmlElement resultElement = element;
        if (!HasChildFields)
            return resultElement;
        // A lone language tag is written as an attribute on the element itself rather than as a
        // nested element.
        if (ChildFields.Length == 1 && ChildFields[0] == XmpField.Lang)
        {
            var innerField = ChildFields[0];
            var attribute = GetDocument()
                .CreateAttribute(innerField.Prefix, innerField.LocalName, innerField.NamespaceUri);
            attribute.Value = innerField.Value.ToString();
            resultElement.Attributes.Append(attribute);
        }
        else
        {
            // Otherwise children go into a new nested element, and a further element appended
            // inside it is returned so callers write the value there.
            var rdfElement = GetDocument().CreateElement(NamespaceContext.GetPrefix(),
                StringDecoder2.GetString(1580487018), NamespaceContext.GetNamespaceUri());
            foreach (var innerField in ChildFields)
            {
                // Unknown child types give null here and are skipped.
                var xmp = CreateFieldFromField(innerField, NamespaceContext);
                if (xmp != null)
                    rdfElement.AppendChild(xmp.ReadNode());
            }

            resultElement.AppendChild(rdfElement);
            var item = GetDocument().CreateElement(NamespaceContext.GetPrefix(),
                StringDecoder2.GetString(1580704460), NamespaceContext.GetNamespaceUri());
            rdfElement.AppendChild(item);
            resultElement = item;
        }

        return resultElement;
    }

    /// <summary>
    ///     Try find the child node with specified name
    /// </summary>
    /// <param name="parentNode">
    ///     Parent node in which we are looking for child<paramref name="parentNode" />.
    /// </param>
    /// <param name="name">
    ///     Name of the child of the parent node.
    /// </param>
    /// <returns>
    ///     Child node if founded, otherwise null.
    /// </returns>
    protected static XmlNode FindChildNode(XmlNode parentNode, string name)
    {
        // Matches by qualified name, so a different prefix does not match; returns the first match
        // or null.
        XmlNode result = default;
        if (parentNode.HasChildNodes)
            foreach (XmlNode childNode in parentNode.ChildNodes)
            {
                if (childNode.Name == name)
                {
                    result = childNode;
                    break;
                }
            }

        return result;
    }
}
