/*
 * Reads an XML node's children into a text value and a list of item descriptors, choosing each
 * descriptor's type from the child's local name.
 */
using System;
using System.Xml.Serialization;

internal sealed class ElementGroup
{
    private string text;
    private System.Collections.Generic.List<XmlDescriptorBase> items;

    internal ElementGroup(System.Xml.XmlNode node)
        {
            // Only children whose local names match one of four fixed names are used, and the rest
            // are skipped. Repeated text children overwrite text, so the last one wins. Item
            // children are appended in document order as ReportEntry, Tax1095Form or
            // ReportSpanItem.
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals
                        (StringTable2.fmp(1901572356)))
                    text = child.InnerText;
                else if
                    (child.LocalName.Equals(StringTable2.fmp(1901575480)))
                    GetItems().Add(new ReportEntry(child));
                else if
                    (child.LocalName.Equals(StringTable2.fmp(1901575468)))
                    GetItems().Add(new Tax1095Form(child));
                else if
                    (child.LocalName.Equals(StringTable2.fmp(1901575360)))
                    GetItems().Add(new ReportSpanItem(child));
            }
        }

    public string GetText()
        {
            return text;
        }

    public void SetText(
        string value)
        {
            text = value;
        }

    /// <summary>
    /// Creates the list on first use, and again after SetItems(null), so this never returns null.
    /// </summary>
    public System.Collections.Generic.List<XmlDescriptorBase> GetItems()
        {
            if (items == null)
                items = new System.Collections.Generic.List
                    <XmlDescriptorBase>();

            return items;
        }

    public void SetItems(System.Collections.Generic.List<XmlDescriptorBase> value)
        {
            items = value;
        }
}
