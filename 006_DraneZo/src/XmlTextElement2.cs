/*
 * Mirrors an XmlNode as a tree of these elements. ReadXmlNode takes the node's local name and
 * stores text from XmlText children. Every other child becomes a new element, linked back as its
 * parent and filled recursively.
 */
using System.Xml;
internal sealed class XmlTextElement2 : ElementBase8
{
    private string text;

    internal string GetText()
    {
        string value = text;

        return value;
    }

    internal void SetText(string value)
    {
        text = value;
    }

    public override ElementBase8 CreateEmpty()
    {
        return new XmlTextElement2();
    }

    internal override bool __naddd2620ef723f227848bb32()
    {
        return true;
    }

    internal void ReadXmlNode(XmlNode node)
    {
        if (node == null)
        {
            return;
        }

        SetName2(node.LocalName);
        foreach (XmlNode childNode in node.ChildNodes)
        {
            // Each XmlText child overwrites the text, so for <a>x<b/>y</a> the element keeps "y"
            // and gains one child, b.
            if (childNode is XmlText)
            {
                SetText(childNode.Value);
                continue;
            }

            XmlTextElement2 child = new XmlTextElement2();
            child.SetParent(this);
            GetChildren().gfql(child);

            child.ReadXmlNode(childNode);
        }
    }
}
