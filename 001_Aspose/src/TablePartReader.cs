/*
 * Parses an XML part into a NameResolver. ReadFromStream and ReadFromPackage each open a token
 * reader from a stream or a ZIP entry and pass it to ReadFromXmlReader. That method parses the
 * root element's kind attribute and then walks the root's child sections. Three recognised
 * sections fill separate parts of the result: one collects string lists and structured entries
 * into a TableElements object, one adds MetadataRecord entries, and one builds a NamedGroup with
 * child items. Unrecognised elements at both levels are skipped whole, and once a reader exists it
 * is closed on every exit, including when parsing throws.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class TablePartReader
{
    public TablePartReader()
    {
    }

    public static NameResolver ReadFromStream(Stream stream)
    {
        // The new reader is closed by ReadFromXmlReader's finally block, not here.
        return TablePartReader.ReadFromXmlReader(StreamHelper.OpenReader(stream));
    }

    public static NameResolver ReadFromPackage(ZipArchive archive, string entryName)
    {
        // If OpenEntry yields no reader, the null check below returns null rather than a result.
        return TablePartReader.ReadFromXmlReader(StreamHelper.OpenEntry(archive, entryName, true));
    }

    public static NameResolver ReadFromXmlReader(XmlTokenReader reader)
    {
        // A null reader gives a null result, so callers must handle null as well as an empty
        // NameResolver.
        if (reader == null)
            return null;
        try
        {
        reader.MoveToContent();
        // Emptiness is checked before anything else is read, because an empty root is then skipped
        // rather than entered.
        bool closeOnView = false;
        if (reader.IsEmptyElement())
            closeOnView = true;
        NameResolver result = new NameResolver();
        // A missing or empty kind gives TableKind.Normal. An unknown value throws CellsException,
        // and the finally block still closes the reader.
        TableKind kind = TablePartReader.ParseTableKind(reader.GetAttributeValue(StringTable.xjd(-301424990), (string) null));
        result.mode = kind;
        if (closeOnView)
        {
            reader.SkipElementContent();
        }
        else if (reader.GetQualifiedName() == StringTable.xjd(-301424875))
        {
            reader.Read();
            if (reader.GetNodeType() == NodeKind2.Text)
                reader.SkipNode();
        }

        // Each pass handles one section element found by AdvanceToStart, and the loop ends once it
        // finds no further start element.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string sectionName = reader.GetQualifiedName();
            if (sectionName == StringTable.xjd(-301352213))
            {
                // Read moves into the section so the inner loop visits its children. The
                // TableElements object is attached before any child is read, so even an empty
                // section leaves one on the result.
                reader.Read();
                TableElements elements = new TableElements();
                result.selector = elements;
                while (DocumentHelpers.AdvanceToStart(reader))
                {
                    string elementName = reader.GetQualifiedName();
                    // Two element names share this path. Attributes fill an
                    // ExternalReferenceNames, the element text goes to buiv, and the element name
                    // decides which of the two lists gets the entry.
                    if (elementName == StringTable.xjd(-301352220) || elementName == StringTable.xjd(-301352234))
                    {
                        ExternalReferenceNames names = new ExternalReferenceNames();
                        // Attributes are visited one at a time. Unknown ones are ignored, and any
                        // attribute that is absent leaves its field at its default.
                        while (reader.MoveToNextAttribute())
                        {
                            string attributeName = reader.GetQualifiedName();
                            if (attributeName == StringTable.xjd(-301425469))
                                names.SecondPart = reader.ReadValueString();
                            else if (attributeName == StringTable.xjd(-301425608))
                                names.buix = reader.ReadValueString();
                            else if (attributeName == StringTable.xjd(-301425622))
                                names.buiy = reader.ReadValueString();
                        }

                        names.buiv = reader.ReadElementText();
                        if (elementName == StringTable.xjd(-301352220))
                            elements.blga.Add(names);
                        else
                            elements.blfz.Add(names);
                    }
                    else if (elementName == StringTable.xjd(-301424788))
                    {
                        // Each simple element like this appends its text to its own list, so
                        // repeats are kept in document order, duplicates included.
                        elements.blfv.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301424802))
                    {
                        elements.blfw.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301424820))
                    {
                        elements.blgc.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301425473))
                    {
                        elements.blgi.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301425494))
                    {
                        elements.blge.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301425499))
                    {
                        elements.blgh.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301425515))
                    {
                        // This entry is built from attributes only, with no element text read, and
                        // it goes into result.options rather than into the TableElements object.
                        CellReference3 reference = new CellReference3();
                        while (reader.MoveToNextAttribute())
                        {
                            string attributeName = reader.GetQualifiedName();
                            if (attributeName == StringTable.xjd(-301426609))
                                reference.RangeName = reader.ReadValueString();
                            else if (attributeName == StringTable.xjd(-301357884))
                                reference.SheetName = reader.ReadValueString();
                            else if (attributeName == StringTable.xjd(-301425542))
                                reference.CellAddress = reader.ReadValueString();
                        }

                        result.options.bcmb.Add(reference);
                    }
                    else if (elementName == StringTable.xjd(-301426245))
                    {
                        // As with the external reference entries, two attributes fill fields and
                        // the element text fills the third.
                        TableDetailInfo detail = new TableDetailInfo();
                        while (reader.MoveToNextAttribute())
                        {
                            string attributeName = reader.GetQualifiedName();
                            if (attributeName == StringTable.xjd(-301357850))
                                detail.aile = reader.ReadValueString();
                            else if (attributeName == StringTable.xjd(-301426237))
                                detail.ailg = reader.ReadValueString();
                        }

                        detail.ailf = reader.ReadElementText();
                        elements.blgj.Add(detail);
                    }
                    else if (elementName == StringTable.xjd(-301425420))
                    {
                        reader.GetAttributeValue(StringTable.xjd(-301425650), (string) null);
                        reader.ReadElementText();
                    }
                    else if (elementName == StringTable.xjd(-301357884))
                    {
                        elements.blgb.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301425439))
                    {
                        elements.blgf.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301425454))
                    {
                        elements.blgg.Add(reader.ReadElementText());
                    }
                    else if (elementName == StringTable.xjd(-301425531))
                    {
                        // Two attributes and the element text fill a TableColumnInfo, which is
                        // appended to blfy.
                        TableColumnInfo column = new TableColumnInfo();
                        while (reader.MoveToNextAttribute())
                        {
                            string attributeName = reader.GetQualifiedName();
                            if (attributeName == StringTable.xjd(-301379500))
                                column.bbtg = reader.ReadValueString();
                            else if (attributeName == StringTable.xjd(-301425645))
                                column.bbth = reader.ReadValueString();
                        }

                        column.bbti = reader.ReadElementText();
                        elements.blfy.Add(column);
                    }
                    else if (elementName == StringTable.xjd(-301426609))
                    {
                        elements.blfu.Add(reader.ReadElementText());
                    }
                    else
                    {
                        // Child elements not listed above are skipped with their content, so they
                        // are ignored rather than rejected.
                        reader.SkipElementContent();
                    }
                }
            }
            else if (sectionName == StringTable.xjd(-301424889))
            {
                // Read moves into the metadata section. Only children with one specific name
                // produce records, and all others are skipped.
                reader.Read();
                while (DocumentHelpers.AdvanceToStart(reader))
                {
                    if (reader.GetQualifiedName() == StringTable.xjd(-301425545))
                    {
                        // Each matching child becomes one MetadataRecord. Only its attributes
                        // count, because its content is skipped once they are read.
                        MetadataRecord record = new MetadataRecord();
                        while (reader.MoveToNextAttribute())
                        {
                            string attributeName = reader.GetQualifiedName();
                            if (attributeName == StringTable.xjd(-301424727))
                            {
                                record.Category = reader.ReadValueString();
                            }
                            else if (attributeName == StringTable.xjd(-301425600))
                            {
                                // The value is split on single spaces, so "a b" gives two tags and
                                // "a  b" gives three, one of them empty. An empty or missing value
                                // adds none.
                                string tagValue = reader.ReadValueString();
                                if (!string.IsNullOrEmpty(tagValue))
                                    CollectionHelper.AppendRange(record.Tags, (IEnumerable<string>) tagValue.Split(' '));
                            }
                            else if (attributeName == StringTable.xjd(-301379500))
                            {
                                record.Name = reader.ReadValueString();
                            }
                            else if (attributeName == StringTable.xjd(-301425556))
                            {
                                record.Copyright = reader.ReadValueString();
                            }
                            else if (attributeName == StringTable.xjd(-301425571))
                            {
                                record.Url = reader.ReadValueString();
                            }
                            else if (attributeName == StringTable.xjd(-301425542))
                            {
                                record.Description = reader.ReadValueString();
                            }
                            else if (attributeName == StringTable.xjd(-301425225))
                            {
                                record.Author = reader.ReadValueString();
                            }
                            else if (attributeName == StringTable.xjd(-301425250))
                            {
                                record.Version = reader.ReadValueString();
                            }
                        }

                        // Records are appended in document order, before the element's content is
                        // skipped.
                        result.entries.atnl.Add(record);
                        reader.SkipElementContent();
                    }
                    else
                        reader.SkipElementContent();
                }
            }
            else if (sectionName == StringTable.xjd(-301424784))
            {
                // The group is attached and named from an attribute of the section element itself,
                // before Read moves into its children. A missing attribute passes null to SetName.
                var group = new NamedGroup();
                result.reference = group;
                group.SetName(reader.GetAttributeValue(StringTable.xjd(-301425273), (string) null));
                reader.Read();
                while (DocumentHelpers.AdvanceToStart(reader))
                {
                    // Only children with this name become ChildItem2 entries, each filled from two
                    // attributes with its content skipped.
                    if (reader.GetQualifiedName() == StringTable.xjd(-301425155))
                    {
                        ChildItem2 item = new ChildItem2();
                        while (reader.MoveToNextAttribute())
                        {
                            string attributeName = reader.GetQualifiedName();
                            if (attributeName == StringTable.xjd(-301425169))
                                item.bknh = reader.ReadValueString();
                            else if (attributeName == StringTable.xjd(-301379500))
                                item.bkng = reader.ReadValueString();
                        }

                        group.Items.Add(item);
                        reader.SkipElementContent();
                    }
                    else
                        reader.SkipElementContent();
                }
            }
            else
            {
                // Unrecognised sections are skipped along with everything inside them.
                reader.SkipElementContent();
            }
        }

        return result;
        }
        finally
        {
            // Closing here releases the reader whether parsing finished, met an unknown kind, or
            // failed in any section.
            reader.Close();
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive. Null, empty, or one listed value give Normal; three
    /// other values give Extended. Anything else throws a file-format CellsException whose message
    /// contains the offending value.
    /// </summary>
    private static TableKind ParseTableKind(string value)
    {
        if (string.IsNullOrEmpty(value))
            return TableKind.Normal;
        if (value == StringTable.xjd(-301425189))
            return TableKind.Normal;
        if (value == StringTable.xjd(-301425199) || value == StringTable.xjd(-301425201) || value == StringTable.xjd(-301425349))
            return TableKind.Extended;
        throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, StringTable.xjd(-301425359) + value + StringTable.xjd(-301425385));
    }
}
