/*
 * Builds a tree of TreeNode9 nodes from an XML string, under a fixed root node stored as the Owner
 * of a new DefaultSettings2. ParseXml reads the text node by node, while CopyAttributes turns each
 * node's attributes into a dictionary. One special attribute's value is handed to ParseKeyValues
 * to be split into extra pairs. Any exception stops parsing, and the tree built so far is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal static class XmlConfigParser
{
    #region methods

    /// <summary>
    /// Splits the text on four separators, then each piece on one more separator. Pieces with fewer
    /// than two parts are skipped, and parts after the second are dropped. A later pair replaces an
    /// earlier one with the same trimmed name, including attributes already in the dictionary.
    /// </summary>
    public static void ParseKeyValues(Dictionary<string, string> attributes, string style)
    {
        string name = string.Empty;
        string value = string.Empty;
        foreach (var s in style.Split(new string[] { StringDecoder2.GetString(1580697006), StringDecoder2.GetString(1580706482), StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580709212) }, StringSplitOptions.RemoveEmptyEntries))
        {
            var word = s.Split(new string[] { StringDecoder2.GetString(1580706436) }, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length >= 2)
            {
                name = word[0].Trim();
                value = word[1].Trim();
                if (attributes.ContainsKey(name))
                {
                    attributes.Remove(name);
                }
                attributes.Add(name, value);
            }
        }
    }
    /// <summary>
    /// Parses an XML string into a node tree
    /// </summary>
    /// <param name="strXml">The input XML string</param>
    /// <returns>The settings holding the root of the parsed tree</returns>
    public static DefaultSettings2 ParseXml(string strXml)
    {
        DefaultSettings2 document = new DefaultSettings2();

        // This replacement is undone for attribute names in CopyAttributes, which stores an
        // attribute bearing the replacement name under the original key.
        strXml = strXml.Replace(StringDecoder2.GetString(1580336679), StringDecoder2.GetString(1579631186));

        try
        {
            TreeNode9 textureNode, currentNode;
            textureNode = new TreeNode9(StringDecoder2.GetString(1580665988), new Dictionary<string, string>(), null);

            document.Owner = textureNode;

            // Drops everything before the first occurrence of a start marker. If the marker is
            // missing, IndexOf gives -1, Substring throws, and only the empty root is returned.
            strXml = strXml.Substring(strXml.IndexOf(StringDecoder2.GetString(1579631202)), strXml.Length - strXml.IndexOf(StringDecoder2.GetString(1579631202)));

            XmlTextReader oXmlReader = new XmlTextReader(new System.IO.StringReader(strXml));
            // A null resolver keeps the reader from resolving external resources such as DTDs.
            oXmlReader.XmlResolver = null;
            currentNode = textureNode;

            while (oXmlReader.Read())
            {
                Dictionary<string, string> attributes;

                // Node kinds not listed here, such as comments and processing instructions, add
                // nothing to the tree.
                switch (oXmlReader.NodeType)
                {
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:
                        attributes = CopyAttributes(oXmlReader);

                        TreeNode9 textNode = new TreeNode9(StringDecoder2.GetString(1580837297), attributes, currentNode);
                        textNode.Text = oXmlReader.Value;
                        // The text node is created with its parent either way, but it is attached
                        // only when the reader's Name is not null and differs from one constant.
                        if (oXmlReader.Name != null && !oXmlReader.Name.Equals(StringDecoder2.GetString(1580724941)))
                            currentNode.GetChildren().Add(textNode);

                        break;

                    case XmlNodeType.Element:

                        attributes = CopyAttributes(oXmlReader);

                        TreeNode9 node;
                        // The qualified name decides whether a PathDefinition is made, but the
                        // node is named by its local name, so any prefix is dropped.
                        if (oXmlReader.Name == StringDecoder2.GetString(1580453923))
                        {
                            node = new PathDefinition(oXmlReader.LocalName, attributes, currentNode);
                        }
                        else
                        {
                            node = new TreeNode9(oXmlReader.LocalName, attributes, currentNode);
                        }
                        currentNode.GetChildren().Add(node);

                        // An empty element produces no EndElement, so it must not become the
                        // current node; otherwise the next end tag would climb from the wrong
                        // place.
                        if (!oXmlReader.IsEmptyElement)
                        {
                            currentNode = node;
                        }
                        break;

                    case XmlNodeType.EndElement:

                        currentNode = currentNode.GetParent();
                        break;
                }
            }

            return document;
        }
        catch (Exception)
        {
            return document;
        }
    }

    /// <summary>
    /// Copy attributes from the XmlTextReader to Dictionary
    /// </summary>
    /// <param name="oXmlReader">The input xmlreader</param>
    /// <returns>The attributes of the current node</returns>
    private static Dictionary<string, string> CopyAttributes(XmlTextReader oXmlReader)
    {
        Dictionary<string, string> attributes = new Dictionary<string, string>();

        if (oXmlReader.HasAttributes)
        {
            string styleValue = string.Empty;
            for (int i = oXmlReader.AttributeCount, k = 0; k < i; k++)
            {
                oXmlReader.MoveToAttribute(k);
                if (oXmlReader.Name == StringDecoder2.GetString(1579631186))
                    attributes.Add(StringDecoder2.GetString(1580336679), oXmlReader.Value);
                else if (oXmlReader.Name == StringDecoder2.GetString(1580698838))
                {
                    styleValue = oXmlReader.GetAttribute(StringDecoder2.GetString(1580698838));
                }
                else
                    attributes.Add(oXmlReader.Name, oXmlReader.Value);
            }

            // The deferred attribute is parsed after the loop, so its pairs override any plain
            // attribute with the same name.
            if (!string.IsNullOrEmpty(styleValue))
            {
                ParseKeyValues(attributes, styleValue);
            }
            // Returns the reader to the element, which ParseXml needs so that IsEmptyElement and
            // the next Read work from the right node.
            oXmlReader.MoveToElement();
        }

        return attributes;
    }
    #endregion
}
