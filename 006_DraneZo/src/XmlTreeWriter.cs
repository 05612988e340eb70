/*
 * Builds an XmlDocument from a tree of ConfigNode2 templates. WriteNode turns each node into an
 * element, turns its PropertyEntry2 entries into attributes or text, and recurses into its child
 * nodes. A stack of open elements decides where each new element goes: under the top of the stack,
 * or on the document itself when the stack is empty. SetDocument must supply the document before
 * WriteNode runs.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.Xml.XPath;

internal sealed class XmlTreeWriter
{
    private XmlDocument _xml;
    /// <summary>
    /// When false, a node with a raw value becomes a text-only element and its container is never
    /// read; when true, the raw value becomes the text of the full element.
    /// </summary>
    private bool _allInOne = false;
    /// <summary>
    /// Holds the open XmlElement objects; WriteNode pushes an element before visiting its children
    /// and pops it afterwards.
    /// </summary>
    private Stack _parentElementsStack = new Stack();

    public XmlTreeWriter()
    {
    }

    internal bool GetInlineText()
    {
        return _allInOne;
    }

    internal void SetInlineText(bool value)
    {
        _allInOne = value;
    }

    internal XmlDocument GetDocument()
    {
        return _xml;
    }

    internal void SetDocument(XmlDocument value)
    {
        _xml = value;
    }

    private XmlElement _peekCurrentElement()
    {
        if (_parentElementsStack.Count > 0)
            return (XmlElement)_parentElementsStack.Peek();
        return null;
    }

    private XmlElement _appendElement(ConfigNode2 template)
    {
        return this._appendElement(template.GetPrefix(), template.GetName(), template.GetLocaleName());
    }

    private XmlElement _appendElement(string prefix, string localName, string namespaceUri)
    {
        XmlElement resultElem = _xml.CreateElement(prefix, localName, namespaceUri);
        XmlElement parent = _peekCurrentElement();
        if (parent != null)
            parent.AppendChild(resultElem);
        else
            _xml.AppendChild(resultElem);
        return resultElem;
    }

    internal void WriteNode(ConfigNode2 node)
    {
        if ((node == null) || ((node.GetContainer() == null) && (node.GetRawValue() == null)))
            return;

        if (!_allInOne && (node.GetRawValue() != null))
        {
            if (node.GetName().Length > 0)
            {
                this._appendElement(node).InnerText = String.Format(StringDecoder2.GetString(1580698573), node.GetRawValue());
                return;
            }
            else
            {
                // An unnamed node writes into the current parent, so an element must already be on
                // the stack; this replaces the parent's existing content.
                this._peekCurrentElement().InnerText = node.GetRawValue();
                return;
            }
        }

        IGlyphTables container = node.GetContainer();
        PropertyEntry2[] attributeTemplates = container.GetTablesA();
        ConfigNode2[] childNodes = container.GetTablesB();

        // Outside inline mode, a container with no attributes and no children adds nothing.
        if (!_allInOne && (attributeTemplates.Length + childNodes.Length == 0))
            return;

        // For one node name, prefix and first-attribute name, the attribute value is split at tabs
        // instead. Each text run becomes an element named like the node, and each tab adds a
        // marker element, all siblings under the current parent. The node's other entries and its
        // children are not written. For example, "ab\tc" yields "ab", a marker, then "c".
        if ((node.GetName() == StringDecoder2.GetString(1580719090)) && (node.GetPrefix() == StringDecoder2.GetString(1580719115)) && (attributeTemplates.Length > 0) && (attributeTemplates[0].GetValue() != null) && (attributeTemplates[0].GetName() == StringDecoder2.GetString(1580663252)) && attributeTemplates[0].GetValue().Contains(StringDecoder2.GetString(1580709212)))
        {
            StringBuilder buffer = new StringBuilder();
            foreach (char ch in attributeTemplates[0].GetValue())
            {
                if (ch == '\t')
                {
                    if (buffer.Length > 0)
                    {
                        _appendElement(node).InnerText = buffer.ToString();
                        buffer.Length = 0;
                        buffer.Capacity = 0;
                    }
                    this._appendElement(StringDecoder2.GetString(1580719115), StringDecoder2.GetString(1580671747), ModeSelector.GetInstance().GetModeLabel());
                }
                else
                {
                    buffer.Append(ch);
                }
            }
            if (buffer.Length > 0)
            {
                _appendElement(node).InnerText = buffer.ToString();
            }
        }
        else
        {
            XmlElement newElement = _appendElement(node);

            foreach (var template in attributeTemplates)
            {
                if (template.GetValue() != null)
                {
                    // An entry with this name becomes the element's text rather than an attribute.
                    if (template.GetName() == StringDecoder2.GetString(1580663252))
                        newElement.InnerText = template.GetValue();
                    else
                    {
                        XmlAttribute newAttribute = template.GetPrefix() != null && template.GetPrefix().Length > 0 ? _xml.CreateAttribute(template.GetPrefix(), template.GetName(), template.GetLocaleName()) : _xml.CreateAttribute(template.GetName());
                        newAttribute.Value = template.GetValue();
                        newElement.Attributes.Append(newAttribute);
                    }
                }
            }
            // Runs after the entries, so it overwrites any text that an entry set.
            if (_allInOne && (node.GetRawValue() != null))
                newElement.InnerText = node.GetRawValue();

            _parentElementsStack.Push(newElement);
            try
            {
                foreach (var nd in childNodes)
                    WriteNode(nd);
            }
            finally
            {
                // Popping in finally keeps the stack balanced even if a child throws.
                _parentElementsStack.Pop();

                // Set text counts as a child node, so only elements with no text, children or
                // attributes are removed; a root element is kept.
                if ((newElement.ChildNodes.Count == 0) && (newElement.Attributes.Count == 0))
                {
                    if (_parentElementsStack.Count > 0)
                    {
                        ((XmlElement)_parentElementsStack.Peek()).RemoveChild(newElement);
                    }
                }
            }
        }
    }
}
