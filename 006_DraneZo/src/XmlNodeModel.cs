/*
 * Holds a label, a kind and text content read from an XML node; FromXmlNode fills the two
 * attributes through FillAttributes, then stores the node's InnerText.
 */
using System;

internal sealed class XmlNodeModel
{
    private string label;
    private string kind;
    private string content;

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    internal string GetKind()
    {
        return this.kind;
    }

    internal void SetKind(string value)
    {
        this.kind = value;
    }

    internal string GetContent()
    {
        return this.content;
    }

    internal void SetContent(string value)
    {
        this.content = value;
    }

    /// <summary>
    /// Creates the model from an XML node.
    /// </summary>
    /// <param name="node">The source node.</param>
    /// <returns>
    /// New instance of <see cref="XmlNodeModel"/> class.
    /// </returns>
    internal static XmlNodeModel FromXmlNode(System.Xml.XmlNode node)
    {
        XmlNodeModel model = new XmlNodeModel();

        XmlNodeModel.FillAttributes(node, model);

        // InnerText joins the text of all descendants, so nested markup is flattened into one
        // string.
        string text = node.InnerText;
        model.SetContent(text);
        return model;
    }

    /// <summary>
    /// Fills the model attributes.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="model">The model.</param>
    private static void FillAttributes(System.Xml.XmlNode node, XmlNodeModel model)
    {
        // Expects a node that has attributes: XmlNode.Attributes is null for non-element nodes
        // such as text, and the foreach would then throw.
        foreach (System.Xml.XmlAttribute attr in node.Attributes)
        {
            // Matching is by local name, ignoring case and any prefix. Attributes matching neither
            // name are skipped, and a later match overwrites an earlier one.
            if (attr.LocalName.Equals(StringDecoder2.DecodeString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                model.SetLabel(attr.Value);
                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.DecodeString(1580725613), StringComparison.OrdinalIgnoreCase))
            {
                model.SetKind(attr.Value);
            }
        }
    }
}
