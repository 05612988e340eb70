/*
 * An option item that holds a string label under a parent node. SetLabel ignores null, so reading
 * XML with no text or cloning never clears an existing label. Clone copies the base first and then
 * the label, and CreateCopy returns a new blank instance.
 */
using System.Xml;

internal sealed partial class NamedStringValue : OptionItemBase
{
    private string label;

    public NamedStringValue(ConfigNode parent, string label)
    {
        SetParent(parent);
        this.label = label;
    }

    public string GetLabel() => label;

    public void SetLabel(string value)
    {
        if (value == null)
        {
            return;
        }
        label = value;
    }

    public override object Clone()
    {
        NamedStringValue copy = (NamedStringValue)base.Clone();
        copy.SetLabel(GetLabel());
        return copy;
    }

    internal override void ReadXml(XmlContext context, XmlNode node)
    {
        SetLabel(context.GetText(node));
        base.ReadXml(context, node);
    }

    internal override OptionItemBase CreateCopy()
    {
        return new NamedStringValue();
    }

    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580918262);
    }

    public string GetLabelText() => label;

    public bool MatchesLabel(string value)
    {
        // A null label matches nothing, not even a null argument.
        if (label == null)
        {
            return false;
        }
        return label.Equals(value);
    }
}
