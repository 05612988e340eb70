/*
 * Writes a diagram as XML through one shared stream writer: a root element with a header, then one
 * element per page. Each page element holds its attributes, then the page sheet written by a
 * separate sheet writer, then a relation element whose id is built from a per-page number plus
 * one. Every step writes to the same writer in sequence, so the call order inside WritePage fixes
 * the order of the output.
 */
using Aspose.Diagram;

internal sealed class DiagramWriter2 {
    private Diagram diagram;

    private XmlStreamWriter writer;

    private AttributeWriter attributeWriter;

    internal DiagramWriter2(Diagram diagram, XmlStreamWriter writer) {
        this.diagram = diagram;
        this.writer = writer;
        this.attributeWriter = new AttributeWriter(writer);
    }

    internal void WriteDiagram() {
        this.writer.WriteBoolLiteral(false);
        this.writer.StartElement(StringTable.GetString2(-231414784));
        AttributeWriter.WriteHeader(this.writer);
        this.WritePages();
        this.writer.EndEmptyOrFullElement();
    }

    private void WritePages() {
        // Pages are emitted in collection order, and each page element is closed before the next
        // one starts.
        for (int i = 0; i < this.diagram.Pages.Count; i++) {
            Page page = this.diagram.Pages[i];
            this.WritePage(page);
        }
    }

    private void WritePage(Page page) {
        this.writer.StartElement(StringTable.GetString2(-231434739));
        this.WritePageAttributes(page);
        this.WritePageSheet(page.PageSheet);
        this.WritePageRelation(page);
        this.writer.EndEmptyOrFullElement();
    }

    private void WritePageAttributes(Page page) {
        this.writer.WriteAttribute(StringTable.GetString2(-231419230), page.ID);
        this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), page.Name);
        this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419218), page.NameU);
        this.writer.WriteAttribute(StringTable.GetString2(-231431116), page.Background);
        // The back page and the associated page are written as their ID, and the attribute is left
        // out when the reference is null.
        if ((page.BackPage != null)) {
            this.writer.WriteAttribute(StringTable.GetString2(-231388767), page.BackPage.ID);
        }
        this.writer.WriteAttribute(StringTable.GetString2(-231388752), page.ViewScale);
        this.writer.WriteAttribute(StringTable.GetString2(-231388800), page.ViewCenterX);
        this.writer.WriteAttribute(StringTable.GetString2(-231388782), page.ViewCenterY);
        // A ReviewerID of -1 means there is no value to write, so the attribute is omitted.
        if ((page.ReviewerID != -1)) {
            this.writer.WriteAttribute(StringTable.GetString2(-231420355), page.ReviewerID);
        }
        if ((page.AssociatedPage != null)) {
            this.writer.WriteAttribute(StringTable.GetString2(-231389060), page.AssociatedPage.ID);
        }
    }

    private void WritePageSheet(PageSheet pageSheet) {
        // A new sheet writer is created for each page and shares this writer, so its output falls
        // inside the page element that is still open.
        PageSheetWriter2 sheetWriter = new PageSheetWriter2(pageSheet, this.writer);
        sheetWriter.WriteSheet();
    }

    private void WritePageRelation(Page page) {
        this.writer.StartElement(StringTable.GetString2(-231434598));
        // The parentheses make the addition happen before string concatenation; if aeos() returns
        // 0 the suffix is "1", whereas without them it would be "01".
        string relationId = (StringTable.GetString2(-231451488) + (page.aeos() + 1));
        this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231435010), relationId);
        this.writer.EndEmptyOrFullElement();
    }
}
