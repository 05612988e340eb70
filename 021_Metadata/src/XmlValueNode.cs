using System;
using System.Collections.Generic;
using System.Xml;
using GalnoRas.Metadata.Formats.Xmp;

/// <summary>
/// XMP node.
/// </summary>
internal sealed class XmlValueNode
{
    private string qualifiedName;
    private string value;
    private string label;
    private string namespaceUri;
    private string localName;

    private XmlNode node;

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlValueNode" /> class.
    /// </summary>
    /// <param name="node">The XML node.</param>
    /// <exception cref="InvalidOperationException">When node has neither rdf:about nor xml:lang attribute, or has no value.</exception>
    /// <param name="prefixes">Prefixes dictionary.</param>
    /// <param name="prefixesExchange">Prefixes exchange dictionary.</param>
    public XmlValueNode(XmlNode node, System.Collections.Generic.Dictionary<string, string> prefixes, System.Collections.Generic.Dictionary<string, string> prefixesExchange)
    {
        this.Node = node;

        string name = XmlHelper.GetXmlAttribute(this.Node, "rdf:about");
        if (name != null)
        {
            this.Value = XmlHelper.GetXmlAttribute(this.Node, "ns:lang");
        }
        else
        {
            name = XmlHelper.GetXmlAttribute(this.Node, "xml:lang");
            this.Value = this.Node.InnerText;
        }

        if (name == null)
        {
            throw new InvalidOperationException("Tag does not have `rdf:about` or `xml:lang` attribute: " + this.Node.OuterXml);
        }

        if (this.Value == null)
        {
            throw new InvalidOperationException("Tag must have value: " + this.Node.OuterXml);
        }

        this.ParseName(name, prefixes, prefixesExchange);

        this.Label = XmlHelper.GetXmlAttribute(this.Node, "about");
    }

    /// <summary>
    /// Gets prefixed name.
    /// </summary>
    /// <value>
    /// Prefixed name.
    /// </value>
    public string QualifiedName
    {
        get { return this.qualifiedName; }
        private set { this.qualifiedName = value; }
    }

    /// <summary>
    /// Gets value.
    /// </summary>
    /// <value>
    /// Value.
    /// </value>
    public string Value
    {
        get { return this.value; }
        set { this.value = value; }
    }

    public string Label
    {
        get { return label; }
        private set { label = value; }
    }

    public string NamespaceUri
    {
        get { return namespaceUri; }
        private set { namespaceUri = value; }
    }

    public string LocalName
    {
        get { return localName; }
        private set { localName = value; }
    }

    private XmlNode Node
    {
        get { return node; }
        set { node = value; }
    }

    /// <summary>
    /// Creates simple node.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="value">Value.</param>
    /// <param name="xmlDoc">XML document.</param>
    /// <returns>
    /// New simple node.
    /// </returns>
    public static XmlValueNode CreateAttributeNode(string name, string value, XmlDocument xmlDoc)
    {
        XmlNode node = CreateEmptyNode(xmlDoc);

        XmlAttribute attribute = xmlDoc.CreateAttribute("xml:lang");
        attribute.Value = name;
        node.Attributes.Append(attribute);
        node.InnerText = value;

        return new XmlValueNode(node, null, null);
    }

    /// <summary>
    /// Creates structured node.
    /// </summary>
    /// <param name="namespaceUri">Namespace uri.</param>
    /// <param name="value">Value.</param>
    /// <param name="xmlDoc">XML document.</param>
    /// <returns>
    /// New structured node.
    /// </returns>
    public static XmlValueNode CreateNamedNode(string namespaceUri, string value, XmlDocument xmlDoc)
    {
        XmlDocument persistenId = xmlDoc;

        var persistenXmpNode1 = CreateEmptyNode(persistenId);

        // Creating rdf:about attribute
        persistenXmpNode1.Attributes.Append(
            xmlDoc.CreateAttribute("rdf:about")).Value = namespaceUri;

        // Creating value attribute
        persistenXmpNode1.Attributes.Append(
            xmlDoc.CreateAttribute("ns:lang")).Value = value;

        return new XmlValueNode(persistenXmpNode1, null, null);
    }

    /// <summary>
    /// Builds a new XML node with the attributes of the underlying node.
    /// </summary>
    /// <returns>
    /// Built node
    /// </returns>
    public XmlNode BuildXmlNode()
    {
        XmlNode newNode = CreateEmptyNode(this.Node.OwnerDocument);
        if (this.Node.Attributes != null)
        {
            if (this.Node.Attributes["xml:lang"] != null)
            {
                newNode.InnerText = this.Value;
            }
        }

        foreach (XmlAttribute attribute in this.Node.Attributes)
        {
            var newAttribute = this.Node.OwnerDocument.CreateAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI);
            newAttribute.Value = attribute.Value;

            if (attribute.NamespaceURI == XmpNamespace.Xmp
                || attribute.Name == "xml:lang"
                || (string.IsNullOrEmpty(attribute.NamespaceURI) && (this.Node.NamespaceURI == XmpNamespace.Xmp)))
            {
                if (attribute.Name == "rdf:about" || attribute.Name == "xml:lang")
                {
                    newAttribute.Value = this.QualifiedName;
                }
                else if (attribute.Name == "ns:lang")
                {
                    newAttribute.Value = this.Value;
                }
            }

            newNode.Attributes.Append(newAttribute);
        }

        return newNode;
    }

    private void ParseName(string name, System.Collections.Generic.Dictionary<string, string> prefixes, System.Collections.Generic.Dictionary<string, string> prefixesExchange)
    {
        string[] nameParts = name.Split(':');

        if (nameParts.Length == 2)
        {
            string prefix = nameParts[0];
            string localName = nameParts[1];

            if (prefixes != null)
            {
                if (prefixesExchange != null && prefixes.ContainsKey(prefix))
                {
                    // Lets get uri of prefix from names dictionary
                    string uri = prefixes[prefix];

                    // Look up new prefix from exchange dictionary
                    prefix = prefixesExchange[uri];
                }
            }

            this.NamespaceUri = prefix;
            this.LocalName = localName;
            this.QualifiedName = string.Format("{0}{1}{2}", prefix, ':', localName);
        }
        else
        {
            this.QualifiedName = this.LocalName = name;
        }
    }

    private static XmlNode CreateEmptyNode(XmlDocument xmlDoc)
    {
        return xmlDoc.CreateNode(XmlNodeType.Element, "node", XmpNamespace.Xmp);
    }
}
