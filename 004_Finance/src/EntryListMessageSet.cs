/// <summary>
/// Builds a list of transaction request nodes from an XML node's children, keeping only children
/// whose local name equals one string-table entry. GetEntries creates the list on first use, and
/// SetEntries may replace it, even with null, which GetEntries then rebuilds empty.
/// </summary>
internal sealed class EntryListMessageSet : Aspose.Finance.Ofx.AbstractRequestMessageSet
{

    private System.Collections.Generic.List<TransactionRequestNode> entries = null;

    internal EntryListMessageSet(System.Xml.XmlNode node)
    {
        foreach (System.Xml.XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable2.fmp(1901575316)))
            {
                GetEntries().Add(new TransactionRequestNode(child));
            }
        }
    }

    public System.Collections.Generic.List<TransactionRequestNode> GetEntries()
    {
        if (entries == null)
        {
            entries = new System.Collections.Generic.List<TransactionRequestNode>();
        }
        return entries;
    }

    public void SetEntries(System.Collections.Generic.List<TransactionRequestNode> value)
    {
        entries = value;
    }

}
