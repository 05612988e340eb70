/*
 * Writes the CROSSTAB XML entry of an ODS export. WriteDocument opens the entry and registers it
 * in the caller's entry list. It then writes a TABLE element: all of its attributes, fixed or
 * taken from the context, come first, followed by the MODULE, DATASET, settings and header/footer
 * children, and finally the element is closed and the writer flushed. The writer field is shared
 * state: WriteDocument, WriteEntries and WriteNumberFormats each set it, and WriteParameter,
 * WriteShapeColumn and the instance WriteItems write through it, so one of those three must run
 * before those helpers. WriteNumberFormat and the static WriteItems take the writer as an argument
 * instead.
 */
namespace Aspose.Cells
{
    internal sealed class AxisDataWriter
    {
        /// <summary>
        /// Output target for the private helpers; each entry point reassigns it so that helpers and
        /// nested writers emit into the same stream.
        /// </summary>
        private XmlStreamWriter writer;
        private OdsExportContext context;

        public AxisDataWriter(OdsExportContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// The context supplies everything written below: defined names, axis holders, named and
        /// extra styles, the workbook's worksheets, the field-dialog flag and the destination
        /// range.
        /// </summary>
        internal void WriteDocument(System.Collections.ArrayList entries, ArchiveEntryStream stream)
        {
            writer = OdsWorkbookWriter.CreateXmlEntry("CROSSTAB", stream, null);
            var entry =
                new NamedRange("ITEM", "CROSSTAB");
            // The NamedRange added here is how the caller learns about the new CROSSTAB entry.
            entries.Add(entry);
            // Every TABLE attribute is written before the first child element (MODULE), so the
            // attributes land on TABLE itself; any new attribute must go above WriteEntries.
            writer.WriteDeclaration();
            writer.WriteSimpleElement("TABLE");
            writer.WriteQualifiedAttribute("FIELD", "TABLENAME", null, "CROSSTAB");
            writer.WriteQualifiedAttribute("FIELD", "LOCAL_EXTERNAL", null, "EXTERNAL");
            writer.WriteQualifiedAttribute("FIELD", "CMDTYPE", null, "TABLE");
            writer.WriteQualifiedAttribute("FIELD", "CMDTEXT", null, "SELECT * FROM CROSSTAB");
            writer.WriteQualifiedAttribute("FIELD", "METHOD", null, "OVERWRITE");
            writer.WriteQualifiedAttribute("FIELD", "ROWTYPE", null, "DATAROW");
            writer.WriteQualifiedAttribute("FIELD", "INTERVAL", null, "20");
            writer.WriteQualifiedAttribute("FIELD", "CONTINUE", null, "FALSE");
            writer.WriteQualifiedAttribute("FIELD", "URL", null, "");
            writer.WriteQualifiedAttribute("FIELD", "FTS_PROVIDER", null, "TRUE");
            writer.WriteQualifiedAttribute("FIELD", "DECIMAL", null, ".");
            writer.WriteQualifiedAttribute("FIELD", "THOUSAND", null, ",");
            writer.WriteQualifiedAttribute("FIELD", "USE_BLANK", null, "FALSE");
            writer.WriteQualifiedAttribute("FIELD", "USE_ZERO", null, "TRUE");
            writer.WriteQualifiedAttribute("FIELD", "ORIENT_COL", null, "TRUE");
            writer.WriteQualifiedAttribute("FIELD", "DRILL_ENABLED", null, "TRUE");
            writer.WriteQualifiedAttribute("FIELD", "NO_LANDSCAPE", null, "FALSE");
            writer.WriteQualifiedAttribute("FIELD", "NO_NUMBER", null, "TRUE");
            writer.WriteQualifiedAttribute("FIELD", "NO_COLUMNS", null, "FALSE");

            // SHOW_FIELDDIALOG appears only when the dialog is hidden; otherwise the attribute is
            // left out altogether rather than written as TRUE.
            if (context.HideFieldDialog) writer.WriteQualifiedAttribute("FIELD", "SHOW_FIELDDIALOG", null, "FALSE");

            writer.WriteQualifiedAttribute("FIELD", "PIVOT_PROVIDER", null, "2");
            // DESTINATION_RANGE is the only ITEM-prefixed attribute on TABLE, and its value comes
            // straight from the context.
            writer.WriteQualifiedAttribute("ITEM", "DESTINATION_RANGE", null, context.DestinationRange);

            // Children appear in this order: MODULE, DATASET, settings output, then header/footer
            // output, all through this same writer.
            WriteEntries(writer);
            WriteNumberFormats(writer);

            var settingsWriter = new OdsSettingsWriter(context);
            settingsWriter.Write(writer);
            var headerFooterWriter = new HeaderFooterWriter3(context);
            headerFooterWriter.WriteWorkbook(writer);
            // Every helper above closes its own elements, so this end tag pairs with the TABLE
            // element opened at the top.
            writer.WriteFullEndElement();
            writer.WriteNewLineIfIndented();
            writer.Flush();
        }

        [BoolFlag(true)]
        internal void WriteEntries(XmlStreamWriter output)
        {
            // The shared field is set before the loop because WriteParameter writes through the
            // field, not through output.
            writer = output;
            output.WriteSimpleElement("MODULE");
            // One PARAMETER child is written per defined name, in collection order; with no names,
            // MODULE is written empty.
            foreach (DefinedName2 name in context.DefinedNames) WriteParameter(name);
            output.WriteFullEndElement();
        }

        internal void WriteNumberFormats(XmlStreamWriter output)
        {
            writer = output;
            output.WriteSimpleElement("DATASET");
            // Only the WriteNumberFormat call is the loop body. The braced block after it runs
            // once, after every holder has been written.
            foreach (AxisHolder holder in context.AxisHolders) WriteNumberFormat(output, holder);
            {
                // The WorkbookWriter receives the shared field, which equals output here, so its
                // style elements nest inside DATASET.
                var workbookWriter =
                    new WorkbookWriter(context, writer);
                // A named style is written only when its base style has a name; extra styles are
                // written unconditionally.
                foreach (StyleDescriptor style in context.NamedStyles)
                    if (style.BaseStyle.Name != null)
                        workbookWriter.WriteStyle(style);

                foreach (StyleDescriptor style in context.ExtraStyles)
                    workbookWriter.WriteStyle(style);

                // Shape columns come last in DATASET, sheet by sheet and then shape by shape; null
                // or empty shape lists are skipped.
                if (context.Workbook.Worksheets != null &&
                    context.Workbook.Worksheets.Count > 0)
                    foreach (Worksheet sheet in context.Workbook.Worksheets)
                        if (sheet.ShapeList != null && sheet.ShapeList.Count > 0)
                            foreach (Aspose.Cells.Drawing.Shape shape in sheet.ShapeList)
                                WriteShapeColumn(shape);

                output.WriteFullEndElement();
            }
        }

        /// <summary>
        /// Emits a COLUMN element describing the texture image of one shape, through the shared
        /// writer field.
        /// </summary>
        private void WriteShapeColumn(Aspose.Cells.Drawing.Shape shape)
        {
            // Null shapes, pictures and OLE objects produce no column, and neither does any shape
            // whose fill format is not a texture fill.
            if (shape == null) return;
            switch (shape.MsoDrawingType)
            {
                case Aspose.Cells.Drawing.MsoDrawingType.Picture:
                case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
                    return;
            }

            if (shape.GetFillFormat().GetFillType() != Aspose.Cells.Drawing.FillType.Texture) return;
            writer.WriteSimpleElement("COLUMN");
            // Sheet index plus shape index plus one: shape index 2 on sheet 0 gives 3, so the
            // column name is PIC followed by the formatted 3.
            var number = shape.Worksheet.Index + shape.GetShapeIndex() + 1;
            writer.WriteQualifiedAttribute("FIELD", "NAME", null, "PIC" + NumberFormatter.FormatInt(number));
            var fill = shape.Fill;
            string sourceName = null;
            ImageFormat2 sourceFormat = default(ImageFormat2);
            // The fill type is checked again on shape.Fill. If it is not a texture, or the texture
            // has no image data, sourceName stays null and sourceFormat keeps its default value.
            if (fill.FillType == Aspose.Cells.Drawing.FillType.Texture)
            {
                var texture = fill.TextureFill;
                if (texture.ImageData != null)
                {
                    sourceName = texture.SourceName;
                    sourceFormat = texture.SourceFormat;
                    // A texture that has image data but no source name is given the generated name
                    // "Cel" + number + "Pictures" and marked Linked. This is written back onto the
                    // shape's texture, so the change outlasts this export.
                    if (sourceName == null || sourceName == string.Empty)
                    {
                        texture.SourceName = "Cel" +
                                 NumberFormatter.FormatInt(number) + "Pictures";
                        texture.SourceFormat = ImageFormat2.Linked;
                        sourceName = texture.SourceName;
                        sourceFormat = texture.SourceFormat;
                    }
                }
            }

            // A Linked source uses its own name as TABLENAME; any other format uses a fixed name
            // taken from the string table.
            if (sourceFormat == ImageFormat2.Linked)
                writer.WriteQualifiedAttribute("FIELD", "TABLENAME", null, sourceName);
            else
                writer.WriteQualifiedAttribute("FIELD", "TABLENAME", null, StringTable.GetString(-301310203));

            writer.WriteQualifiedAttribute("FIELD", "LOCAL_EXTERNAL", null, "EXTERNAL");
            // Width and height are constants and do not depend on the shape's size.
            writer.WriteQualifiedAttribute("FIELD", "WIDTH", null, "46");
            writer.WriteQualifiedAttribute("FIELD", "HEIGHT", null, "25");
            writer.WriteFullEndElement();
        }

        [BoolFlag(true)]
        private void WriteParameter(DefinedName2 name)
        {
            // Writes through the shared field, so WriteEntries must have set it first.
            writer.WriteSimpleElement("PARAMETER");
            writer.WriteQualifiedAttribute("ITEM", "NAME", null, name.GetName());
            writer.WriteQualifiedAttribute("FIELD", "FIELDNAME", null, name.GetName());
            // Name and field name are always written, and both are the defined name; default value
            // and prompt caption appear only when non-empty.
            if (!string.IsNullOrEmpty(name.GetDefaultValue())) writer.WriteQualifiedAttribute("ITEM", "DEFAULT_VALUE", null, name.GetDefaultValue());

            if (!string.IsNullOrEmpty(name.GetPrompt())) writer.WriteQualifiedAttribute("ITEM", "PROMPT_CAPTION", null, name.GetPrompt());

            writer.WriteFullEndElement();
        }

        /// <summary>
        /// Each item is a string array holding the attribute's local name at index 0 and its value
        /// at index 1, written under the given prefix in list order. This overload uses the shared
        /// field; the static one below takes the writer explicitly.
        /// </summary>
        private void WriteItems(SourceGroup group, string prefix)
        {
            for (var i = 0; i < group.Items.Count; i++)
            {
                var item =
                    (string[]) group.Items[i];
                writer.WriteQualifiedAttribute(prefix, item[0], null, item[1]);
            }
        }

        private static void WriteItems(XmlStreamWriter output, SourceGroup group, string prefix)
        {
            for (var i = 0; i < group.Items.Count; i++)
            {
                var item =
                    (string[]) group.Items[i];
                output.WriteQualifiedAttribute(prefix, item[0], null, item[1]);
            }
        }

        /// <summary>
        /// Writes one holder as a FIELD or DIMENSION element: first NAME, then the holder's own
        /// attributes, then one child element per group, closing everything before it returns.
        /// </summary>
        internal static void WriteNumberFormat(XmlStreamWriter output, AxisHolder holder)
        {
            string elementName = null;
            // Number and currency become FIELD; percentage, date, bool, text, time and unknown
            // become DIMENSION. A format not listed leaves elementName null when it reaches
            // WriteSimpleElement.
            switch (holder.DisplayFormat)
            {
                case CellDisplayFormat.Number:
                    elementName = "FIELD";
                    break;
                case CellDisplayFormat.Percentage:
                    elementName = "DIMENSION";
                    break;
                case CellDisplayFormat.Date:
                    elementName = "DIMENSION";
                    break;
                case CellDisplayFormat.Currency:
                    elementName = "FIELD";
                    break;
                case CellDisplayFormat.Bool:
                    elementName = "DIMENSION";
                    break;
                case CellDisplayFormat.Text:
                    elementName = "DIMENSION";
                    break;
                case CellDisplayFormat.Time:
                    elementName = "DIMENSION";
                    break;
                case CellDisplayFormat.Unknown:
                    elementName = "DIMENSION";
                    break;
            }

            output.WriteSimpleElement(elementName);
            output.WriteQualifiedAttribute("FIELD", "NAME", null, holder.Name);
            // Holder attributes are written before any group child so that they attach to this
            // element.
            for (var i = 0; i < holder.Attributes.Count; i++)
            {
                var attribute =
                    (string[]) holder.Attributes[i];
                // Keys have the form "prefix:name", so "FIELD:WIDTH" gives prefix FIELD and name
                // WIDTH. A key with no colon has no parts[1] and throws IndexOutOfRangeException;
                // with extra colons, only the first two pieces are used.
                var parts = attribute[0].Split(new[] {':'});
                output.WriteQualifiedAttribute(parts[0], parts[1], null, attribute[1]);
            }

            for (var i = 0; i < holder.Groups.Count; i++)
            {
                var group =
                    holder.Groups[i];
                // The group owner picks the child element. Most kinds write their items as
                // ATTRIBUTE-prefixed attributes; Enumerate uses FIELD; Group takes both its
                // element name and its prefix from the string table. Owners not listed write
                // nothing.
                switch (group.Owner)
                {
                    case CellDataType.Reference:
                        output.WriteSimpleElement("REFERENCE");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Sum:
                        output.WriteSimpleElement("SUM");
                        // Sum writes only the group name as text content and none of its items.
                        if (!string.IsNullOrEmpty(group.Name)) output.WriteText(group.Name);
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Enumerate:
                        output.WriteSimpleElement("ENUMERATE");
                        WriteItems(output, group, "FIELD");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Group:
                        output.WriteSimpleElement(StringTable.GetString(-301328924));
                        WriteItems(output, group, StringTable.GetString(-301409020));
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Parameter:
                        output.WriteSimpleElement("PARAMETER");
                        WriteItems(output, group, "ATTRIBUTE");
                        // Attributes must come before text, so the name is written after them
                        // inside PARAMETER.
                        if (!string.IsNullOrEmpty(group.Name)) output.WriteText(group.Name);
                        output.WriteFullEndElement();
                        break;
                    // Default and Date write empty RULE and DATE elements whatever the group
                    // holds.
                    case CellDataType.Default:
                        output.WriteSimpleElement("RULE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Add:
                        output.WriteSimpleElement("ADD");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Brackets:
                        output.WriteSimpleElement("BRACKETS");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Range:
                        output.WriteSimpleElement("RANGE");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Minus:
                        output.WriteSimpleElement("MINUS");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Percentage:
                        output.WriteSimpleElement("PERCENTAGE");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Colon:
                        output.WriteSimpleElement("COLON");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.IfError:
                        output.WriteSimpleElement("IFERROR");
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Multiply:
                        output.WriteSimpleElement(StringTable.GetString(-301310710));
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Divide:
                        output.WriteSimpleElement(StringTable.GetString(-301310595));
                        WriteItems(output, group, "ATTRIBUTE");
                        output.WriteFullEndElement();
                        break;
                    case CellDataType.Date:
                        output.WriteSimpleElement("DATE");
                        output.WriteFullEndElement();
                        break;
                }
            }

            // Closes the FIELD or DIMENSION element opened at the start.
            output.WriteFullEndElement();
        }
    }
}
