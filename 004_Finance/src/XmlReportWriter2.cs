/*
 * Serialises a workbook's styles, fill formats, borders, columns, rows, notes and a 64-colour
 * palette into one XML document through an XmlTextWriter. The constructor builds a style index
 * from the session, and the builder supplies the prepared lists. WriteDocument then writes every
 * section in a fixed order inside one root element. Each list section has a count attribute
 * followed by one child per item. Most optional attributes are left out when they hold zero, null,
 * -1 or an automatic colour. WriteCellStyle and WriteColorValue are static, so other writers can
 * reuse them.
 */
using System;
using System.Collections;
using System.Xml;

internal sealed class XmlReportWriter2 {
    private DocumentSession session;
    private ItemIndex itemIndex;
    private WorkbookTableBuilder tableBuilder;
    /// <summary>
    /// itemIndex supplies both the style list that WriteStyles writes and the key-to-position map
    /// that WriteEntry reads.
    /// </summary>
    internal XmlReportWriter2(DocumentSession session, WorkbookTableBuilder builder) {
        this.session = session;
        itemIndex = ItemIndex.FromCollection(this.session);
        tableBuilder = builder;
    }
    /// <summary>
    /// The sections go in this order inside one root element, and the declaration is marked
    /// standalone. Flush pushes all output to the underlying target, but the writer stays open.
    /// </summary>
    internal void WriteDocument(System.Xml.XmlTextWriter writer) {
        writer.WriteStartDocument(true);
        writer.WriteStartElement(StringTable2.fmp(1901528540));
        WriteHeaderAttribute(writer);
        WriteStyles(writer);
        this.WriteFormats(writer, tableBuilder);
        WriteBorders(writer, tableBuilder);
        WriteColumns(writer, tableBuilder);
        WriteRows(writer, tableBuilder);
        WriteNotes(writer, tableBuilder);
        WritePalette(writer);
        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Flush();
    }
    private void WriteHeaderAttribute(System.Xml.XmlTextWriter writer) {
        // NumberFormatter.eer decides which of two stored values fills the same root attribute.
        if (NumberFormatter.eer) {
            writer.WriteAttributeString(StringTable2.fmp(1901549226), NumberFormatter.eet);
            return;
        }
        writer.WriteAttributeString(StringTable2.fmp(1901549226), NumberFormatter.eeu);
    }
    /// <summary>
    /// Wraps the palette in two nested elements and always covers indexes 0 to 63.
    /// </summary>
    private void WritePalette(System.Xml.XmlTextWriter writer) {
        writer.WriteStartElement(StringTable2.fmp(1901528527));
        writer.WriteStartElement(StringTable2.fmp(1901528570));
        this.WritePaletteColors(writer, 0, 64);
        writer.WriteEndElement();
        writer.WriteEndElement();
    }
    /// <summary>
    /// Writes one element per palette index, from start up to but not including end. Each colour's
    /// ARGB value is formatted, its first two characters are dropped and a fixed prefix is added.
    /// </summary>
    private void WritePaletteColors(System.Xml.XmlTextWriter writer, int start, int end) {
        for (int index = start; index < end; index++) {
            System.Drawing.Color color = session.GetItems().ngm().bhd(index);
            int argb = color.ToArgb();
            string value = StringTable2.fmp(1901582656) + NumberDateFormatter.FormatIntHidden(argb).Substring(2);
            writer.WriteStartElement(StringTable2.fmp(1901528558));
            writer.WriteAttributeString(StringTable2.fmp(1901528479), value);
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// Writes font child elements in a fixed order. Only the width and indent elements are always
    /// written; the others appear only when set or not automatic. If both subscript and superscript
    /// are set, superscript wins because it is assigned last. The caller picks the element name
    /// used for the font name.
    /// </summary>
    internal static void WriteCellStyle(CellStyle style, System.Xml.XmlTextWriter writer, string fontNameElement) {
        if (style.IsBold()) {
            writer.WriteElementString(StringTable2.fmp(1901528457), null);
        }
        if (style.IsStrikethrough()) {
            writer.WriteElementString(StringTable2.fmp(1901528497), null);
        }
        if (style.GetFamily() != AccessLevel.Default) {
            writer.WriteStartElement(StringTable2.fmp(1901528505));
            writer.WriteAttributeString(StringTable2.fmp(1901528481), NumberFormatter.eex(style.GetFamily()));
            writer.WriteEndElement();
        }
        if (style.IsShadow()) {
            writer.WriteElementString(StringTable2.fmp(1901528491), null);
        }
        if (style.IsSubscript() || style.IsSuperscript()) {
            string verticalAlign = null;
            if (style.IsSubscript()) {
                verticalAlign = StringTable2.fmp(1901528406);
            }
            if (style.IsSuperscript()) {
                verticalAlign = StringTable2.fmp(1901528390);
            }
            writer.WriteStartElement(StringTable2.fmp(1901528440));
            writer.WriteAttributeString(StringTable2.fmp(1901528481), verticalAlign);
            writer.WriteEndElement();
        }
        writer.WriteStartElement(StringTable2.fmp(1901528424));
        writer.WriteAttributeString(StringTable2.fmp(1901528481), NumberFormatter.eex(style.GetWidth()));
        writer.WriteEndElement();
        if (!style.ColorInfo.IsAutomatic()) {
            WriteColorValue(writer, style.ColorInfo, StringTable2.fmp(1901528339));
        }
        if (style.GetFontName() != null) {
            writer.WriteStartElement(fontNameElement);
            writer.WriteAttributeString(StringTable2.fmp(1901528481), NumberFormatter.eey(style.GetFontName()));
            writer.WriteEndElement();
        }
        writer.WriteStartElement(StringTable2.fmp(1901528351));
        writer.WriteAttributeString(StringTable2.fmp(1901528481), NumberFormatter.eex(style.GetIndent()));
        writer.WriteEndElement();
        if (style.GetUnderlineText() != null) {
            writer.WriteStartElement(StringTable2.fmp(1901543883));
            writer.WriteAttributeString(StringTable2.fmp(1901528481), style.GetUnderlineText());
            writer.WriteEndElement();
        }
    }
    /// <summary>
    /// Writes the count first, then the styles in the order of itemIndex.items, each wrapped around
    /// WriteCellStyle's output and using a fixed font-name element.
    /// </summary>
    private void WriteStyles(System.Xml.XmlTextWriter writer) {
        System.Collections.ArrayList styles = itemIndex.items;
        writer.WriteStartElement(StringTable2.fmp(1901528330));
        writer.WriteAttributeString(StringTable2.fmp(1901528696), NumberFormatter.eex(styles.Count));
        foreach (CellStyle style in styles) {
            writer.WriteStartElement(StringTable2.fmp(1901528374));
            WriteCellStyle(style, writer, StringTable2.fmp(1901547051));
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// Every entry must be a ValueSpec2, or the foreach cast throws InvalidCastException.
    /// </summary>
    private void WriteFormats(System.Xml.XmlTextWriter writer, WorkbookTableBuilder builder) {
        System.Collections.ArrayList entries = builder.formatEntries;
        writer.WriteStartElement(StringTable2.fmp(1901528355));
        writer.WriteAttributeString(StringTable2.fmp(1901528696), NumberFormatter.eex(entries.Count));
        foreach (ValueSpec2 spec in entries) {
            this.WriteFormat(writer, spec);
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// A spec with a gradient writes only the gradient. Otherwise simpleValue is read; Create
    /// always sets it when complexValue is null.
    /// </summary>
    private void WriteFormat(System.Xml.XmlTextWriter writer, ValueSpec2 spec) {
        writer.WriteStartElement(StringTable2.fmp(1901528367));
        if (spec.complexValue != null) {
            WriteGradient(writer, spec);
        } else {
            writer.WriteStartElement(StringTable2.fmp(1901528280));
            string name = spec.simpleValue.name;
            // One reserved name writes an empty pattern element. A second reserved name writes
            // itself, passes the primary colour without the automatic check and adds a fixed
            // second element. Any other name writes itself and only its non-automatic colours.
            if (name != StringTable2.fmp(1901556961)) {
                if (name == StringTable2.fmp(1901528266)) {
                    writer.WriteAttributeString(StringTable2.fmp(1901528310), StringTable2.fmp(1901528266));
                    WriteColorValue(writer, spec.simpleValue.primaryFilter, StringTable2.fmp(1901528296));
                    writer.WriteStartElement(StringTable2.fmp(1901528214));
                    writer.WriteAttributeString(StringTable2.fmp(1901528196), StringTable2.fmp(1901528242));
                    writer.WriteEndElement();
                } else {
                    writer.WriteAttributeString(StringTable2.fmp(1901528310), spec.simpleValue.name);
                    if (!spec.simpleValue.primaryFilter.IsAutomatic()) {
                        WriteColorValue(writer, spec.simpleValue.primaryFilter, StringTable2.fmp(1901528296));
                    }
                    if (!spec.simpleValue.secondaryFilter.IsAutomatic()) {
                        WriteColorValue(writer, spec.simpleValue.secondaryFilter, StringTable2.fmp(1901528214));
                    }
                }
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// Each attribute is left out when it is zero or null. Every offset is paired with the colour
    /// at the same position, so colors must be at least as long as offsets.
    /// </summary>
    private void WriteGradient(System.Xml.XmlTextWriter writer, ValueSpec2 spec) {
        GradientSpec gradient = spec.complexValue;
        writer.WriteStartElement(StringTable2.fmp(1901528253));
        if (gradient.angle != 0) {
            writer.WriteAttributeString(StringTable2.fmp(1901528238), NumberFormatter.eex(gradient.angle));
        }
        if (gradient.label != null) {
            writer.WriteAttributeString(StringTable2.fmp(1901534962), gradient.label);
        }
        if (gradient.Left != 0d) {
            writer.WriteAttributeString(StringTable2.fmp(1901528157), NumberFormatter.eex(gradient.Left));
        }
        if (gradient.Top != 0d) {
            writer.WriteAttributeString(StringTable2.fmp(1901528134), NumberFormatter.eex(gradient.Top));
        }
        if (gradient.Right != 0d) {
            writer.WriteAttributeString(StringTable2.fmp(1901528178), NumberFormatter.eex(gradient.Right));
        }
        if (gradient.Bottom != 0d) {
            writer.WriteAttributeString(StringTable2.fmp(1901528188), NumberFormatter.eex(gradient.Bottom));
        }
        if (gradient.offsets != null) {
            for (int count = gradient.offsets.Length, i = 0; i < count; i++) {
                writer.WriteStartElement(StringTable2.fmp(1901528171));
                writer.WriteAttributeString(StringTable2.fmp(1901528084), NumberFormatter.eex(gradient.offsets[i]));
                WriteColorValue(writer, gradient.colors[i], StringTable2.fmp(1901528339));
                writer.WriteEndElement();
            }
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// The diagonal flags become attributes, and then the five edges follow in a fixed order: top,
    /// bottom, left, right, diagonal. A missing edge produces no element, because WriteStyleKey
    /// returns on null.
    /// </summary>
    private void WriteBorders(System.Xml.XmlTextWriter writer, WorkbookTableBuilder builder) {
        System.Collections.ArrayList entries = builder.borderEntries;
        writer.WriteStartElement(StringTable2.fmp(1901528069));
        writer.WriteAttributeString(StringTable2.fmp(1901528696), NumberFormatter.eex(entries.Count));
        foreach (CellBorderSettings border in entries) {
            writer.WriteStartElement(StringTable2.fmp(1901528115));
            if (border.hasDiagonalDown) {
                writer.WriteAttributeString(StringTable2.fmp(1901528126), StringTable2.fmp(1901583466));
            }
            if (border.hasDiagonalUp) {
                writer.WriteAttributeString(StringTable2.fmp(1901528017), StringTable2.fmp(1901583466));
            }
            this.WriteStyleKey(writer, border.topEdge, StringTable2.fmp(1901528157));
            this.WriteStyleKey(writer, border.bottomEdge, StringTable2.fmp(1901528134));
            this.WriteStyleKey(writer, border.leftEdge, StringTable2.fmp(1901528178));
            this.WriteStyleKey(writer, border.rightEdge, StringTable2.fmp(1901528188));
            this.WriteStyleKey(writer, border.diagonalEdge, StringTable2.fmp(1901528002));
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// Writes one element per entry, with that entry's efk text and formatted efl number as
    /// attributes.
    /// </summary>
    private void WriteNotes(System.Xml.XmlTextWriter writer, WorkbookTableBuilder builder) {
        System.Collections.ArrayList entries = builder.noteEntries;
        writer.WriteStartElement(StringTable2.fmp(1901528051));
        writer.WriteAttributeString(StringTable2.fmp(1901528696), NumberFormatter.eex(entries.Count));
        foreach (nn note in entries) {
            writer.WriteStartElement(StringTable2.fmp(1901528034));
            writer.WriteAttributeString(StringTable2.fmp(1901547051), note.efk);
            writer.WriteAttributeString(StringTable2.fmp(1901527954), NumberFormatter.eex(note.efl));
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// Columns and rows share one entry layout and both go through WriteEntry, so both lists must
    /// hold ParseState items.
    /// </summary>
    private void WriteColumns(System.Xml.XmlTextWriter writer, WorkbookTableBuilder builder) {
        System.Collections.ArrayList entries = builder.columnEntries;
        writer.WriteStartElement(StringTable2.fmp(1901527967));
        writer.WriteAttributeString(StringTable2.fmp(1901528696), NumberFormatter.eex(entries.Count));
        foreach (ParseState entry in entries) {
            this.WriteEntry(writer, entry);
        }
        writer.WriteEndElement();
    }
    private void WriteRows(System.Xml.XmlTextWriter writer, WorkbookTableBuilder builder) {
        System.Collections.ArrayList entries = builder.rowEntries;
        writer.WriteStartElement(StringTable2.fmp(1901527984));
        writer.WriteAttributeString(StringTable2.fmp(1901528696), NumberFormatter.eex(entries.Count));
        foreach (ParseState entry in entries) {
            this.WriteEntry(writer, entry);
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// This overload passes writeAutomatic as false, so its callers never get the automatic marker.
    /// </summary>
    internal static void WriteColorValue(System.Xml.XmlTextWriter writer, ColorStyle color, string elementName) {
        WriteColorValue(writer, color, elementName, false);
    }
    private static void WriteColorValue(System.Xml.XmlTextWriter writer, ColorStyle color, string elementName, bool writeAutomatic) {
        // An automatic colour whose kind is not Automatic writes nothing, unless writeAutomatic is
        // set. In that case only a marker element is written.
        if (color.IsAutomatic() && color.GetKind() != ColorKind.Automatic) {
            if (writeAutomatic) {
                writer.WriteStartElement(elementName);
                writer.WriteAttributeString(StringTable2.fmp(1901527998), StringTable2.fmp(1901583466));
                writer.WriteEndElement();
            }
            return;
        }
        string attributeName = null;
        string attributeValue = null;
        // Automatic and Indexed kinds share the index attribute. Theme writes its own attribute
        // with the raw number.
        switch (color.GetKind()) {
        case ColorKind.Automatic:
        case ColorKind.Indexed:
            attributeName = StringTable2.fmp(1901528196);
            attributeValue = NumberFormatter.eex(color.GetRgbValue());
            break;
        case ColorKind.Rgb:
            // Converts the Rgb value with Color.FromArgb before formatting, so the whole integer,
            // alpha included, reaches the formatter.
            attributeName = StringTable2.fmp(1901528479);
            attributeValue = StringTable2.fmp(1901527979) + NumberFormatter.eex(System.Drawing.Color.FromArgb(color.GetRgbValue()));
            break;
        case ColorKind.Theme:
            attributeName = StringTable2.fmp(1901527890);
            attributeValue = NumberFormatter.eex(color.GetRgbValue());
            break;
        }
        writer.WriteStartElement(elementName);
        writer.WriteAttributeString(attributeName, attributeValue);
        if (color.GetTintAmount() != 0d) {
            writer.WriteAttributeString(StringTable2.fmp(1901527902), NumberFormatter.eex(color.GetTintAmount()));
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// A null key writes nothing at all. Otherwise the element is always written; its text
    /// attribute is left out when null or equal to one reserved string, and its colour is left out
    /// when automatic.
    /// </summary>
    private void WriteStyleKey(System.Xml.XmlTextWriter writer, StyleKey key, string elementName) {
        if (key == null) {
            return;
        }
        writer.WriteStartElement(elementName);
        if (key.text != null && key.text != StringTable2.fmp(1901556961)) {
            writer.WriteAttributeString(StringTable2.fmp(1901527883), key.text);
        }
        if (!key.flags.IsAutomatic()) {
            WriteColorValue(writer, key.flags, StringTable2.fmp(1901528339));
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// Writes one column or row element: a count, an optional style index, position, start and
    /// length, the cell's flag attributes, and optionally a cell style child.
    /// </summary>
    private void WriteEntry(System.Xml.XmlTextWriter writer, ParseState entry) {
        writer.WriteStartElement(StringTable2.fmp(1901527927));
        string countText = NumberFormatter.eex(entry.count);
        // A count of -1 is written as a fixed word instead of the number.
        if (entry.count == -1) {
            countText = StringTable2.fmp(1901582280);
        }
        writer.WriteAttributeString(StringTable2.fmp(1901527934), countText);
        // The style index attribute appears only when entry.depth is a key of
        // itemIndex.indexByKey.
        if (itemIndex.indexByKey.ContainsKey(entry.depth)) {
            int styleIndex = (int)itemIndex.indexByKey[entry.depth];
            writer.WriteAttributeString(StringTable2.fmp(1901527919), NumberFormatter.eex(styleIndex));
        }
        // A value of -1 marks an unset position or start, and that attribute is then left out.
        if (entry.position != -1) {
            writer.WriteAttributeString(StringTable2.fmp(1901527834), NumberFormatter.eex(entry.position));
        }
        if (entry.start != -1) {
            writer.WriteAttributeString(StringTable2.fmp(1901527817), NumberFormatter.eex(entry.start));
        }
        // isOpen decides both whether length is written and how the six cell flags are encoded.
        if (entry.isOpen) {
            writer.WriteAttributeString(StringTable2.fmp(1901527954), NumberFormatter.eex(entry.length));
        }
        // For open entries, each true flag writes one fixed value. For other entries, each false
        // flag writes a different fixed value. Flags in the other state are left out in both
        // cases.
        if (entry.isOpen) {
            Cell2 cell = entry.target;
            if (cell.IsLocked()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527862), StringTable2.fmp(1901583466));
            }
            if (cell.IsHidden()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527854), StringTable2.fmp(1901583466));
            }
            if (cell.IsVisible()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527774), StringTable2.fmp(1901583466));
            }
            if (cell.IsEnabled()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527758), StringTable2.fmp(1901583466));
            }
            if (cell.IsModified()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527776), StringTable2.fmp(1901583466));
            }
            if (cell.IsInvalidated()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527703), StringTable2.fmp(1901583466));
            }
        } else {
            Cell2 cell = entry.target;
            if (!cell.IsLocked()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527862), StringTable2.fmp(1901582280));
            }
            if (!cell.IsHidden()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527854), StringTable2.fmp(1901582280));
            }
            if (!cell.IsVisible()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527774), StringTable2.fmp(1901582280));
            }
            if (!cell.IsEnabled()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527758), StringTable2.fmp(1901582280));
            }
            if (!cell.IsModified()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527776), StringTable2.fmp(1901582280));
            }
            if (!cell.IsInvalidated()) {
                writer.WriteAttributeString(StringTable2.fmp(1901527703), StringTable2.fmp(1901582280));
            }
        }
        // Checked for every entry, whatever isOpen is.
        if (entry.target.IsCentered()) {
            writer.WriteAttributeString(StringTable2.fmp(1901527693), StringTable2.fmp(1901583466));
        }
        // Cell style details are written only for visible entries, and always with writeDefaults
        // false.
        if (entry.isVisible) {
            this.WriteCellStyleInfo(writer, entry.currentItem, false);
        }
        writer.WriteEndElement();
    }
    /// <summary>
    /// With writeDefaults false, each attribute is skipped when it holds its default. Prefix and
    /// suffix are skipped when null or equal to a reserved string, rotation and indent unless above
    /// 0, alignment when 0, and the two flags when false. WriteEntry always passes false.
    /// </summary>
    private void WriteCellStyleInfo(System.Xml.XmlTextWriter writer, CellStyleInfo info, bool writeDefaults) {
        writer.WriteStartElement(StringTable2.fmp(1901527743));
        if (info.Prefix != null) {
            if (writeDefaults || info.Prefix != StringTable2.fmp(1901527727)) {
                writer.WriteAttributeString(StringTable2.fmp(1901527645), info.Prefix);
            }
        }
        if (info.Suffix != null) {
            if (writeDefaults || info.Suffix != StringTable2.fmp(1901528188)) {
                writer.WriteAttributeString(StringTable2.fmp(1901527628), info.Suffix);
            }
        }
        // A negative rotation or indent is left out just as zero is.
        if (writeDefaults || info.Rotation > 0) {
            writer.WriteAttributeString(StringTable2.fmp(1901527677), NumberFormatter.eex(info.Rotation));
        }
        if (writeDefaults || info.Underlined) {
            writer.WriteAttributeString(StringTable2.fmp(1901527662), StringTable2.fmp(1901583466));
        }
        if (writeDefaults || info.Indent > 0) {
            writer.WriteAttributeString(StringTable2.fmp(1901527583), NumberFormatter.eex(info.Indent));
        }
        if (writeDefaults || info.Strike) {
            writer.WriteAttributeString(StringTable2.fmp(1901527562), StringTable2.fmp(1901583466));
        }
        if (writeDefaults || info.Alignment != 0) {
            writer.WriteAttributeString(StringTable2.fmp(1901527612), NumberFormatter.eex(info.Alignment));
        }
        writer.WriteEndElement();
    }
}
