using System;
using System.Globalization;
using System.IO;
using System.Xml;
using DraneZo;

/// <summary>
/// Builds the whole XML tree in memory and writes it with one Save at the end. If an exception is
/// thrown midway, nothing reaches the output stream.
/// </summary>
internal sealed class PdfXmlExporter
{
    private Document document;
    private Stream output;

    /// <summary>
    /// Initializes class instance.
    /// Specifies stream to which output will be written and document that is converted to XML. 
    /// </summary>
    /// <param name="pdfDocument">Document is converted to XML.</param>
    /// <param name="outputStream">Output stream.</param>
    public PdfXmlExporter(Document pdfDocument, Stream outputStream)
    {
        document = pdfDocument;
        output = outputStream;
    }
    
    
    /// <summary>
    /// Checks whether a node is to be skipped.
    /// </summary>
    private bool IsFilteredNode(IFlowNode node)
    {
        // A node is skipped only when every link holds: the object exists, it contains the key,
        // that entry has a name value, and its text equals the second lookup string. A null
        // anywhere in the chain keeps the node.
        return (node.__n2ac0737d8fb08834d040709b() != null &&
                ((INamedNodeCollection) node.__n2ac0737d8fb08834d040709b()).Contains(StringTable5.Lookup(-844737472)) &&
                ((INamedNodeCollection) node.__n2ac0737d8fb08834d040709b())[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4() != null &&
                ((INamedNodeCollection) node.__n2ac0737d8fb08834d040709b())[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().GetText() == StringTable5.Lookup(-844166526));
    }


    /// <summary>
    /// Converts document to XML.
    /// </summary>
    public void WriteXml()
    {
        XmlDocument xmlDocument = new XmlDocument();

        // XmlDocument accepts a declaration only as its first node, so it is appended before the
        // root element.
        XmlDeclaration xmldecl = xmlDocument.CreateXmlDeclaration(StringTable5.Lookup(-844710732), StringTable5.Lookup(-845092251), null);
        xmlDocument.AppendChild(xmldecl);

        XmlNode root = xmlDocument.CreateElement(StringTable5.Lookup(-844726724));
        xmlDocument.AppendChild(root);

        XmlAttribute attr = xmlDocument.CreateAttribute(StringTable5.Lookup(-844710750));
        attr.Value = document.Version;
        root.Attributes.Append(attr);

        XmlNode documentNode = xmlDocument.CreateElement(StringTable5.Lookup(-844989499));
        root.AppendChild(documentNode);

        DocumentRegistry registry = document.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle() as DocumentRegistry;
        // Slots run from 0 up to and including the value returned by the count accessor. Empty
        // slots, references that do not resolve to a node, and filtered nodes are left out.
        for (int i = 0; i <= registry.__nb8a968d5d1f500589dcd712e(); i++)
        {
            Annotation3 reference = registry.__ne83bb769eca03752181cd90b(i, 0);
            if (reference != null)
            {
                IFlowNode node = registry.__na12032b32c74bcc2f147554e(reference);
                if (node != null)
                    if (!IsFilteredNode(node))
                        WriteFieldNode(documentNode, node);
            }
        }

        // The trailer is written after every node, so it follows the document element in the
        // output. Only the entries of the first list item are written.
        XmlNode trailer = xmlDocument.CreateElement(StringTable5.Lookup(-845086642));
        root.AppendChild(trailer);
        WriteEntryContainer(trailer,
            document.coreDocument.__n88188d1bde0cbd46c107d82b().__n184f102958b97e4d74eab967().__ne3c71af4e137e0b219461e98()[0].__n608bcdc2fe0841cbcc3e1aa2().__n60ce7a6f460d0f6727ed136b());

        // This is the only write to the output stream.
        xmlDocument.Save(output);
    }


    /// <summary>
    /// Writes a node and its object into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="currentRootItem">Node to write.</param>
    public void WriteFieldNode(XmlNode parentNode, IFlowNode currentRootItem)
    {
        // Depth and index become attributes on a wrapper element, and the node's next object is
        // written inside it. For example, depth 12 and index 0 give attribute values "12" and "0".
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-845020615));

        XmlAttribute attributeObj = parentNode.OwnerDocument.CreateAttribute(StringTable5.Lookup(-844728622));
        attributeObj.Value = currentRootItem.GetDepth().ToString();
        XmlAttribute attributeOffs = parentNode.OwnerDocument.CreateAttribute(StringTable5.Lookup(-844451671));
        attributeOffs.Value = currentRootItem.GetIndex().ToString();
        
        element.Attributes.Append(attributeObj);
        element.Attributes.Append(attributeOffs);
        parentNode.AppendChild(element);
        WriteObject(element, currentRootItem.GetNext());
    }


