/*
 * Writes an XML part from a WorksheetWriter: a standalone root element with one fixed attribute,
 * one child element per SheetViewState2 the writer enumerates, then any raw extension and trailing
 * XML before the root closes. Each state element carries its name, optional caption and title
 * attributes, and one nested element per cell, with cell elements chosen by ValueKind3 and array
 * cells recursing into their children. Each element opened by WriteSimpleElement is closed by a
 * matching WriteFullEndElement, so the nesting depends on that pairing.
 */
using System.Diagnostics;
internal sealed class RecordTreeWriter : PartWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private WorksheetWriter worksheetWriter;
    internal RecordTreeWriter(WorksheetWriter sourceWriter)
    {
        this.worksheetWriter = sourceWriter;
    }
    internal override void WriteContent(XmlStreamWriter writer)
    {
        writer.WriteStandalone(true);
        writer.WriteStartElement(StringTable.GetString(-301133068), null);
        writer.WriteEscapedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301133102));
        foreach (SheetViewState2 state in this.worksheetWriter)
        {
            this.WriteItem(writer, state);
        }
        // ExtensionXml and TrailingXml are written unescaped, after all states and in that order,
        // so they must already be well-formed XML to keep the part valid.
        if (this.worksheetWriter.ExtensionXml != null)
        {
            writer.WriteRawString(this.worksheetWriter.ExtensionXml);
        }
        if (this.worksheetWriter.TrailingXml != null)
        {
            writer.WriteRawString(this.worksheetWriter.TrailingXml);
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
    }
    private void WriteItem(XmlStreamWriter writer, SheetViewState2 state)
    {
        // The element opened here stays open while attributes and nested cell elements are added,
        // and is closed at the end of the method.
        writer.WriteSimpleElement(StringTable.GetString(-301133310));
        writer.WriteEscapedAttribute(StringTable.GetString(-301357884), state.Name());
        if (state.Caption != null)
        {
            writer.WriteEscapedAttribute(StringTable.GetString(-301133192), state.Caption);
        }
        if (state.Title != null)
        {
            writer.WriteEscapedAttribute(StringTable.GetString(-301133207), state.Title);
        }
        // A null or empty Items list produces a state element with no children.
        if (state.Items != null && state.Items.Count > 0)
        {
            foreach (CellBase cell in state.Items)
            {
                this.WriteItem(writer, cell);
            }
        }
        writer.WriteFullEndElement();
    }
    private void WriteItem(XmlStreamWriter writer, CellBase cell)
    {
        ArrayFormulaCell arrayCell;
        // The kind decides both the element name and how the value text is produced; each listed
        // case ends at the shared WriteFullEndElement below.
        ValueKind3 kind = cell.GetKind();
        switch (kind)
        {
            case ValueKind3.Array:
                arrayCell = cell as ArrayFormulaCell;
                writer.WriteSimpleElement(StringTable.GetString(-301288514));
                // The caption attribute is emitted only when RawCaption is non-empty, but its
                // value comes from GetCaption.
                if (!string.IsNullOrEmpty(cell.RawCaption))
                {
                    writer.WriteEscapedAttribute(StringTable.GetString(-301284531), cell.GetCaption());
                }
                // Child cells nest inside this array element, so arrays of arrays recurse to any
                // depth.
                if (arrayCell.Children != null && arrayCell.Children.Count > 0)
                {
                    foreach (CellBase child in arrayCell.Children)
                    {
                        this.WriteItem(writer, child);
                    }
                }
                break;
            case ValueKind3.Integer:
                IntegerCell integerCell = cell as IntegerCell;
                writer.WriteSimpleElement(StringTable.GetString(-301133212));
                if (!string.IsNullOrEmpty(cell.RawCaption))
                {
                    writer.WriteEscapedAttribute(StringTable.GetString(-301284531), cell.GetCaption());
                }
                // Values are written as raw text. Numbers go through NumberFormatter, Text cell
                // values are escaped, and other text values are written as they stand.
                writer.WriteRawText(NumberFormatter.FormatInt(integerCell.Value));
                break;
            case ValueKind3.Index:
                IndexCell indexCell = cell as IndexCell;
                writer.WriteSimpleElement(StringTable.GetString(-301453147));
                if (!string.IsNullOrEmpty(cell.RawCaption))
                {
                    writer.WriteEscapedAttribute(StringTable.GetString(-301284531), cell.GetCaption());
                }
                writer.WriteRawText(NumberFormatter.FormatInt(indexCell.Value));
                break;
            case ValueKind3.Text:
                TextCell textCell = cell as TextCell;
                writer.WriteSimpleElement(StringTable.GetString(-301457276));
                // Unlike the other kinds, text cells always get a caption attribute, even with an
                // empty RawCaption.
                writer.WriteEscapedAttribute(StringTable.GetString(-301284531), cell.GetCaption());
                writer.WriteText(textCell.Title);
                break;
            case ValueKind3.Boolean:
                BooleanValue2 booleanCell = cell as BooleanValue2;
                writer.WriteSimpleElement(StringTable.GetString(-301371544));
                if (!string.IsNullOrEmpty(cell.RawCaption))
                {
                    writer.WriteEscapedAttribute(StringTable.GetString(-301284531), cell.GetCaption());
                }
                // The boolean is written as one of two fixed StringTable texts rather than through
                // a formatter.
                writer.WriteRawText(booleanCell.Enabled ? StringTable.GetString(-301362082) : StringTable.GetString(-301355666));
                break;
            case ValueKind3.Date:
                DateCell dateCell = cell as DateCell;
                writer.WriteSimpleElement(StringTable.GetString(-301457252));
                if (!string.IsNullOrEmpty(cell.RawCaption))
                {
                    writer.WriteEscapedAttribute(StringTable.GetString(-301284531), cell.GetCaption());
                }
                // Round-trip formatting keeps the full double, so the stored number parses back to
                // the same value.
                writer.WriteRawText(NumberFormatter.FormatDoubleRoundTrip(dateCell.Number));
                break;
            case ValueKind3.Error:
                ErrorCell errorCell = cell as ErrorCell;
                writer.WriteSimpleElement(StringTable.GetString(-301266815));
                if (!string.IsNullOrEmpty(cell.RawCaption))
                {
                    writer.WriteEscapedAttribute(StringTable.GetString(-301284531), cell.GetCaption());
                }
                // Error text is written raw, without escaping.
                writer.WriteRawText(errorCell.Text);
                break;
        }
        writer.WriteFullEndElement();
    }
}
