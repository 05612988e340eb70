/*
 * Reads a slicers XML part into Slicer objects for one sheet. ReadSlicers first checks the root
 * element, throwing CellsException with InvalidData if it is not the expected one, then walks its
 * children and passes each matching element to ReadSlicer. ReadSlicer creates a slicer tagged with
 * the cache name and registers it before reading its attributes into fields. It then stores the
 * ToXmlString result of one kind of child element and skips all others.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Slicers;

internal sealed class SlicerParser {
    internal WorkbookLoadContext loadContext;

    private SheetContext3 sheetContext;

    private string partName;

    private string cacheName;

    internal SlicerParser(WorkbookLoadContext loadContext, SheetContext3 sheetContext, string partName, string cacheName) {
        this.loadContext = loadContext;
        this.sheetContext = sheetContext;
        this.partName = partName;
        this.cacheName = cacheName;
    }

    internal void ReadSlicers(XmlTokenReader reader) {
        ReadRootElement(reader);
        // An empty root has no slicers to read, so the method stops after validating it.
        if (reader.IsEmptyElement()) {
            return;
        }
        if (reader.GetQualifiedName() == StringTable.xjd(-301158994) && reader.GetNodeType() == NodeKind2.Element) {
            SkipRootContent(reader);
        }
        // Read moves past the root start tag so the loop sees its child elements.
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301159016)) {
                ReadSlicer(reader);
            }
        }
    }

    private void ReadSlicer(XmlTokenReader reader) {
        Slicer slicer = new Slicer(sheetContext.mac.cjay(), (SlicerShape)null);
        slicer.chux = cacheName;
        // The slicer is added through chxk before its attributes are parsed, so it is registered
        // even when no attributes follow.
        sheetContext.mac.ciyt.chxk(slicer);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == null) {
                    continue;
                }
                if (name == StringTable.xjd(-301357850)) {
                    slicer.chuy = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301241433)) {
                    slicer.Caption = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301158955)) {
                    slicer.chvd = reader.ReadValueBool(true);
                } else if (name == StringTable.xjd(-301159029)) {
                    // The attribute value is used as a key into the cjfw() result of
                    // sheetContext.mac.cixw.
                    slicer.chvm = sheetContext.mac.cixw.cjfw()[reader.ReadValueString()];
                } else if (name == StringTable.xjd(-301118779)) {
                    slicer.chvk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301208447)) {
                    slicer.chvo(reader.ReadValueString());
                } else if (name == StringTable.xjd(-301158921)) {
                    slicer.chve = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301159033)) {
                    slicer.chva = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301107363)) {
                    slicer.chvb = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301158937)) {
                    slicer.chvc = reader.ReadValueBool(true);
                }
            }
            // Attribute reading leaves the reader on an attribute, so ResetToRoot is called before
            // the element is tested for emptiness.
            reader.ResetToRoot();
        }
        // A self-closing slicer element has no children, so its content is skipped and parsing
        // ends here.
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301125070)) {
                if (!reader.IsEmptyElement()) {
                    slicer.chvj = reader.ToXmlString();
                }
            } else {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Skips an empty element's content; for a non-empty element, only ResetToRoot is called.
    /// </summary>
    private void SkipRootContent(XmlTokenReader reader) {
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        reader.ResetToRoot();
    }

    private void ReadRootElement(XmlTokenReader reader) {
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.xjd(-301158994)) {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301149222));
        }
    }
}
