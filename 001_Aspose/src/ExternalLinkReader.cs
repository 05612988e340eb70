/*
 * Reads the external-links part of a workbook package from an XML token stream and adds each link
 * it finds to the workbook being loaded. ReadExternalLinks checks the root element, then sends
 * each child element to the reader for an external book, an OLE link or a DDE link. Each of these
 * builds an ExternalLink, fills it from nested elements and adds it to the source workbook's
 * external link collection; the OLE and DDE readers also register an extern sheet reference for
 * the new index. Relationship ids found in attributes become paths through the relationships table
 * passed to the constructor. Cached sheet values and defined names are stored on the link through
 * helper readers nested below ReadExternalBook.
 */
using System;
using System.Collections;
using Aspose.Cells;

#nullable disable
internal sealed class ExternalLinkReader
{
    /// <summary>
    /// Load state shared with the rest of the load: its SourceWorkbook receives the links, and its
    /// drawingWriter parses defined-name formulas.
    /// </summary>
    private WorkbookLoadContext context;

    /// <summary>
    /// Relationship table used to turn relationship-id attributes into paths; when null, no link
    /// gets a path, display name or target.
    /// </summary>
    private Hashtable relationships;

    internal ExternalLinkReader(WorkbookLoadContext context, Hashtable relationships)
    {
        this.context = context;
        this.relationships = relationships;
    }

