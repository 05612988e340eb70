/*
 * Builds a DublinCorePackage from the child elements of an XML node and writes a package's values
 * back into those elements. An element takes part only when its namespace URI equals the string
 * from StringTable.GetTagName(-510289007). Its property key is its local name run through a fixed
 * format string, so ReadPackage and SyncNodes match elements to properties in the same way.
 * SyncNodes edits the parent node in place, so it needs a node that belongs to a document.
 */
using System.Collections.Generic;
using System.Xml;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.DublinCore;

internal sealed class DublinCoreReader2
{
    /// <summary>
    /// Non-matching children are skipped. InnerXml keeps any child markup as part of the stored
    /// text. When two elements map to the same key, the later element's value is the one left in
    /// the package.
    /// </summary>
    public DublinCorePackage ReadPackage(XmlNode parent, PropertyAccessLevels metadataType)
    {
        XmlNode node;
        DublinCorePackage package = new DublinCorePackage(parent, metadataType);
        foreach (XmlNode childNode in parent.ChildNodes)
        {
            node = childNode;
            if (!IsDublinCoreNode(node))
                continue;

            package.SetValue(GetPropertyName(node.LocalName), new PropertyValue(node.InnerXml));
        }

        return package;
    }

    public void SyncNodes(DublinCorePackage package, XmlNode parentNode)
    {
        XmlNode descriptionNode;
        string propertyName;
        List<XmlNode> descriptionChildNodes = new List<XmlNode>();
        // Matching children are copied to a list first, because the next loop removes nodes from
        // parentNode and must not do so while enumerating its child list.
        foreach (XmlNode childNode in parentNode)
        {
            descriptionNode = childNode;
            if (!IsDublinCoreNode(descriptionNode))
                continue;

            descriptionChildNodes.Add(descriptionNode);
        }

        XmlDocument document = parentNode.OwnerDocument;
        PendingSet<string> replacedNodes = new PendingSet<string>();
        foreach (XmlNode node in descriptionChildNodes)
        {
            propertyName = GetPropertyName(node.LocalName);
            // Only string-typed properties are written. A matching element whose property is
            // missing or not a string is deleted.
            if (package.Contains(propertyName) && package[propertyName].Value.Type == MetadataPropertyType.String)
            {
                string value = (string)package[propertyName].Value.RawValue;
                node.InnerText = value;
                // Records the key so the loop below does not append a second element for this
                // property.
                replacedNodes.Add(propertyName);
            }
            else
            {
                parentNode.RemoveChild(node);
            }
        }

        foreach (MetadataProperty property in package)
        {
            if (!replacedNodes.Contains(property.Name) && property.Value.Type == MetadataPropertyType.String)
            {
                // The property name becomes the qualified element name, in the same namespace that
                // IsDublinCoreNode tests.
                XmlNode newXmpDescriptionNode = document.CreateNode(XmlNodeType.Element, property.Name, StringTable.GetTagName(-510289007));
                newXmpDescriptionNode.InnerText = (string)property.Value.RawValue;
                parentNode.AppendChild(newXmpDescriptionNode);
            }
        }
    }

    public bool IsDublinCoreNode(XmlNode node)
    {
        return string.Equals(node.NamespaceURI, StringTable.GetTagName(-510289007));
    }

    private string GetPropertyName(string s)
    {
        return string.Format(StringTable.GetTagName(-510361534), StringTable.GetTagName(-510361524), s);
    }
}