    /// <summary>
    /// Writes an object into XML according to its kind.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Object to write.</param>
    private void WriteObject(XmlNode parentNode, PdfObject value)
    {
        // The checks run in a fixed order, and the first accessor that returns non-null decides
        // the kind. Collections and arrays recurse back here. A value that matches no kind throws.
        if (value.__nbad25f458777881a9093bb20() != null)
            WriteNodeElement(parentNode, value.__nbad25f458777881a9093bb20());
        else if (value.__n5280fb83a4e28316de056e74() != null)
            WriteEmptyValue(parentNode, value.__n5280fb83a4e28316de056e74());
        else if (value.__nc8633dfa686e11c4e7147a13() != null)
            WriteBooleanValue(parentNode, value.__nc8633dfa686e11c4e7147a13());
        else if (value.__n487f7410cdcd3a7db89440b4() != null)
            WriteNameValue(parentNode, value.__n487f7410cdcd3a7db89440b4());
        else if (value.__n7cd3014c58b48086f2484ecf() != null)
            WriteNumberValue(parentNode, value.__n7cd3014c58b48086f2484ecf());
        else if (value.__n2bc0fb4f47299868cbbc5282() != null)
            WriteTextValue(parentNode, value.__n2bc0fb4f47299868cbbc5282());
        else if (value.__n2ac0737d8fb08834d040709b() != null)
            WriteStream(parentNode, value.__n2ac0737d8fb08834d040709b());
        else if (value.__n60ce7a6f460d0f6727ed136b() != null)
            WriteEntryContainer(parentNode, value.__n60ce7a6f460d0f6727ed136b());
        else if (value.__n11a3872c28fcfe6b207b95d2() != null)
            WriteArray(parentNode, value.__n11a3872c28fcfe6b207b95d2());
        else
            throw new Exception(StringTable5.Lookup(-844909489));
    }


