/*
 * Serializes one Master as an XML element through XmlStreamWriter. Write opens the element and
 * writes the attributes. It then writes the page sheet through PageSheetWriter2, the icon and a
 * nested relationship element, and closes with EndEmptyOrFullElement. The call order in Write
 * fixes the output order, and each helper writes to the same shared writer.
 */
using Aspose.Diagram;
internal sealed class MasterWriter
{
    
    private Aspose.Diagram.Master master;
    private XmlStreamWriter writer;
    internal MasterWriter(Aspose.Diagram.Master master, XmlStreamWriter writer)
    {
        this.master = master;
        this.writer = writer;
    }
    internal void Write()
    {
        writer.StartElement(StringTable.GetString2(-231437025));
        WriteAttributes();
        WritePageSheet();
        WriteIcon();
        WriteRelationship();
        writer.EndEmptyOrFullElement();
    }
    private void WriteAttributes()
    {
        // ID, BaseID, UniqueID and the numeric and flag fields are always written. Name, NameU and
        // Prompt go through WriteNonEmptyAttribute instead.
        writer.WriteAttribute(StringTable.GetString2(-231419230), master.ID);
        writer.WriteAttribute(StringTable.GetString2(-231364736), master.BaseID);
        writer.WriteAttribute(StringTable.GetString2(-231424819), master.UniqueID);
        writer.WriteAttribute(StringTable.GetString2(-231364715), master.MatchByName);
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), master.Name);
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419218), master.NameU);
        // Enum values are cast to int, so the attribute holds their numeric value rather than a
        // name.
        writer.WriteAttribute(StringTable.GetString2(-231365017), (int)master.IconSize);
        writer.WriteAttribute(StringTable.GetString2(-231365002), master.PatternFlags);
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231412635), master.Prompt);
        writer.WriteAttribute(StringTable.GetString2(-231365055), master.Hidden);
        writer.WriteAttribute(StringTable.GetString2(-231365034), master.IconUpdate);
        writer.WriteAttribute(StringTable.GetString2(-231365081), (int)master.AlignName);
        writer.WriteAttribute(StringTable.GetString2(-231365065), master.aeil());
    }
    public void WritePageSheet()
    {
        new PageSheetWriter2(master.PageSheet, writer).WriteSheet();
    }
    public void WriteIcon()
    {
        byte[] icon = master.Icon;
        // The icon bytes are written Base64-encoded as an attribute on the current element.
        writer.WriteBase64Attribute(StringTable.GetString2(-231364723), icon);
    }
    private void WriteRelationship()
    {
        writer.StartElement(StringTable.GetString2(-231434598));
        // The relationship element's value comes from master.aeio() and goes through
        // WriteNonEmptyAttribute.
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231435010), master.aeio());
        writer.EndEmptyOrFullElement();
    }
}
