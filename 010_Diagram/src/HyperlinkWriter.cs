/*
 * Writes one hyperlink as an XML element. WriteHyperlink opens the element, writes the name and
 * the delete flag as attributes, emits each field as a child value element in a fixed order, and
 * closes the element.
 */
using Aspose.Diagram;


internal sealed class HyperlinkWriter {
    private Hyperlink hyperlink;

    private XmlStreamWriter writer;

    private AttributeWriter attributeWriter;

    internal HyperlinkWriter(Hyperlink hyperlink, XmlStreamWriter writer) {
        this.hyperlink = hyperlink;
        this.writer = writer;
        this.attributeWriter = new AttributeWriter(writer);
    }

    internal void WriteHyperlink() {
        this.writer.StartElement(StringTable.GetString2(-231419251));
        // Name and Del go right after StartElement because in XML attributes belong to the start
        // tag, which must come before the child values written below.
        this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), this.hyperlink.Name);
        this.writer.WriteAttribute(StringTable.GetString2(-231419205), this.hyperlink.Del);
        this.WriteDescription();
        this.WriteAddress();
        this.WriteSubAddress();
        this.WriteExtraInfo();
        this.WriteFrame();
        this.WriteNewWindow();
        this.WriteDefault();
        this.WriteInvisible();
        this.WriteSortKey();
        // EndEmptyOrFullElement closes the element in whichever form the writer picks for it,
        // matching the StartElement above.
        this.writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// The nine child writers are internal and can be called alone, but only inside an element a
    /// caller has already started. String fields use WriteStrValueElement and the three flags use
    /// WriteBoolValueElement.
    /// </summary>
    internal void WriteDescription() {
        this.writer.WriteStrValueElement(StringTable.GetString2(-231412947), this.hyperlink.Description);
    }

    internal void WriteAddress() {
        this.writer.WriteStrValueElement(StringTable.GetString2(-231417286), this.hyperlink.Address);
    }

    internal void WriteSubAddress() {
        this.writer.WriteStrValueElement(StringTable.GetString2(-231412929), this.hyperlink.SubAddress);
    }

    internal void WriteExtraInfo() {
        this.writer.WriteStrValueElement(StringTable.GetString2(-231412984), this.hyperlink.ExtraInfo);
    }

    internal void WriteFrame() {
        this.writer.WriteStrValueElement(StringTable.GetString2(-231412968), this.hyperlink.Frame);
    }

    internal void WriteNewWindow() {
        this.writer.WriteBoolValueElement(StringTable.GetString2(-231412756), this.hyperlink.NewWindow);
    }

    internal void WriteDefault() {
        this.writer.WriteBoolValueElement(StringTable.GetString2(-231412740), this.hyperlink.Default);
    }

    internal void WriteInvisible() {
        this.writer.WriteBoolValueElement(StringTable.GetString2(-231418906), this.hyperlink.Invisible);
    }

    internal void WriteSortKey() {
        this.writer.WriteStrValueElement(StringTable.GetString2(-231419386), this.hyperlink.SortKey);
    }
}