    /// <summary>
    /// Entry point; throws CellsException through CheckRoot when the first content node is not the
    /// expected root element, and returns with no links for an empty root.
    /// </summary>
    internal void ReadExternalLinks(XmlTokenReader reader)
    {
        CheckRoot(reader);
        if (reader.IsEmptyElement())
        {
            return;
        }
        // Moves from the root start tag to its first child; the loop below ends at the root's end
        // element, skipping non-element nodes and unrecognized children so unknown content does
        // not stop the read.
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301130745))
            {
                ReadExternalBook(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301133124))
            {
                ReadOleLink(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301130466))
            {
                ReadDdeLink(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Builds an OLE link from the program-id and relationship-id attributes plus its item
    /// elements. The target is set only when both the program id and the resolved path are present;
    /// otherwise the link is still added, without a target. The new link's index is narrowed to 16
    /// bits before the extern sheet reference is added.
    /// </summary>
    [BoolFlag(true)]
    private void ReadOleLink(XmlTokenReader reader)
    {
        string progId = reader.GetAttributeValue(StringTable.GetString(-301133138), null);
        string target = null;
        string relationId = reader.GetAttributeValue(StringTable.GetString(-301379500), null);
        if (relationId != null && relationships != null)
        {
            // The resolved relationship path is URI-unescaped before it is stored as the link
            // target.
            target = FormulaParser5.UnescapeUriString(ChartBindingResolver.ResolveById(relationships, relationId).resolvedPath);
        }
        ExternalLink link = new ExternalLink(AddInKind.OLELink);
        if (!reader.IsEmptyElement())
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301133159) && !reader.IsEmptyElement())
                {
                    ReadOleItems(reader, link);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        else
        {
            reader.SkipElementContent();
        }
        if (progId != null && target != null)
        {
            link.SetLinkTarget(progId, target);
        }
        int index = context.SourceWorkbook.Worksheets.GetExternalLinks().Add(link);
        context.SourceWorkbook.Worksheets.GetExternSheets().AddReference((int)(ushort)index, 65534, 65534);
    }

    /// <summary>
    /// Adds item records straight into the list returned by link.GetLinks(), so the returned list
    /// is the link's own list and the caller can ignore it. Item elements are accepted either as
    /// direct children or two levels down inside wrapper elements; both kinds land in the same list
    /// in document order, and items that ReadLinkItem returns as null are dropped.
    /// </summary>
    [BoolFlag(true)]
    private ArrayList ReadOleItems(XmlTokenReader reader, ExternalLink link)
    {
        ArrayList items = link.GetLinks();
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301133174))
            {
                CellFormulaRecord item = ReadLinkItem(reader, link, true);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139616))
            {
                reader.Read();
                while (DocumentHelpers.AdvanceToStart(reader))
                {
                    if (reader.GetQualifiedName() == StringTable.GetString(-301139644))
                    {
                        reader.Read();
                        while (DocumentHelpers.AdvanceToStart(reader))
                        {
                            if (reader.GetQualifiedName() == StringTable.GetString(-301133174))
                            {
                                CellFormulaRecord innerItem = ReadLinkItem(reader, link, true);
                                if (innerItem != null)
                                {
                                    items.Add(innerItem);
                                }
                            }
                            else
                            {
                                reader.SkipElementContent();
                            }
                        }
                    }
                    else
                    {
                        reader.SkipElementContent();
                    }
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Consumes the end of the items container so the caller's loop resumes at the next
        // sibling.
        reader.SkipNode();
        return items;
    }

    /// <summary>
    /// Builds a DDE link from its service and topic attributes and its item elements; the parts are
    /// set only when both attributes are present, but the link is added to the collection and given
    /// an extern sheet reference either way.
    /// </summary>
    [BoolFlag(true)]
    private void ReadDdeLink(XmlTokenReader reader)
    {
        string service = reader.GetAttributeValue(StringTable.GetString(-301130488), null);
        string topic = reader.GetAttributeValue(StringTable.GetString(-301130369), null);
        ExternalLink link = new ExternalLink(AddInKind.DDELink);
        if (!reader.IsEmptyElement())
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301130392) && !reader.IsEmptyElement())
                {
                    ReadDdeItems(reader, link);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        else
        {
            reader.SkipElementContent();
        }
        if (service != null && topic != null)
        {
            link.SetLinkParts(service, topic);
        }
        int index = context.SourceWorkbook.Worksheets.GetExternalLinks().Add(link);
        context.SourceWorkbook.Worksheets.GetExternSheets().AddReference((int)(ushort)index, 65534, 65534);
    }

    /// <summary>
    /// Flat counterpart of ReadOleItems: only direct item children are read, and they are parsed
    /// with isOleItem false, so the 0x10 option bit is not set on them.
    /// </summary>
    [BoolFlag(true)]
    private void ReadDdeItems(XmlTokenReader reader, ExternalLink link)
    {
        ArrayList items = link.GetLinks();
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301130407))
            {
                CellFormulaRecord item = ReadLinkItem(reader, link, false);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    /// <summary>
    /// Returns null for an item element that has no attributes, which both callers drop. For OLE
    /// items bit 0x10 is OR'd into the option flags first, e.g. flags 0x0002 become 0x0012. The
    /// attribute walk sets the text and three flag bits; each boolean attribute reads as false when
    /// its value cannot be parsed, and attributes not matched are ignored.
    /// </summary>
    [BoolFlag(true)]
    private CellFormulaRecord ReadLinkItem(XmlTokenReader reader, ExternalLink link, bool isOleItem)
    {
        CellFormulaRecord item = null;
        if (reader.HasAttributes())
        {
            item = new CellFormulaRecord(link);
            if (isOleItem)
            {
                item.SetOptionFlags((ushort)(item.GetOptionFlags() | 0x10));
            }
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301357850))
                {
                    item.SetText(reader.ReadValueString());
                }
                else if (reader.GetQualifiedName() == StringTable.GetString(-301130421))
                {
                    item.SetFlagBit8(reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.GetString(-301130431))
                {
                    item.SetFlagBit2(reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.GetString(-301133180))
                {
                    item.SetFlagBit4(reader.ReadValueBool(false));
                }
            }
            reader.ResetToRoot();
        }
        // Runs whether or not attributes were present, so the item element is always consumed
        // before returning.
        reader.SkipElementContent();
        return item;
    }

    /// <summary>
    /// Builds an external-book link. The link is added to the collection before its children are
    /// parsed, then filled with sheet names, defined names, cached sheet data and alternate URLs.
    /// Its path and path type are set last, and only when a relationship id resolved; a book
    /// without one keeps no path.
    /// </summary>
    private void ReadExternalBook(XmlTokenReader reader)
    {
        FilePathInfo pathInfo = null;
        string path = null;
        string relationId = reader.GetAttributeValue(StringTable.GetString(-301379500), null);
        if (relationId != null && relationships != null)
        {
            pathInfo = ChartBindingResolver.ResolveById(relationships, relationId);
            path = pathInfo.resolvedPath;
            // For one particular path type the path is looked up a second time by target; when
            // that lookup succeeds, its entry replaces pathInfo, so the type stored at the end
            // comes from the second entry.
            if (pathInfo.pathType == StringTable.GetString(-301077776))
            {
                FilePathInfo targetInfo = ChartBindingResolver.ResolveByTarget(relationships, path);
                if (targetInfo != null)
                {
                    pathInfo = targetInfo;
                    string targetPath = pathInfo.resolvedPath;
                    // Drops any query part of the target, e.g. "book.xlsx?a=1" becomes
                    // "book.xlsx"; a path without '?' is kept whole.
                    int queryIndex = targetPath.LastIndexOf('?');
                    if (queryIndex != -1)
                    {
                        targetPath = targetPath.Substring(0, queryIndex);
                    }
                    path = targetPath;
                }
            }
            path = FormulaParser5.UnescapeUriString(path);
        }
        ExternalLink link = new ExternalLink(AddInKind.External);
        context.SourceWorkbook.Worksheets.GetExternalLinks().Add(link);
        if (!reader.IsEmptyElement())
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301130261) && !reader.IsEmptyElement())
                {
                    ArrayList arrayList = ReadSheetNames(reader);
                    // SetSheetNames takes an array, so the ArrayList is copied into a string array
                    // of the same length and order.
                    string[] array = new string[arrayList.Count];
                    CollectionHelper.CopyListTo(arrayList, array);
                    link.SetSheetNames(array);
                }
                else if (reader.GetQualifiedName() == StringTable.GetString(-301130294))
                {
                    ReadDefinedNames(reader, link);
                }
                else if (reader.GetQualifiedName() == StringTable.GetString(-301130311))
                {
                    ReadSheetDataSet(reader, link);
                }
                else if (reader.GetQualifiedName() == StringTable.GetString(-301152373))
                {
                    ReadAlternateUrls(reader, link);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        else
        {
            reader.SkipElementContent();
        }
        if (pathInfo != null)
        {
            link.SetPathAndType(path, pathInfo.pathType);
        }
    }

    /// <summary>
    /// Sets the link's DisplayName from the resolved, unescaped path of each matching child that
    /// has a relationship id; if several match, the last one wins. Each child is skipped afterwards
    /// whether or not it matched.
    /// </summary>
    private void ReadAlternateUrls(XmlTokenReader reader, ExternalLink link)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301152257))
            {
                string relationId = reader.GetAttributeValue(StringTable.GetString(-301379500), null);
                if (relationId != null && relationships != null)
                {
                    string displayName = FormulaParser5.UnescapeUriString(ChartBindingResolver.ResolveById(relationships, relationId).resolvedPath);
                    link.DisplayName = displayName;
                }
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Sends each sheet-data child to ReadSheetData and skips everything else, then consumes the
    /// container's end.
    /// </summary>
    private void ReadSheetDataSet(XmlTokenReader reader, ExternalLink link)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.GetString(-301130322))
            {
                ReadSheetData(reader, link);
                continue;
            }
            reader.SkipElementContent();
        }
        reader.SkipNode();
    }

    /// <summary>
    /// The sheet-id attribute is parsed as an integer and selects the link's cache for that sheet,
    /// created on first use, so repeated elements for one sheet add to the same cache. The mark
    /// flag defaults to false when the attribute is absent. Rows with content are read into the
    /// cache; empty row elements are skipped.
    /// </summary>
    private void ReadSheetData(XmlTokenReader reader, ExternalLink link)
    {
        string sheetId = reader.GetAttributeValue(StringTable.GetString(-301130338), null);
        EntryList3 sheetCache = link.GetOrCreateSheetCache(EnumStringConverter.ParseInt(sheetId));
        sheetCache.isMarked = reader.GetAttributeBool(StringTable.GetString(-301130360), null, false);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301261382) && !reader.IsEmptyElement())
            {
                ReadRow(reader, sheetCache);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    /// <summary>
    /// The row-number attribute is 1-based and defaults to 1; the cache entry is 0-based, so r="5"
    /// fills entry 4 and a row without the attribute fills entry 0. Only non-empty cell elements
    /// are read.
    /// </summary>
    private void ReadRow(XmlTokenReader reader, EntryList3 sheetCache)
    {
        int rowNumber = reader.GetAttributeInt(StringTable.GetString(-301432573), null, 1);
        RecordBuffer row = sheetCache.GetOrAddEntry(rowNumber - 1);
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301401172) && !reader.IsEmptyElement())
            {
                ReadCell(reader, row);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    /// <summary>
    /// Reads the cell's reference and type attributes and the text of its value element, then
    /// converts the text to a typed value. A cell is stored only when both text and reference
    /// exist; otherwise column stays -1 and the row is left unchanged. The row index parsed from
    /// the reference is not used, since the row comes from the enclosing row element.
    /// </summary>
    private void ReadCell(XmlTokenReader reader, RecordBuffer row)
    {
        string cellName = reader.GetAttributeValue(StringTable.GetString(-301432573), null);
        string valueType = reader.GetAttributeValue(StringTable.GetString(-301371552), null);
        string text = null;
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301452720))
            {
                // Text mode is switched on only when the value element asks to preserve
                // whitespace, and reset to false right after, so the setting does not carry over
                // to later reads.
                reader.SetInTextMode(SharedStringReader.HasPreserveSpace(reader));
                text = reader.ReadElementText();
                reader.SetInTextMode(false);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
        int column = -1;
        int rowIndex = -1;
        TokenClass kind = TokenClass.None;
        object value = null;
        if (text != null && cellName != null)
        {
            CellsHelper.CellNameToIndex(cellName, out rowIndex, out column);
            // A missing type attribute is treated as a number. An empty text or a lone "-" becomes
            // 0.0 rather than being parsed.
            if (valueType == StringTable.GetString(-301110655) || valueType == null)
            {
                kind = TokenClass.Number;
                if (text.Length == 0 || (text.Length == 1 && text[0] == '-'))
                {
                    value = 0.0;
                }
                else
                {
                    value = NumberFormatter.ParseDouble(text);
                }
            }
            else if (valueType == StringTable.GetString(-301130243))
            {
                kind = TokenClass.String;
                value = text;
            }
            else if (valueType == StringTable.GetString(-301371544))
            {
                kind = TokenClass.Boolean;
                value = EnumStringConverter.IsTrueFlag(text);
            }
            else if (valueType == StringTable.GetString(-301416139))
            {
                // Error text that ErrorValue.Parse does not recognize is kept as a plain string
                // instead of an error code.
                ErrorValue error = ErrorValue.Parse(text);
                if (error == null)
                {
                    kind = TokenClass.String;
                    value = text;
                }
                else
                {
                    kind = TokenClass.Error;
                    value = ValueConverter.ByteToObject(error.GetCode());
                }
            }
            else
            {
                // For an unrecognized type the text is stored with kind None.
                value = text;
            }
        }
        if (column != -1)
        {
            row.SetCell(column, kind, value);
        }
    }

    /// <summary>
    /// Collects the name attribute of each sheet-name child in document order; a child without the
    /// attribute adds null, so positions still match element order.
    /// </summary>
    [BoolFlag(true)]
    private ArrayList ReadSheetNames(XmlTokenReader reader)
    {
        ArrayList arrayList = new ArrayList();
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301130278))
            {
                string sheetName = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
                reader.SkipElementContent();
                arrayList.Add(sheetName);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
        return arrayList;
    }

    /// <summary>
    /// Each defined-name child becomes a record holding its name text, an optional sheet id and,
    /// when present, its parsed formula; the record is appended to the link's list even without a
    /// formula. The sheet id is stored plus one, so sheetId "0" becomes 1, and an absent id leaves
    /// the record's default.
    /// </summary>
    private void ReadDefinedNames(XmlTokenReader reader, ExternalLink link)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Resets an existing formula writer before any name is parsed; when none exists yet, it is
        // created and reset on first use below.
        if (context.drawingWriter != null)
        {
            context.drawingWriter.Reset();
        }
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.GetString(-301130433))
            {
                CellFormulaRecord record = new CellFormulaRecord(link);
                record.SetText(reader.GetAttributeValue(StringTable.GetString(-301357850), null));
                string refersTo = reader.GetAttributeValue(StringTable.GetString(-301130451), null);
                string sheetId = reader.GetAttributeValue(StringTable.GetString(-301130338), null);
                reader.SkipElementContent();
                if (sheetId != null)
                {
                    record.SetColumnIndex(EnumStringConverter.ParseInt(sheetId) + 1);
                }
                if (!string.IsNullOrEmpty(refersTo))
                {
                    if (context.drawingWriter == null)
                    {
                        context.InitializeDrawingWriter();
                        context.drawingWriter.Reset();
                    }
                    // Pointing TargetData at the record's Data before ParseFormula makes the
                    // parsed formula land in this record rather than a previous one.
                    context.drawingWriter.TargetData = record.Data;
                    record.ParseFormula(context.drawingWriter, refersTo);
                }
                link.GetLinks().Add(record);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    /// <summary>
    /// MoveToContent skips leading non-content nodes; the check then needs an element with the
    /// expected root name and throws CellsException with InvalidData otherwise.
    /// </summary>
    private void CheckRoot(XmlTokenReader reader)
    {
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.Element || !(reader.GetQualifiedName() == StringTable.GetString(-301099730)))
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301152275));
        }
    }
}
