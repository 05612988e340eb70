internal sealed partial class LabeledNode
{
    private string label;

    /// <summary>
    /// The label defaults to null when omitted, and both node and label are stored as given without
    /// any checks.
    /// </summary>
    public LabeledNode(mpn node, string label = null)
    {
        SetNode(node);
        SetLabel(label);
    }

    internal mpn GetNode()
    {
        return eefp;
    }

    private void SetNode(mpn value)
    {
        eefp = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }
}
