/// <summary>
/// Parses worksheet XML from an XmlTokenReader into a WorksheetWriter created from the source
/// workbook, with the caller's lookup table attached. ReadWorksheet walks the child elements: one
/// name produces a sheet view, two others store the element as raw XML, and the rest are skipped.
/// ReadSheetView reads the view's attributes, registers the view, then fills its cell list through
/// ReadCells. ReadCells turns each child into a typed cell chosen by element name and recurses for
/// array cells.
/// </summary>
internal sealed class SheetReader2 {
    private WorkbookLoadContext context;
    private WorksheetWriter writer;
    internal SheetReader2(WorkbookLoadContext context, System.Collections.Hashtable lookup) {
        this.context = context;
        writer = context.SourceWorkbook.Worksheets.CreateWriter();
        writer.LookupTable = lookup;
    }
    internal void ReadWorksheet(XmlTokenReader reader) {
        // An empty element has no children, so it is skipped and Read is never called on it.
        reader.MoveToContent();
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
            string name = reader.GetQualifiedName();
            if (name == StringTable.Get(-301133310)) {
                ReadSheetView(reader);
            } else if (name == StringTable.Get(-301152320)) {
                // Both raw-XML branches write the same property, so when both elements appear, the
                // later one replaces the earlier.
                writer.RawXml = reader.ToXmlString();
            } else if (name == StringTable.Get(-301125070)) {
                writer.RawXml = reader.ToXmlString();
            } else {
                reader.SkipElementContent();
            }
        }
    }
    internal void ReadSheetView(XmlTokenReader reader) {
        SheetViewState2 view = new SheetViewState2();
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301357884)) {
                    view.SetName(reader.GetValue());
                } else if (name == StringTable.Get(-301133207)) {
                    view.Reference = reader.GetValue();
                } else if (name == StringTable.Get(-301133192)) {
                    view.Selection = reader.GetValue();
                }
            }
            // ReadCells checks IsEmptyElement next, so the reader is reset after the attribute
            // walk.
            reader.ResetToRoot();
        }
        // The view is registered before its cells are read; ReadCells fills view.Cells in place
        // afterwards.
        writer.AddSheetView(view);
        ReadCells(reader, view.Cells);
    }
    internal void ReadCells(XmlTokenReader reader, System.Collections.Generic.List<CellBase> cells) {
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
            CellBase cell = null;
            string name;
            // The reference attribute is read while the reader is still on the start element,
            // before any Read* call consumes its content.
            string reference = reader.GetAttributeValue(StringTable.Get(-301284531), null);
            name = reader.GetQualifiedName();
            if (name != null) {
                // Names are dispatched first by length, then by value. A name that matches no case
                // leaves cell null, and that element is skipped below.
                if (name.Length == 1) {
                    switch (name[0]) {
                    case 'a':
                        ArrayFormulaCell arrayCell = new ArrayFormulaCell();
                        cell = arrayCell;
                        cell.SetReference(reference);
                        // The recursive call consumes the array element and reads its children
                        // into the array cell's own list. Its reference is set again at the end,
                        // so setting it here only makes it available during the recursion.
                        ReadCells(reader, arrayCell.Cells);
                        break;
                    case 'b':
                        BooleanValue2 booleanCell = new BooleanValue2();
                        cell = booleanCell;
                        // Boolean text is parsed with false passed as the fallback.
                        booleanCell.Enabled = EnumStringConverter.ParseBoolFlag(reader.ReadElementText(), false);
                        break;
                    case 'd':
                        DateCell dateCell = new DateCell();
                        cell = dateCell;
                        dateCell.Value = EnumStringConverter.ParseDateValue(reader.ReadElementText());
                        break;
                    case 'i':
                        IndexCell indexCell = new IndexCell();
                        cell = indexCell;
                        // Integer content is read with 0 passed as the default.
                        indexCell.Index = reader.ReadElementInt(0);
                        break;
                    case 's':
                        TextCell textCell = new TextCell();
                        cell = textCell;
                        textCell.Text = reader.ReadElementText();
                        break;
                    }
                } else if (name.Length == 5) {
                    if (name == StringTable.Get(-301133212)) {
                        IntegerCell integerCell = new IntegerCell();
                        cell = integerCell;
                        integerCell.Value = reader.ReadElementInt(0);
                    }
                } else if (name.Length == 3) {
                    if (name == StringTable.Get(-301266815)) {
                        ErrorCell errorCell = new ErrorCell();
                        cell = errorCell;
                        errorCell.ErrorText = reader.ReadElementText();
                    }
                }
            }
            // A recognised element has already been consumed by its read call, so only
            // unrecognised elements are skipped here.
            if (cell != null) {
                cell.SetReference(reference);
                cells.Add(cell);
            } else {
                reader.SkipElementContent();
            }
        }
    }
}
