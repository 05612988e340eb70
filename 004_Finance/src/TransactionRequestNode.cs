/*
 * Wraps a request XML node and keeps one matching child as an XmlItem that callers can read or
 * replace.
 */
using System;
using System.Xml;

internal sealed class TransactionRequestNode : Aspose.Finance.Ofx.AbstractTransactionRequest {
    private XmlItem innerNode;
    internal TransactionRequestNode(System.Xml.XmlNode node) : base(node) {
        // Each matching child overwrites the field, so the last one wins. If none matches, the
        // field stays null.
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (child.LocalName.Equals(StringTable2.fmp(1901575412))) {
                innerNode = new XmlItem(child);
            }
        }
    }
    public XmlItem GetInnerNode() {
        return innerNode;
    }
    public void SetInnerNode(XmlItem node) {
        innerNode = node;
    }
}
