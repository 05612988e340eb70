/*
 * Wraps an OFX transaction response node and exposes, through a getter/setter pair, the child
 * element matching a table entry as an ElementGroup.
 */
using System.Xml;

internal sealed class BankStatementResponse : Aspose.Finance.Ofx.AbstractTransactionResponse
{
    private ElementGroup statement;

    internal BankStatementResponse(XmlNode node) : base(node)
    {
        // If several children match, the last one wins; if none match, statement stays null.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable2.fmp(1901575396)))
            {
                statement = new ElementGroup(child);
            }
        }
    }

    public ElementGroup Statement()
    {
        return statement;
    }

    public void Statement(ElementGroup value)
    {
        statement = value;
    }
}
