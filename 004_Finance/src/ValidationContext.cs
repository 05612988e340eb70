/*
 * When constructed, gathers the Worksheet2 items of a DocumentSession whose Visibility() is
 * _display or _column, and the hyperlinks on them that ClassifyLinkAddress rates 2. It also builds
 * a ConceptLookup and an ItemIndex from the session and exposes them, with the writer, through
 * getters. The lists are filled once, so later changes to the session are not reflected in them.
 */
using System.Collections;
using System.IO;

internal sealed class ValidationContext {
    internal DocumentSession taxonomy;
    private DocumentWriter writer;
    private ConceptLookup conceptLookup;
    private ItemIndex itemIndex;
    internal Stream sourceStream;
    internal ArrayList candidateItems = new ArrayList();
    private ArrayList invalidItems = new ArrayList();
    internal ValidationContext(DocumentSession session, string name, string fileName, Stream stream, DocumentWriter documentWriter) {
        writer = documentWriter;
        taxonomy = session;
        conceptLookup = new ConceptLookup(session);
        sourceStream = stream;
        itemIndex = ItemIndex.FromCollection(session);
        CollectCandidates();
    }
    internal DocumentWriter GetOptions() {
        return writer;
    }
    internal ConceptLookup GetConceptLookup() {
        return conceptLookup;
    }
    internal ItemIndex GetSchemaInfo() {
        return itemIndex;
    }
    private void CollectCandidates() {
        // Two passes put visible sheets before hidden ones, each in session order; with A hidden
        // and B visible, both of a listed kind, the result is B, A.
        for (int i = 0; i < taxonomy.GetItems().Count; i++) {
            Worksheet2 sheet = taxonomy.GetItems()[i];
            if (sheet.IsVisible()) {
                if (sheet.Visibility() == EntryKind._display || sheet.Visibility() == EntryKind._column) {
                    candidateItems.Add(sheet);
                }
            }
        }
        for (int j = 0; j < taxonomy.GetItems().Count; j++) {
            Worksheet2 hiddenSheet = taxonomy.GetItems()[j];
            if (!hiddenSheet.IsVisible()) {
                if (hiddenSheet.Visibility() == EntryKind._display || hiddenSheet.Visibility() == EntryKind._column) {
                    candidateItems.Add(hiddenSheet);
                }
            }
        }
        // Must run after both passes, because it walks candidateItems.
        CollectInvalidLinks();
    }
    internal ArrayList GetInvalidItems() {
        return invalidItems;
    }
    private void CollectInvalidLinks() {
        for (int i = 0; i < candidateItems.Count; i++) {
            Worksheet2 sheet = (Worksheet2)candidateItems[i];
            if (sheet.CellTable().nof().Count > 0) {
                for (int j = 0; j < sheet.CellTable().nof().Count; j++) {
                    CellHyperlink link = sheet.CellTable().nof()[j];
                    try {
                        // Only a return of 2 marks a link invalid; a link whose classification
                        // throws is skipped, and the loop goes on.
                        if (link.ClassifyLinkAddress(taxonomy.GetItems()) == 2) {
                            invalidItems.Add(link);
                        }
                    } catch {
                    }
                }
            }
        }
    }
}
