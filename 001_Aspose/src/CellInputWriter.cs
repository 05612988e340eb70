/*
 * Turns a walk over parsed HTML nodes into worksheet cells, using a row and column cursor
 * (rowIndex, columnIndex) that starts at -1 and a text buffer of runs that have not been written
 * yet. Block hooks such as StartCell, CompleteCell, ApplyRowHeight and ApplyIndent move the
 * cursor, flush buffered text through WriteCell and call AdvanceRows so that the enclosing node
 * regions and ActiveRange grow with the rows used. Styles come from name-keyed indexes into the
 * workbook style pool and from CSS rules; they are merged into baseStyle and then onto each node.
 * CompleteCell pushes a CellCheckpoint holding the start position and border styles, and a later
 * FinishCell pops it, stamps the end position and applies it. The loader supplies nesting state
 * such as div counts, reserved rows and table or inline context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;

internal sealed partial class CellInputWriter
{
    /// <summary>
    /// Used for new Style instances and, when no sheet has been chosen yet, as the source of the
    /// first worksheet.
    /// </summary>
    [FieldFlag]
    private readonly WorksheetCollection Worksheets;

    /// <summary>
    /// Supplies the default font name, SupportDivTag and KeepsParagraphSpacing. Several methods
    /// read it without a null check, although the constructor allows it to be null.
    /// </summary>
    [FieldFlag]
    private readonly HtmlLoadOptions loadOptions;

    private Worksheet currentSheet;

    /// <summary>
    /// Used for row heights, hidden rows and hyperlink styles, and may still be null.
    /// ApplyRowHeight then falls back to the first worksheet, while ApplyCellFormatting skips row
    /// heights.
    /// </summary>
    private Cells cells;

    /// <summary>
    /// Maps style keys to indexes in the workbook style pool. A key can be a plain class name, a
    /// tag or scope name joined to a class name by a separator string, or an id key.
    /// </summary>
    private Hashtable styleIndexes;

    /// <summary>
    /// Holds AlignmentRule values keyed by class name, by tag name plus separator plus class, or by
    /// a prefixed class name. ApplyCellFormatting tries these keys in that order.
    /// </summary>
    private Hashtable CssRules;

    internal readonly Hashtable CachedValues;

    internal readonly Hashtable CachedStyles;

    /// <summary>
    /// The style being built for the current block. BeginNewRow clears it, and ApplyPendingStyle
    /// clears it after applying it once to the active cell.
    /// </summary>
    internal Style baseStyle;

    /// <summary>
    /// Each CompleteCell pushes one checkpoint and each FinishCell pops at most one, so nested
    /// blocks are closed in reverse order.
    /// </summary>
    internal Stack<CellCheckpoint> SavedCheckpoints;

    /// <summary>
    /// Reset to 0 each time RemoveExpiredAreas drops an area.
    /// </summary>
    private int RowsSkipped;

    /// <summary>
    /// Runs that have not yet been written to a cell. IsBlank and IsEmpty decide whether a hook
    /// must flush before it moves the cursor.
    /// </summary>
    internal readonly LineCollection textBuffer;

    /// <summary>
    /// -1 means no row has been used yet. EnsureFirstRow and ApplyRowHeight move it to 0 before the
    /// first write.
    /// </summary>
    internal int rowIndex;

    /// <summary>
    /// -1 means no column has been chosen yet. Several hooks reset it to 0 before they write.
    /// </summary>
    private int columnIndex;

    private int SpanCount;

    private int RowSpan;

    private int ColumnSpanState;

    private int LastIndex;

    private bool HasPendingRow;

    private bool IsInCell;

    internal int NestingDepth;

    private bool IsFrozen;

    private readonly Hashtable columnWidths;

    private readonly Hashtable ColumnWidthLocked;

    [FieldFlag]
    private readonly ICustomParser StyleParser;

    [FieldFlag]
    private readonly ICustomParser ValueParser;

    [FieldFlag]
    private readonly HtmlWorkbookLoader ImportContext;

    [FieldFlag]
    internal readonly StyleApplier2 CellStyler;

    internal EbookWorkbookImporter FilePathMapper;

    private bool IsRowStarted;

    private TextWidthCalculator FontDefaults;

    private Hashtable ColumnMinWidths;

    private List<AnchorRecord> PendingShapes;

    internal MergedRegion ActiveRange;

    /// <summary>
    /// When set, ApplyHyperlink stretches its Range rows to the current row.
    /// </summary>
    private Hyperlink CurrentHyperlink;

    private string pendingLinkTarget;

    private float CurrentHeight;

    private CellFormatInfo CurrentCellFormat;

    private Style PendingCellStyle;

    internal string LinkTarget;

    private bool ColumnsResized;

    internal bool IsHeaderRow;

    internal bool IsFooterRow;

    private bool IsListItem;

    private bool IsBlockLevel;

    private Hashtable Entries = new Hashtable();

    private readonly string AutoColorName = StringTable.GetString(-301255715);

    private string KeySuffix = StringTable.GetString(-301255729);

    private string PendingText = string.Empty;

    private Hashtable CellNames = new Hashtable();

    internal Hashtable MergedAreas = new Hashtable();

    private static readonly char[] trimChars = new char[] { ' ', '\n', '\r' };

    /// <summary>
    /// Starts both cursors at -1 so the first block hook can tell that nothing has been written.
    /// The default font name is read only when both the options and their DefaultStyleSettingsValue
    /// exist; otherwise null is passed to the TextWidthCalculator. The style applier is given the
    /// styleIndexes and CssRules tables that this class also reads.
    /// </summary>
    internal CellInputWriter(Workbook workbook, HtmlWorkbookLoader loader)
    {
        this.Worksheets = workbook.Worksheets;

        this.loadOptions = loader.LoadOptions;

        string fontName = this.loadOptions == null || this.loadOptions.DefaultStyleSettingsValue == null ? null : this.loadOptions.DefaultStyleSettings.FontName;

        this.FontDefaults = new TextWidthCalculator(workbook, fontName);

        rowIndex = -1;
        columnIndex = -1;
        SpanCount = 0;
        HasPendingRow = false;
        RowSpan = 0;
        ColumnSpanState = 0;

        styleIndexes = new Hashtable();
        CssRules = new Hashtable();
        CachedValues = new Hashtable();
        CachedStyles = new Hashtable();
        textBuffer = new LineCollection();
        columnWidths = new Hashtable();
        ColumnWidthLocked = new Hashtable();

        StyleParser = workbook.Settings.GetCustomParsers().GetStyleParser();
        ValueParser = workbook.Settings.GetCustomParsers().GetValueParser();
        ImportContext = loader;
        CellStyler = new StyleApplier2(workbook, styleIndexes, CssRules);
        ColumnMinWidths = new Hashtable();
        PendingShapes = new List<AnchorRecord>();
        SavedCheckpoints = new Stack<CellCheckpoint>();
    }

    internal bool GetRowStarted()
    {
        return IsRowStarted;
    }

    internal void SetRowStarted(bool value)
    {
        IsRowStarted = value;
    }

    internal string GetPendingText()
    {
        return PendingText;
    }

    internal void SetPendingText(string value)
    {
        PendingText = value;
    }

    internal int GetCurrentRow()
    {
        return rowIndex;
    }

    internal void SetCurrentRow(int value)
    {
        rowIndex = value;
    }

    internal int GetCurrentColumn()
    {
        return columnIndex;
    }

    internal void SetCurrentColumn(int value)
    {
        columnIndex = value;
    }

    internal TextWidthCalculator GetFontDefaults()
    {
        return FontDefaults;
    }

    /// <summary>
    /// Raises ReservedCount to at least DivCount, so the rows that open divs have claimed stay
    /// reserved for the next StartCell. It clears baseStyle so the new row does not inherit the
    /// previous block's style. When the nearest ancestor is its own span anchor, that region's
    /// cursors are rewound to column -1 and row 0.
    /// </summary>
    internal void BeginNewRow()
    {
        if (ImportContext.DivCount > ImportContext.ReservedCount)
        {
            ImportContext.ReservedCount = ImportContext.DivCount;
        }
        baseStyle = null;
        HtmlNode node = ImportContext.GetAncestorNode(1);
        HtmlNode anchor = FindSpanAnchor(node);
        if (ReferenceEquals(node, anchor))
        {
            anchor.Region.ColumnCursor = -1;
            anchor.Region.SetRowCursor(0);
        }
    }

    /// <summary>
    /// Drops every cell area in the current column group whose EndRow lies above the loader's row
    /// position. The i-- after RemoveAt revisits the index that the next item shifted into. For
    /// example, with areas ending at rows 2 and 5 and position 4, the first area is removed and
    /// index 0 is checked again, where the row-5 area is kept.
    /// </summary>
    internal void RemoveExpiredAreas()
    {
        ColumnGroup group = ImportContext.GetColumnGroup();
        ArrayList areas = group == null ? null : group.Entries;
        if (areas != null)
        {
            for (int i = 0; i < areas.Count; i++)
            {
                if (((CellArea)areas[i]).EndRow < ImportContext.GetRowPosition())
                {
                    areas.RemoveAt(i);
                    RowsSkipped = 0;
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Appends to result every part from index prefixCount onward. Each part is prefixed by the
    /// first prefixCount parts joined with the separator string. With parts a, b, c and prefixCount
    /// 1 it adds a+sep+b and a+sep+c; with prefixCount 0 it adds a, b and c as they are.
    /// </summary>
    private void AppendJoinedParts(string[] parts, int prefixCount, List<string> result)
    {
        string prefix = string.Empty;
        for (int i = 0; i < prefixCount; i++)
        {
            if (i == 0)
            {
                prefix += parts[i];
            }
            else
            {
                prefix = prefix + StringTable.GetString(-301356944) + parts[i];
            }
        }
        for (int i = prefixCount; i < parts.Length; i++)
        {
            if (prefixCount == 0)
            {
                result.Add(parts[i]);
            }
            else
            {
                result.Add(prefix + StringTable.GetString(-301356944) + parts[i]);
            }
        }
    }

    /// <summary>
    /// Builds the candidate style keys for a space-separated class list: each name alone, then the
    /// first name paired with each later name. For "a b c" the result is a, b, c, a+sep+b and
    /// a+sep+c. Because it splits on single spaces, repeated spaces yield empty names.
    /// </summary>
    internal string[] SplitStyleNames(string names)
    {
        string[] parts = names.Split(new char[] { ' ' });
        List<string> result = new List<string>();
        AppendJoinedParts(parts, 0, result);
        AppendJoinedParts(parts, 1, result);
        return result.ToArray();
    }

    /// <summary>
    /// An exact key match returns the pooled style itself. A single name (no space) is then tried
    /// only as tag+separator+name, and null is returned if that misses. For a list of names,
    /// scope-qualified matches are merged first and plain matches second into one new Style, each
    /// through CopyMissingStyleChanges with the overwrite flag. The result stays null when nothing
    /// matches.
    /// </summary>
    internal Style FindStyleByName(HtmlNode node, string name, bool overwrite)
    {
        int index;
        if (styleIndexes.ContainsKey(name))
        {
            index = (int)styleIndexes[name];
            return GetWorksheets().GetStylePool().GetStyle(index);
        }
        if (name.IndexOf(' ') == -1)
        {
            string tagKey = node.TagName + StringTable.GetString(-301356944) + name;
            if (styleIndexes.ContainsKey(tagKey))
            {
                index = (int)styleIndexes[tagKey];
                return GetWorksheets().GetStylePool().GetStyle(index);
            }
            return null;
        }
        Style result = null;
        string[] names = SplitStyleNames(name);
        if (ImportContext.CurrentStyleName != null)
        {
            for (int i = 0; i < names.Length; i++)
            {
                string scopedKey = ImportContext.CurrentStyleName + StringTable.GetString(-301423968) + names[i];
                if (styleIndexes.ContainsKey(scopedKey))
                {
                    index = (int)styleIndexes[scopedKey];
                    Style scopedStyle = GetWorksheets().GetStylePool().GetStyle(index);
                    if (result == null)
                    {
                        result = new Style(Worksheets);
                    }
                    StyleMerger.CopyMissingStyleChanges(result, scopedStyle, overwrite);
                }
            }
        }
        for (int i = 0; i < names.Length; i++)
        {
            if (styleIndexes.ContainsKey(names[i]))
            {
                index = (int)styleIndexes[names[i]];
                Style namedStyle = GetWorksheets().GetStylePool().GetStyle(index);
                if (result == null)
                {
                    result = new Style(Worksheets);
                }
                StyleMerger.CopyMissingStyleChanges(result, namedStyle, overwrite);
            }
        }
        // The split names are stored on the node even when no style matched.
        node.ClassNames = names;
        return result;
    }

    internal void AdvanceRows(HtmlNode node, int count)
    {
        AdvanceRowsWithOffset(node, count, 0);
    }

    /// <summary>
    /// A count of zero does nothing. A null node falls back to the nearest ancestor.
    /// </summary>
    internal void AdvanceRowsWithOffset(HtmlNode node, int count, int offset)
    {
        if (count == 0)
        {
            return;
        }
        if (node == null)
        {
            node = ImportContext.GetAncestorNode(1);
        }
        // Called only for its effect on the node; the returned anchor is not used here.
        FindSpanAnchor(node);
        if (node.Region != null)
        {
            // When the node has a region, it grows by count rows from offset. ActiveRange then
            // either shrinks its extent for a negative count (extent 4 with count -1 becomes 3) or
            // has its bottom moved to the region's row offset plus its last row.
            node.Region.Expand(offset, count);
            if (ActiveRange != null)
            {
                if (count < 0)
                {
                    MergedRegion range = ActiveRange;
                    range.SetExtent(range.GetExtent() + count);
                    return;
                }
                ActiveRange.SetBottom(node.Region.GetRowOffset() + node.Region.GetLastRow());
                return;
            }
        }
        else if (ActiveRange != null && ReferenceEquals(node.Parent, ActiveRange.Owner) && ActiveRange.GetLastRow() < rowIndex)
        {
            ActiveRange.Expand(offset, count);
        }
    }

    /// <summary>
    /// Every row move made before AdvanceRows(node, rowIndex - previousRow) is passed on to the
    /// regions in one call. Rows already passed on separately are added to previousRow so they are
    /// not counted twice.
    /// </summary>
    internal void StartCell(HtmlNode node)
    {
        RemoveExpiredAreas();
        int previousRow = rowIndex;
        FindSpanAnchor(node);
        // With div support and reserved rows, the cursor jumps past them, and a pending break adds
        // one more row that is passed on at once. For example, rowIndex 3 with ReservedCount 2 and
        // a break gives 6, AdvanceRows(node, 1), previousRow 4, and a later AdvanceRows of 2.
        if (loadOptions.SupportDivTag && ImportContext.ReservedCount > 0)
        {
            rowIndex += ImportContext.ReservedCount;
            if (ImportContext.HasPendingBreak())
            {
                rowIndex++;
                AdvanceRows(node, 1);
                previousRow++;
            }
            ImportContext.ReservedCount = 0;
        }
        else if (columnIndex >= 0 && rowIndex >= 0 && !textBuffer.IsBlank())
        {
            if (GetActiveCell().Value != null)
            {
                IncrementRow();
            }
            WriteCell();
            rowIndex++;
        }
        else if (textBuffer.IsBlank())
        {
            // In an inline context the row stays where it is, unless no row has been used yet.
            if (!ImportContext.IsInlineContext() || rowIndex == -1)
            {
                rowIndex++;
            }
        }
        // The column always comes from the loader's current region index, whichever branch moved
        // the row.
        columnIndex = ImportContext.CurrentRegionIndex;
        AdvanceRows(node, rowIndex - previousRow);
        // A null node still moves the cursor, but gets no style.
        if (node == null)
        {
            return;
        }
        if (baseStyle == null)
        {
            baseStyle = new Style(GetWorksheets());
        }
        string className = node.ClassName;
        if (className != null)
        {
            // FindStyleByName is called with overwrite set to true. If it finds nothing, the
            // lookup falls back to the current style name + separator + class name. A null current
            // style name leaves just the separator before the class.
            Style classStyle = FindStyleByName(node, className, true);
            if (classStyle != null)
            {
                StyleApplier2.Merge(baseStyle, classStyle);
            }
            else
            {
                string key = ImportContext.CurrentStyleName;
                key = key + StringTable.GetString(-301423968) + className;
                if (styleIndexes.ContainsKey(key))
                {
                    int index = (int)styleIndexes[key];
                    Style scopedStyle = GetWorksheets().GetStylePool().GetStyle(index);
                    StyleApplier2.Merge(baseStyle, scopedStyle);
                }
            }
        }
        // Inline CSS or style attributes are applied without row attributes; CompleteCell does the
        // row-attribute pass.
        if (node.InlineStyle != null || node.HasStyleAttributes)
        {
            ApplyCellFormatting(node, false, null);
        }
        if (node.GetStyle() == null)
        {
            node.SetStyle(new Style(Worksheets));
        }
        // The node keeps its own style with baseStyle merged in, so later hooks can read that
        // style from the node.
        StyleApplier2.Merge(node.GetStyle(), baseStyle);
    }

    /// <summary>
    /// Runs only when no row has been used yet and the buffer holds text. It defaults the sheet to
    /// the first worksheet, places the cursor at 0,0, gives that cell the first run's style when
    /// there is input, and writes. It returns true so CompleteCell skips its own row advance.
    /// </summary>
    internal bool EnsureFirstRow()
    {
        if (rowIndex == -1 && !textBuffer.IsBlank())
        {
            if (GetCurrentSheet() == null)
            {
                SetCurrentSheet(Worksheets[0]);
            }
            rowIndex = 0;
            columnIndex = 0;
            if (GetInputIndex() > 0)
            {
                GetActiveCell().SetStyle(textBuffer.GetFirstRun().style);
            }
            ApplyCellInput();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Before pending text is written, the cursor moves down if no row exists yet or if the active
    /// cell is already filled. In the filled case the nearest ancestor's region is extended as
    /// well.
    /// </summary>
    internal void FinishCell()
    {
        if (HasTextContent())
        {
            if (rowIndex == -1)
            {
                IncrementRow();
            }
            else
            {
                Cell cell = GetActiveCell();
                if (cell != null && cell.Value != null)
                {
                    IncrementRow();
                    AdvanceRows(ImportContext.GetAncestorNode(1), 1);
                }
            }
        }
        ApplyPendingStyle();
        WriteCell();
        // Closes the checkpoint pushed by the matching CompleteCell: the current cursor becomes
        // its end. It is applied only if it was opened while both cursors were set.
        if (SavedCheckpoints.Count > 0)
        {
            CellCheckpoint checkpoint = SavedCheckpoints.Pop();
            checkpoint.EndRow = rowIndex;
            checkpoint.EndColumn = columnIndex;
            if (checkpoint.StartRow >= 0 && checkpoint.StartColumn >= 0)
            {
                ApplyCheckpoint(checkpoint);
            }
        }
    }

    /// <summary>
    /// Applies baseStyle to the active cell only outside tables, when the loader's CellCount is
    /// zero and output is not suppressed. baseStyle is then cleared so the same style is not
    /// applied again. When the input index is exactly 1, the first run's style is merged over the
    /// result.
    /// </summary>
    internal void ApplyPendingStyle()
    {
        if (!ImportContext.IsInTable() && ImportContext.CellCount == 0 && !ImportContext.IsSuppressed() && baseStyle != null)
        {
            Cell cell = GetActiveCell();
            if (cell != null)
            {
                cell.ApplyStyle(baseStyle);
                baseStyle = null;
                if (GetInputIndex() == 1)
                {
                    StyleEntry entry = textBuffer.GetFirstRun();
                    Style style = cell.GetStyle();
                    StyleApplier2.Merge(style, entry.style);
                    cell.ApplyStyle(style);
                }
            }
        }
    }

    /// <summary>
    /// A row counts as used when it has non-blank cells, or when the sheet's most recently added
    /// shape is anchored at that row. Earlier shapes are not checked.
    /// </summary>
    private bool HasRowContent()
    {
        if (rowIndex < 0)
        {
            return false;
        }
        Worksheet sheet = GetCurrentSheet();
        if (sheet == null)
        {
            return false;
        }
        if (!sheet.Cells.Rows[rowIndex].IsBlank)
        {
            return true;
        }
        if (sheet.HasShapes() && sheet.ShapeList[sheet.ShapeList.Count - 1].UpperLeftRow == rowIndex)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// EnsureFirstRow goes first so that text buffered before the first block lands in row 0, and
    /// its result stops the extra row advance further down.
    /// </summary>
    internal void CompleteCell(HtmlNode node)
    {
        bool startedFirstRow = EnsureFirstRow();
        // Styling also runs when styleIndexes holds one particular fixed key, even for a node with
        // no inline style or attributes.
        bool hasStyle = node.InlineStyle != null || node.HasStyleAttributes || styleIndexes.ContainsKey(StringTable.GetString(-301351522));
        List<CssDeclaration> declarations = null;
        if (hasStyle)
        {
            bool isPlainBlock = !ImportContext.IsInTable() && !ImportContext.IsInlineContext() && !ImportContext.IsSuppressed();
            string className = node.ClassName;
            int styleIndex = ResolveCellStyle(node, null);
            int defaultIndex = ResolveStyleIndex(className, StringTable.GetString(-301351522), node);
            // A resolved index other than 15, or a node with its own style, seeds a fresh
            // baseStyle from that pool entry. Otherwise baseStyle is created empty if it is still
            // null.
            if (styleIndex != 15 || node.HasOwnStyle())
            {
                Style indexedStyle = GetWorksheets().GetStylePool().GetStyle(styleIndex);
                baseStyle = new Style(GetWorksheets());
                StyleApplier2.Merge(baseStyle, indexedStyle);
            }
            else if (isPlainBlock && baseStyle == null)
            {
                baseStyle = new Style(GetWorksheets());
            }
            if (baseStyle == null)
            {
                baseStyle = new Style(GetWorksheets());
            }
            // Style application is tried on a copy, so baseStyle is replaced only when TryApply
            // succeeds. The copy is added to the pool only when no indexed style was resolved.
            Style candidate = new Style(GetWorksheets());
            candidate.CopyFrom(baseStyle, (CopyOptions)null);
            bool applied = CellStyler.TryApply(candidate, node);
            if (applied)
            {
                baseStyle = candidate;
                if (styleIndex == 15)
                {
                    Worksheets.GetStylePool().AddStyle(baseStyle);
                }
            }
            // CSS rules are applied after the TryApply step, and the default entry for the class
            // is merged last.
            StyleApplier2.ApplyRules(baseStyle, node, GetWorksheets().GetStylePool(), CssRules);
            if (defaultIndex != 15)
            {
                Style defaultStyle = GetWorksheets().GetStylePool().GetStyle(defaultIndex);
                StyleApplier2.Merge(baseStyle, defaultStyle);
            }
            // From the style keyed by the node id, only borders are taken. Each side is copied and
            // marked modified only if it is flagged as modified and its line style is not None, so
            // an id style cannot clear a border.
            string idKey = StringTable.GetString(-301351107) + node.Id;
            if (styleIndexes.ContainsKey(idKey))
            {
                int idIndex = (int)styleIndexes[idKey];
                if (idIndex != 15)
                {
                    Style idStyle = GetWorksheets().GetStylePool().GetStyle(idIndex);
                    if (idStyle.IsModified(StyleModifyFlag.Borders))
                    {
                        if (idStyle.IsModified(StyleModifyFlag.LeftBorder) && idStyle.Borders[BorderType.LeftBorder].LineStyle != CellBorderType.None)
                        {
                            baseStyle.Borders[BorderType.LeftBorder].Copy(idStyle.Borders[BorderType.LeftBorder]);
                            baseStyle.SetModified(StyleModifyFlag.LeftBorder);
                        }
                        if (idStyle.IsModified(StyleModifyFlag.RightBorder) && idStyle.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None)
                        {
                            baseStyle.Borders[BorderType.RightBorder].Copy(idStyle.Borders[BorderType.RightBorder]);
                            baseStyle.SetModified(StyleModifyFlag.RightBorder);
                        }
                        if (idStyle.IsModified(StyleModifyFlag.TopBorder) && idStyle.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None)
                        {
                            baseStyle.Borders[BorderType.TopBorder].Copy(idStyle.Borders[BorderType.TopBorder]);
                            baseStyle.SetModified(StyleModifyFlag.TopBorder);
                        }
                        if (idStyle.IsModified(StyleModifyFlag.BottomBorder) && idStyle.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None)
                        {
                            baseStyle.Borders[BorderType.BottomBorder].Copy(idStyle.Borders[BorderType.BottomBorder]);
                            baseStyle.SetModified(StyleModifyFlag.BottomBorder);
                        }
                    }
                }
            }
            // The inline CSS is parsed once here. Its display and background declarations are
            // copied onto the node's rule, and the parsed list is passed to ApplyCellFormatting
            // below so it is not parsed again.
            if (node.InlineStyle != null)
            {
                SettingsParser parser = new SettingsParser();
                parser.SetSourceText(node.InlineStyle);
                declarations = parser.ParseAll();
                if (declarations != null)
                {
                    foreach (CssDeclaration declaration in declarations)
                    {
                        string declarationName = declaration.GetName().ToLower();
                        if (declarationName == StringTable.GetString(-301255878))
                        {
                            node.GetRule().SetDisplay(declaration.GetValue());
                        }
                        else if (declarationName == StringTable.GetString(-301255884))
                        {
                            node.GetRule().BackgroundColor = declaration.GetValue();
                        }
                    }
                }
            }
        }
        if (node.Rule != null)
        {
            node.GetRule().NormalizeDisplay();
        }
        bool isInline = StyleApplier2.IsInline(node);
        // The row only moves when EnsureFirstRow did not just create row 0. When DivCount equals
        // DivDepth + 1, a non-inline block moves one row down if the current row already has
        // content and either no rows are reserved or divs are nested. With a pending break, that
        // happens only when more than one row is pending.
        if (!startedFirstRow && rowIndex >= 0)
        {
            if (ImportContext.DivCount == ImportContext.DivDepth + 1)
            {
                if (!isInline && (ImportContext.ReservedCount == 0 || ImportContext.DivCount > 1) && HasRowContent())
                {
                    if (!ImportContext.HasPendingBreak())
                    {
                        rowIndex++;
                        AdvanceRows(node, 1);
                    }
                    else if (ImportContext.HasPendingBreak() && ImportContext.PendingRowCount > 1)
                    {
                        rowIndex++;
                        AdvanceRows(node, 1);
                    }
                }
            }
            else
            {
                // In the other case, buffered text from a non-inline block is flushed before the
                // cursor moves down. DivCount is decremented whether or not anything was written.
                if (!ImportContext.IsInlineContext() && !isInline && HasTextContent())
                {
                    WriteCell();
                    rowIndex++;
                    AdvanceRows(node, 1);
                }
                ImportContext.DivCount--;
            }
        }
        // Outside an inline context, an inline node that has siblings moves one column right. This
        // reads node.Parent without a null check.
        if (!ImportContext.IsInlineContext() && isInline && node.Parent.ChildCount > 1)
        {
            columnIndex++;
        }
        // Non-inline nodes, or any node with no column chosen, go back to column 0 whenever div
        // support is off, no column is set, or the node is outside tables, inline contexts and
        // suppressed output.
        if (!loadOptions.SupportDivTag || columnIndex == -1 || (!ImportContext.IsInTable() && !ImportContext.IsInlineContext() && !ImportContext.IsSuppressed()))
        {
            if (!isInline || columnIndex == -1)
            {
                columnIndex = 0;
            }
        }
        if (hasStyle)
        {
            ApplyCellFormatting(node, true, declarations);
            if (node.GetStyle() == null)
            {
                node.SetStyle(new Style(Worksheets));
            }
            StyleApplier2.Merge(node.GetStyle(), baseStyle);
            if (node.Rule != null)
            {
                ApplyCellBackground(node.GetRule().GetBackground());
            }
        }
        // The checkpoint records the starting cursor and, for each border side whose style is not
        // None, the style and its color resolved against the workbook. Sides with no border keep
        // the checkpoint's default values.
        CellCheckpoint checkpoint = new CellCheckpoint();
        checkpoint.StartRow = rowIndex;
        checkpoint.StartColumn = columnIndex;
        if (hasStyle && baseStyle != null)
        {
            CellBorderType topStyle = baseStyle.Borders[BorderType.TopBorder].LineStyle;
            CellBorderType bottomStyle = baseStyle.Borders[BorderType.BottomBorder].LineStyle;
            CellBorderType leftStyle = baseStyle.Borders[BorderType.LeftBorder].LineStyle;
            CellBorderType rightStyle = baseStyle.Borders[BorderType.RightBorder].LineStyle;
            if (topStyle != CellBorderType.None)
            {
                checkpoint.TopStyle = topStyle;
                checkpoint.TopColor = baseStyle.Borders[BorderType.TopBorder].GetColorValue(GetWorkbook());
            }
            if (bottomStyle != CellBorderType.None)
            {
                checkpoint.BottomStyle = bottomStyle;
                checkpoint.BottomColor = baseStyle.Borders[BorderType.BottomBorder].GetColorValue(GetWorkbook());
            }
            if (leftStyle != CellBorderType.None)
            {
                checkpoint.LeftStyle = leftStyle;
                checkpoint.LeftColor = baseStyle.Borders[BorderType.LeftBorder].GetColorValue(GetWorkbook());
            }
            if (rightStyle != CellBorderType.None)
            {
                checkpoint.RightStyle = rightStyle;
                checkpoint.RightColor = baseStyle.Borders[BorderType.RightBorder].GetColorValue(GetWorkbook());
            }
        }
        SavedCheckpoints.Push(checkpoint);
    }

    /// <summary>
    /// Acts only while a hyperlink is open and the node contains an anchor, as found by
    /// FindChildNode. The link's end row, and its start row too when isStart is set, follow the
    /// cursor. A node without a style gets a copy of the current cell's style before the underline
    /// and blue color are set.
    /// </summary>
    internal void ApplyHyperlink(HtmlNode node, bool isStart)
    {
        if (CurrentHyperlink != null && FindChildNode(node, ElementKind.Anchor, true) != null)
        {
            CurrentHyperlink.Range.EndRow = rowIndex;
            if (isStart)
            {
                CurrentHyperlink.Range.StartRow = rowIndex;
            }
            Style style = node.GetStyle();
            if (style == null)
            {
                style = new Style(GetWorksheets());
                style.CopyFrom(cells.GetCellStyle(rowIndex, columnIndex, false), (CopyOptions)null);
                node.SetStyle(style);
            }
            style.Font.Underline = FontUnderlineType.Single;
            style.Font.Color = Color.Blue;
        }
    }

    /// <summary>
    /// Non-empty buffered text is written first. A missing column or row becomes 0, and the cursor
    /// moves down if the target cell is already filled.
    /// </summary>
    internal void ApplyRowHeight(HtmlNode node)
    {
        bool isEmpty = textBuffer.IsEmpty();
        bool isFirstRow = rowIndex == -1;
        if (!isEmpty)
        {
            if (columnIndex == -1)
            {
                columnIndex = 0;
            }
            if (isFirstRow)
            {
                rowIndex = 0;
                if (textBuffer.Count > 0)
                {
                    GetActiveCell().SetStyle(textBuffer.GetFirstRun().style);
                }
            }
            if (HasTextContent() && GetActiveCell().Value != null)
            {
                IncrementRow();
                AdvanceRows(node, 1);
            }
            WriteCell();
        }
        ImportContext.GetAncestorNode(2);
        // How far the cursor moves depends on paragraph spacing. Without it, one row. With it, one
        // row for a first block that had no text, and two rows otherwise, passed on with the
        // column as offset. For example, rowIndex 4 with spacing kept becomes 6.
        if (!loadOptions.KeepsParagraphSpacing())
        {
            rowIndex++;
            AdvanceRows(node, 1);
        }
        else if (isFirstRow && isEmpty)
        {
            rowIndex++;
            AdvanceRowsWithOffset(node, 1, columnIndex);
        }
        else
        {
            rowIndex += 2;
            AdvanceRowsWithOffset(node, 2, columnIndex);
        }
        ApplyHyperlink(node, isFirstRow);
        if (!ImportContext.IsInlineContext() || columnIndex < 0)
        {
            columnIndex = 0;
        }
        ApplyCellFormatting(node, false, null);
        if (node.GetStyle() == null)
        {
            node.SetStyle(new Style(Worksheets));
        }
        StyleApplier2.Merge(node.GetStyle(), baseStyle);
        if (!ImportContext.IsInTable() && node.Rule != null)
        {
            // A matching page-break value on the rule inserts a break before the row height is
            // handled.
            if (node.Rule.PageBreak == StringTable.GetString(-301364588))
            {
                InsertBreak(10);
            }
            string lineHeight = node.Rule.LineHeight;
            if (lineHeight != null)
            {
                // The line height is resolved against the rule's font size, and margins[1] and
                // margins[3] are added when they exist. For example, 20 plus margins of 5 and 5
                // gives 30. Results outside the open range 0 to 409.5 leave the row unchanged.
                double height = CssValueFormatter.ParseLengthValue(node.Rule == null ? -1000d : node.Rule.FontSize, lineHeight, -1);
                double[] margins = node.Rule.Margins;
                if (height > 0d && margins != null)
                {
                    height += margins[1] + margins[3];
                }
                if (height > 0d && height < 409.5)
                {
                    if (cells == null)
                    {
                        // With no active cells collection, the height goes to the first worksheet
                        // and the method returns.
                        Worksheets[0].Cells.SetRowHeight(rowIndex, height);
                        return;
                    }
                    cells.SetRowHeight(rowIndex, height);
                }
            }
        }
    }

    /// <summary>
    /// When flushText is set outside a table and text is buffered, that text is written first, with
    /// the column defaulting to 0.
    /// </summary>
    internal void ApplyIndent(HtmlNode node, bool flushText)
    {
        Cell cell = GetActiveCell();
        if (flushText && !ImportContext.IsInTable() && HasTextContent())
        {
            if (columnIndex == -1)
            {
                columnIndex = 0;
            }
            cell = GetActiveCell();
            // When no row is set yet or the active cell already holds a value, the cursor moves
            // down one row before writing.
            if (cell == null || cell.Value != null)
            {
                IncrementRow();
                AdvanceRows(node, 1);
                cell = GetActiveCell();
            }
            WriteCell();
        }
        // ApplyRowHeight is skipped only when the flush left the cursor on row 0 and the cell
        // there is still empty, so a first paragraph does not push its own text down.
        if (rowIndex != 0 || !flushText || (cell != null && cell.Value != null))
        {
            ApplyRowHeight(node);
        }
        // A positive indent level left-aligns the active cell and sets its indent. It is also
        // copied into baseStyle so that later cells of the block keep it.
        if (ImportContext.GetIndentLevel() > 0)
        {
            cell = GetActiveCell();
            if (cell != null)
            {
                Style style = cell.GetStyle();
                style.HorizontalAlignment = TextAlignmentType.Left;
                style.IndentLevel = ImportContext.GetIndentLevel();
                cell.ApplyStyle(style);
            }
            if (baseStyle != null)
            {
                baseStyle.IndentLevel = ImportContext.GetIndentLevel();
            }
        }
    }

    internal void SaveCurrentState()
    {
        // Marks the current end of the buffer as the position of the last line break.
        textBuffer.lastNewlineIndex = textBuffer.GetLength();
    }

    /// <summary>
    /// Inline CSS takes priority over class rules; already parsed declarations are reused when the
    /// caller passes them.
    /// </summary>
    private void ApplyCellFormatting(HtmlNode node, bool applyRowAttributes, List<CssDeclaration> parsedDeclarations)
    {
        List<CssDeclaration> declarations = null;
        string inlineStyle = node.InlineStyle;
        if (inlineStyle != null)
        {
            if (parsedDeclarations != null)
            {
                declarations = parsedDeclarations;
            }
            else
            {
                SettingsParser parser = new SettingsParser();
                parser.SetSourceText(inlineStyle);
                declarations = parser.ParseAll();
            }
            ApplyRowAttributes(declarations, node, applyRowAttributes);
        }
        else if (node.ClassName != null)
        {
            // The class rule is looked up by class name, then by tag + separator + class, then by
            // prefixed class name, and the first match wins. If the node already has a rule, only
            // its missing width and height are filled in from the class rule.
            AlignmentRule rule = null;
            if (CssRules.ContainsKey(node.ClassName))
            {
                rule = (AlignmentRule)CssRules[node.ClassName];
            }
            else if (CssRules.ContainsKey(node.TagName + StringTable.GetString(-301423968) + node.ClassName))
            {
                rule = (AlignmentRule)CssRules[node.TagName + StringTable.GetString(-301423968) + node.ClassName];
            }
            else if (CssRules.ContainsKey(StringTable.GetString(-301255905) + node.ClassName))
            {
                rule = (AlignmentRule)CssRules[StringTable.GetString(-301255905) + node.ClassName];
            }
            if (rule != null)
            {
                if (node.Rule == null)
                {
                    node.Rule = rule;
                }
                else
                {
                    if (node.Rule.GetWidth() == null)
                    {
                        node.Rule.SetWidth(rule.GetWidth());
                    }
                    if (node.Rule.GetHeight() == null)
                    {
                        node.Rule.SetHeight(rule.GetHeight());
                    }
                }
                // A class height can only raise the current row, and only when its pixel value is
                // below 409. It is skipped when no row or cells collection exists.
                if (rowIndex > -1 && rule.GetHeight() != null && cells != null)
                {
                    int height = (int)CssValueFormatter.ParseLengthPixels(-1d, rule.GetHeight(), -1);
                    if (height > cells.GetRowHeightPixel(rowIndex) && height < 409)
                    {
                        cells.SetRowHeightPixel(rowIndex, height);
                    }
                }
            }
        }
        // Called with null declarations when the node had no inline CSS.
        HideRowIfBlank(node, declarations);
        // A background attribute is treated either as an image, stored on the node's rule, or
        // otherwise as a color for baseStyle's foreground. In both cases the pattern is set to
        // solid, and nothing happens while baseStyle is null.
        string background = node.GetAttribute(StringTable.GetString(-301255925));
        if (background != null && baseStyle != null)
        {
            string image = StyleApplier2.ResolveBackgroundImage(background);
            if (image != null)
            {
                node.GetRule().SetProperty(StringTable.GetString(-301252612), image);
            }
            else
            {
                baseStyle.ForegroundColor = global::StyleParser.ParseColor(background);
            }
            baseStyle.Pattern = BackgroundType.Solid;
        }
    }

    /// <summary>
    /// Does nothing before the first row exists. A hidden rule hides the current row unless the
    /// inline declarations include a display declaration whose value is non-empty and differs from
    /// one fixed value. The sheet defaults to the first worksheet, but the cells field is used as
    /// it is.
    /// </summary>
    internal void HideRowIfBlank(HtmlNode node, List<CssDeclaration> declarations)
    {
        if (rowIndex < 0)
        {
            return;
        }
        AlignmentRule rule = CellStyler.GetRule(node);
        if (rule != null && rule.IsHidden)
        {
            bool isDisplayed = false;
            if (declarations != null)
            {
                foreach (CssDeclaration declaration in declarations)
                {
                    if (StringHelper.EqualsIgnoreCase(declaration.GetName(), StringTable.GetString(-301255878)) && !string.IsNullOrEmpty(declaration.GetValue()) && !StringHelper.EqualsIgnoreCase(declaration.GetValue(), StringTable.GetString(-301365065)))
                    {
                        isDisplayed = true;
                    }
                }
            }
            if (!isDisplayed)
            {
                if (GetCurrentSheet() == null)
                {
                    SetCurrentSheet(Worksheets[0]);
                }
                cells.Rows[rowIndex].IsHidden = true;
            }
        }
    }
}
