/*
 * Loads one XML part into the TableStyles object of the source workbook held by the load context.
 * ReadRoot checks the root element, fetches the styles object into a field, and dispatches each
 * child element by its qualified name to a reader method. The reader methods fill entries, string
 * values, object lists, validation records, two range groups and a raw XML label. Every element
 * name is compared with a StringTable.GetString result. Nearly every reader follows the same
 * pattern: return after skipping an empty element, otherwise step inside, handle the children it
 * knows, and skip the rest. Because all readers write through the styles field, ReadRoot must run
 * first.
 */
using Aspose.Cells.Odf;
using System.Xml;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class WorkbookLoader7
{
    /// <summary>
    /// Supplies the source workbook; it is set once by the constructor.
    /// </summary>
    private WorkbookLoadContext context;

    /// <summary>
    /// Target of every reader method; it is assigned only in ReadRoot, so the private readers
    /// depend on ReadRoot having run first.
    /// </summary>
    private TableStyles styles;

    internal WorkbookLoader7(WorkbookLoadContext context)
    {
        this.context = context;
    }

    internal void ReadRoot(XmlTokenReader reader)
    {
        // Throws before the styles object is fetched if the document does not start with the
        // expected root element.
        ValidateRoot(reader);
        styles = context.SourceWorkbook.Worksheets.GetTableStyles();
        // Steps past the root start tag so that the loop walks the root's children.
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name != null)
            {
                if (name == StringTable.GetString(-301131814))
                {
                    ReadEntries(reader);
                }
                else if (name == StringTable.GetString(-301132293))
                {
                    ReadStringValues(reader);
                }
                else if (name == StringTable.GetString(-301110619))
                {
                    ReadObjectList(reader);
                }
                else if (name == StringTable.GetString(-301132307))
                {
                    ReadValidation(reader);
                }
                else if (name == StringTable.GetString(-301131903))
                {
                    // Each key and value range group is replaced by a freshly built RangeGroup, so
                    // if the element repeats, only the last one is kept.
                    styles.KeyTable = ReadRangeGroup(reader);
                }
                else if (name == StringTable.GetString(-301131786))
                {
                    styles.ValueTable = ReadRangeGroup(reader);
                }
                else if (name == StringTable.GetString(-301125070))
                {
                    // The label is kept as the element's XML text rather than being parsed.
                    styles.Label = reader.ToXmlString();
                }
                else
                {
                    // Unknown children are skipped whole, so unfamiliar content does not stop the
                    // load.
                    reader.SkipElementContent();
                }
            }
        }
    }

    private void ReadStringValues(XmlTokenReader reader)
    {
        // The list is replaced before the empty check, so a repeated element discards earlier
        // values, and an empty element leaves an empty list rather than the previous one.
        styles.StringValues = new System.Collections.Generic.List<string>();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301457276))
            {
                // One attribute value is added per matching child; that child's content and all
                // non-matching children are skipped.
                string value = reader.GetAttributeValue(StringTable.GetString(-301452720), null);
                styles.StringValues.Add(value);
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Builds one SheetEntry per matching child element through ReadEntry and ignores any other
    /// children.
    /// </summary>
    private void ReadEntries(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301131826))
            {
                ReadEntry(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadEntry(XmlTokenReader reader)
    {
        string name;
        SessionOptions options;
        // The entry is created from one attribute value and added to styles.Entries before its
        // other attributes are parsed; options is the entry's own Options object, so the setters
        // below change the entry already in the list.
        SheetEntry entry = SheetEntry.Create(reader.GetAttributeValue(StringTable.GetString(-301357850), null));
        options = entry.Options;
        styles.Entries.Add(entry);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                name = reader.GetQualifiedName();
                if (name == null)
                {
                    continue;
                }
                // The same attribute that named the entry at creation is applied again here
                // through SetProfileName.
                if (name == StringTable.GetString(-301357850))
                {
                    options.SetProfileName(reader.ReadValueString());
                }
                else if (name == StringTable.GetString(-301131981))
                {
                    // Missing or unreadable timeouts take -1, while the boolean flags below take
                    // false; attributes that match no branch are ignored.
                    options.TimeoutMs = reader.ReadValueInt(-1);
                }
                else if (name == StringTable.GetString(-301132007))
                {
                    options.SetFlag1(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132022))
                {
                    options.SetFlag2(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301428989))
                {
                    options.SetFlag4(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301127502))
                {
                    options.SetFlag8(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301131909))
                {
                    options.SetFlag16(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301131920))
                {
                    options.SetFlag32(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301131935))
                {
                    options.SetFlag64(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301131947))
                {
                    options.SetFlag128(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132613))
                {
                    options.SetFlag256(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132632))
                {
                    options.SetFlag512(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132644))
                {
                    options.SetFlag1024(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132550))
                {
                    options.SetFlag2048(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132561))
                {
                    options.SetFlag4096(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132590))
                {
                    options.SetFlag8192(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132743))
                {
                    options.SetFlag16384(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132747))
                {
                    options.SetFlag32768(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132764))
                {
                    options.SetFlag65536(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132779))
                {
                    options.SetFlag131072(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132677))
                {
                    options.SetFlag262144(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132684))
                {
                    options.SetFlag524288(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132711))
                {
                    options.SetFlag1048576(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132723))
                {
                    options.SetFlag2097152(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132367))
                {
                    options.SetFlag4194304(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132372))
                {
                    options.SetFlag268435456(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132385))
                {
                    options.SetFlag536870912(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301132406))
                {
                    options.SetFlag1073741824(reader.ReadValueBool(false));
                }
            }
            // The attribute walk leaves the reader on the last attribute; returning to the element
            // lets SkipElementContent skip the whole entry, including its children.
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Returns a group with no ranges for an empty element; otherwise each matching child becomes
    /// one list of positions, in document order.
    /// </summary>
    private RangeGroup ReadRangeGroup(XmlTokenReader reader)
    {
        RangeGroup group = new RangeGroup();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return group;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301132336))
            {
                group.Ranges.Add(ReadRangeList(reader));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return group;
    }

    /// <summary>
    /// Collects one CellPosition per matching child, in document order, and returns an empty list
    /// for an empty element.
    /// </summary>
    private System.Collections.Generic.List<CellPosition> ReadRangeList(XmlTokenReader reader)
    {
        System.Collections.Generic.List<CellPosition> positions = new System.Collections.Generic.List<CellPosition>();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return positions;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301110553))
            {
                positions.Add(ReadPosition(reader));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return positions;
    }

    private CellPosition ReadPosition(XmlTokenReader reader)
    {
        CellPosition position = new CellPosition();
        while (reader.MoveToNextAttribute())
        {
            // Only the first character of each attribute name is checked: a name starting with 't'
            // sets Row and one starting with 'v' sets Column, both defaulting to 0, and any other
            // attribute is ignored.
            switch (reader.GetQualifiedName()[0])
            {
                case 't':
                    position.Row = reader.ReadValueInt(0);
                    break;
                case 'v':
                    position.Column = reader.ReadValueInt(0);
                    break;
            }
        }
        // Returns the reader from the attributes to the element before skipping it, as ReadEntry
        // does.
        reader.ResetToRoot();
        reader.SkipElementContent();
        return position;
    }

    private void ReadObjectList(XmlTokenReader reader)
    {
        // The target list comes from the entry found under one fixed name, not from an attribute
        // of this element.
        ObjectList list = styles.FindEntryByName(StringTable.GetString(-301284519)).GetObjectList();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301110645))
            {
                ReadObject(reader, list);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadObject(XmlTokenReader reader, ObjectList list)
    {
        // Kind and index are read while the reader is still on the object element, before Read
        // moves inside it; every child object created below gets these same two values.
        ShapeType kind = CodeConverter.ParseKind(reader.GetAttributeValue(StringTable.GetString(-301285976), null));
        int index = reader.GetAttributeInt(StringTable.GetString(-301110655), null, 0);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301411945))
            {
                // Each item is added to list.items before its reader fills it in, so several
                // recognised children give several items in document order, and an empty object
                // element adds none.
                ChartDataSource source = new ChartDataSource(kind, index);
                list.items.Add(source);
                ReadDataSource(reader, source);
            }
            else if (name == StringTable.GetString(-301371552))
            {
                CellStyle style = new CellStyle(kind, index);
                list.items.Add(style);
                ReadStyle(reader, style);
            }
            else if (name == StringTable.GetString(-301225878))
            {
                CellSpan span = new CellSpan(kind, index);
                list.items.Add(span);
                ReadSpan(reader, span);
            }
            else if (name == StringTable.GetString(-301284531))
            {
                CellRecord5 record = new CellRecord5(kind, index);
                list.items.Add(record);
                ReadRecord(reader, record);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadSpan(XmlTokenReader reader, CellSpan span)
    {
        // Only start and end attributes are taken, each defaulting to 0, and any content is
        // skipped.
        span.RowStart = reader.GetAttributeInt(StringTable.GetString(-301110655), null, 0);
        span.RowEnd = reader.GetAttributeInt(StringTable.GetString(-301425139), null, 0);
        reader.SkipElementContent();
    }

    private void ReadRecord(XmlTokenReader reader, CellRecord5 record)
    {
        // Reads the same start and end attribute names as ReadSpan, plus an operator parsed by
        // CodeConverter.
        record.StartIndex = reader.GetAttributeInt(StringTable.GetString(-301110655), null, 0);
        record.EndIndex = reader.GetAttributeInt(StringTable.GetString(-301425139), null, 0);
        record.Operator = CodeConverter.ParseOperator(reader.GetAttributeValue(StringTable.GetString(-301225878), null));
        reader.SkipElementContent();
    }

    private void ReadStyle(XmlTokenReader reader, CellStyle style)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == null)
                {
                    continue;
                }
                // Attributes are handled in document order, so for Formula versus Number the last
                // one decides FlagTwo, and Formula is not cleared when a number attribute follows
                // it.
                if (name == "c")
                {
                    style.Code = reader.ReadValueInt(0);
                }
                else if (name == StringTable.GetString(-301322209))
                {
                    style.Formula = reader.ReadValueString();
                    style.SetFlagTwo(true);
                    style.SetFlagOne(true);
                }
                else if (name == StringTable.GetString(-301411005))
                {
                    // The two number attributes both set Number, FlagOne and a cleared FlagTwo,
                    // and they differ only in whether FlagFour is set or cleared.
                    style.Number = reader.ReadValueInt(0);
                    style.SetFlagTwo(false);
                    style.SetFlagOne(true);
                    style.SetFlagFour(true);
                }
                else if (name == StringTable.GetString(-301408942))
                {
                    style.Number = reader.ReadValueInt(0);
                    style.SetFlagTwo(false);
                    style.SetFlagOne(true);
                    style.SetFlagFour(false);
                }
                else if (name == StringTable.GetString(-301110535))
                {
                    // Setting either span also sets its own flag, FlagEight for rows and
                    // FlagSixteen for columns, so an explicit 0 can be told apart from an absent
                    // attribute.
                    style.RowSpan = reader.ReadValueInt(0, 8);
                    style.SetFlagEight(true);
                }
                else if (name == StringTable.GetString(-301110544))
                {
                    style.ColumnSpan = reader.ReadValueInt(0, 8);
                    style.SetFlagSixteen(true);
                }
                else if (name == "i")
                {
                    style.SetFlagThirtyTwo(reader.ReadValueBool(false));
                }
                else if (name == "u")
                {
                    style.SetFlagSixtyFour(reader.ReadValueBool(false));
                }
                else if (name == StringTable.GetString(-301410804))
                {
                    style.SetFlagTwoFiftySix(reader.ReadValueBool(false));
                }
                else if (name == "b")
                {
                    style.SetFlagOneTwentyEight(reader.ReadValueBool(false));
                }
            }
            // Returns the reader from the attributes to the element so that the empty check and
            // the Read below act on the element itself.
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301110655))
            {
                // Values is created only when the first matching child appears, so a style without
                // such children keeps Values null.
                if (style.Values == null)
                {
                    style.Values = new System.Collections.Generic.List<FlaggedValue>();
                }
                style.Values.Add(ReadFlaggedValue(reader));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadDataSource(XmlTokenReader reader, ChartDataSource source)
    {
        // Both indexes default to 0; the flag is parsed from its attribute text by CodeConverter.
        source.FirstIndex = reader.GetAttributeInt(StringTable.GetString(-301135542), null, 0);
        source.SecondIndex = reader.GetAttributeInt(StringTable.GetString(-301284523), null, 0);
        source.Flag = CodeConverter.ParseFlag(reader.GetAttributeValue(StringTable.GetString(-301110545), null));
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301110655))
            {
                // Values is created lazily, as in ReadStyle, so it stays null when there are no
                // matching children.
                if (source.Values == null)
                {
                    source.Values = new System.Collections.Generic.List<FlaggedValue>();
                }
                source.Values.Add(ReadFlaggedValue(reader));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private FlaggedValue ReadFlaggedValue(XmlTokenReader reader)
    {
        // Amount defaults to 0 and IsPresent to false when their attributes are absent.
        FlaggedValue value = new FlaggedValue
        {
            Amount = reader.GetAttributeInt(StringTable.GetString(-301208323), null, 0),
            IsPresent = reader.GetAttributeBool(StringTable.GetString(-301457276), null, false)
        };
        reader.SkipElementContent();
        return value;
    }

    private void ReadValidation(XmlTokenReader reader)
    {
        // The record is looked up through the entry named by this element's attribute, so
        // validation data attaches to an entry from styles.Entries.
        string name = reader.GetAttributeValue(StringTable.GetString(-301357850), null);
        ValidationRecord2 record = styles.FindEntryByName(name).GetValidationRecord();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301132336))
            {
                ReadValidationBody(reader, record);
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301125070))
            {
                // The XML child is stored as raw text, and a later one overwrites an earlier one.
                record.Xml = reader.ToXmlString();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Walks one level down, passing the record to ReadValidationItems for each matching child and
    /// skipping all others.
    /// </summary>
    private void ReadValidationBody(XmlTokenReader reader, ValidationRecord2 record)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301125070))
            {
                ReadValidationItems(reader, record);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Hands each matching child to ReadValidationItem with the same record, so items accumulate in
    /// document order.
    /// </summary>
    private void ReadValidationItems(XmlTokenReader reader, ValidationRecord2 record)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301125075))
            {
                ReadValidationItem(reader, record);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadValidationItem(XmlTokenReader reader, ValidationRecord2 record)
    {
        // The empty check comes before the type is read, so an empty item adds nothing, whatever
        // its type attribute holds.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        string type = reader.GetAttributeValue(StringTable.GetString(-301081109), null);
        // Types other than the two listed keys are kept opaque: the type and the item's inner XML
        // are stored together as one NamedStringPair.
        if (!(type == StringTable.GetString(-301132533)) && !(type == StringTable.GetString(-301132337)))
        {
            NamedStringPair pair = new NamedStringPair(type, reader.ReadInnerXml());
            record.Items.Add(pair);
        }
        else
        {
            // For the two listed types, each index child adds an int and each copy-state child
            // adds a CopyState2, both through AddItem, in document order.
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301153235))
                {
                    record.AddItem(ReadIndex(reader));
                }
                else if (name == StringTable.GetString(-301153253))
                {
                    record.AddItem(ReadCopyState(reader));
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    private int ReadIndex(XmlTokenReader reader)
    {
        // The index defaults to 0 when its attribute is absent.
        int index = reader.GetAttributeInt(StringTable.GetString(-301453147), null, 0);
        reader.SkipElementContent();
        return index;
    }

    private CopyState2 ReadCopyState(XmlTokenReader reader)
    {
        CopyState2 state = new CopyState2();
        // Unlike most flags in this reader, both flags default to true when their attributes are
        // absent.
        state.FirstFlag = reader.GetAttributeBool(StringTable.GetString(-301132475), null, true);
        state.SecondFlag = reader.GetAttributeBool(StringTable.GetString(-301110602), null, true);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return state;
        }
        // Content is left unset for an empty element and otherwise holds the element's inner XML
        // unparsed.
        state.Content = reader.ReadInnerXml();
        return state;
    }

    private void ValidateRoot(XmlTokenReader reader)
    {
        // Moves to the first content node so that any leading declaration or whitespace is skipped
        // before the root check.
        reader.MoveToContent();
        // Anything other than an element with the expected qualified name fails the load with an
        // InvalidData CellsException.
        if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.GetString(-301352213))
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301153274));
        }
    }
}