    /// <summary>
    /// Writes a node element with its depth and index.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Node to write.</param>
    private void WriteNodeElement(XmlNode parentNode, IFlowNode value)
    {
        // Only the reference (depth and index) is written, never the referenced object. Because of
        // this, a node that refers back to an ancestor does not cause endless recursion.
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844296481));
        parentNode.AppendChild(element);

        XmlAttribute attributeObj = parentNode.OwnerDocument.CreateAttribute(StringTable5.Lookup(-844728622));
        attributeObj.Value = value.GetDepth().ToString();
        XmlAttribute attributeOffs = parentNode.OwnerDocument.CreateAttribute(StringTable5.Lookup(-844451671));
        attributeOffs.Value = value.GetIndex().ToString();

        element.Attributes.Append(attributeObj);
        element.Attributes.Append(attributeOffs);
    }
    
    
    /// <summary>
    /// Writes the entries of a collection into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Collection to write.</param>
    private void WriteEntries(XmlNode parentNode, INamedNodeCollection value)
    {
        // Each key becomes one child element that carries the key as an attribute. Child order
        // follows the order returned by Keys().
        foreach (string pair in value.Keys())
        {
            XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844451559));
            parentNode.AppendChild(element);

            XmlAttribute attributeKey = parentNode.OwnerDocument.CreateAttribute(StringTable5.Lookup(-845007799));
            attributeKey.Value = pair;
            element.Attributes.Append(attributeKey);

            WriteObject(element, value[pair]);
        }
    }

    /// <summary>
    /// Opens XML element and writes the entries into it.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Collection to write.</param>
    private void WriteEntryContainer(XmlNode parentNode, INamedNodeCollection value)
    {
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-845029869));
        parentNode.AppendChild(element);

        WriteEntries(element, value);
    }
   

    /// <summary>
    /// Writes a list of objects into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">List to write.</param>
    private void WriteArray(XmlNode parentNode, IItemList3 value)
    {
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844451570));
        parentNode.AppendChild(element);

        // Each item records its zero-based position as an attribute, so the third item gets "2".
        // This keeps the order even though every item uses the same element name.
        for (int i = 0; i < value.Count(); i++)
        {
            XmlAttribute index;
            PdfObject item = value[i];
            XmlNode pair = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844451559));
            element.AppendChild(pair);

            index = parentNode.OwnerDocument.CreateAttribute(StringTable5.Lookup(-844751518));
            index.Value = i.ToString();
            pair.Attributes.Append(index);

            WriteObject(pair, item);
        }
    }
    

    /// <summary>
    /// Writes a stream with its entries and Base64 data into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Stream object to write.</param>
    private void WriteStream(XmlNode parentNode, Appearance value)
    {
        XmlNode node = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844757816));
        parentNode.AppendChild(node);
        WriteEntries(node, value.__n60ce7a6f460d0f6727ed136b());
     
        // The stream is read into memory and stored as one Base64 text node. Base64 grows the data
        // by about a third: 300 bytes become 400 characters.
        byte[] arr = new byte[value.__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2().Length];
        value.__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2().Read(arr, 0, arr.Length);
        
        XmlNode xmlnode = parentNode.OwnerDocument.CreateTextNode(Convert.ToBase64String(arr));
        
        node.AppendChild(xmlnode);
    }


    /// <summary>
    /// Writes a text value into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Value to write.</param>
    private void WriteTextValue(XmlNode parentNode, ITextRange value)
    {
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-845022683));
        // XmlDocument escapes markup characters in text nodes when it saves, so values need no
        // escaping here.
        XmlNode text = parentNode.OwnerDocument.CreateTextNode(value.GetFont());
        element.AppendChild(text);

        parentNode.AppendChild(element);
    }


    /// <summary>
    /// Writes a name value into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Value to write.</param>
    private void WriteNameValue(XmlNode parentNode, INamedValue value)
    {
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844749392));
        XmlNode text = parentNode.OwnerDocument.CreateTextNode(value.GetText());
        element.AppendChild(text);

        parentNode.AppendChild(element);
    }


    /// <summary>
    /// Writes a number value into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Value to write.</param>
    private void WriteNumberValue(XmlNode parentNode, INumericValue value)
    {
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844727039));
        // Invariant formatting keeps the decimal separator a period whatever the current culture,
        // so 1.5 is never written as "1,5".
        XmlNode text = parentNode.OwnerDocument.CreateTextNode(value.GetPrecision().ToString(NumberFormatInfo.InvariantInfo));
        element.AppendChild(text);

        parentNode.AppendChild(element);
    }


    /// <summary>
    /// Writes an empty value into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Value to write.</param>
    private void WriteEmptyValue(XmlNode parentNode, IValueHolder4 value)
    {
        // The element is written with no content, because this kind of value has nothing further
        // to record.
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844753787));
        parentNode.AppendChild(element);
    }


    /// <summary>
    /// Writes a boolean value into XML.
    /// </summary>
    /// <param name="parentNode">Node to which new childs are appended.</param>
    /// <param name="value">Value to write.</param>
    private void WriteBooleanValue(XmlNode parentNode, IToggleable2 value)
    {
        XmlNode element = parentNode.OwnerDocument.CreateElement(StringTable5.Lookup(-844451564));
        parentNode.AppendChild(element);
        // True and false map to two fixed lookup strings.
        XmlNode text = parentNode.OwnerDocument.CreateTextNode(value.IsEnabled() ? StringTable5.Lookup(-844711448) : StringTable5.Lookup(-844729282));
        element.AppendChild(text);
    }
}
