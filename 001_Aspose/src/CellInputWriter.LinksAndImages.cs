/*
 * Writes parsed HTML nodes into the workbook at the writer's current row and column: cell styles,
 * alignment, formulas and typed values, hyperlinks and defined names, and pictures built from
 * inline image data or SVG text. ApplyNodeStyle and ApplyHyperlink both look up a node's class in
 * styleIndexes, treat style index 15 as "no class style", and pass the node through
 * CellStyler.ApplyBackground before writing. Both read and change shared writer state (rowIndex,
 * columnIndex, currentSheet, textBuffer and the ImportContext counters), so they must run while
 * the writer is positioned on the target cell. ToSheetReference turns an href into the target that
 * ApplyHyperlink stores, and FindChildNode and FindSpanAnchor walk the Next chain that follows a
 * node.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed partial class CellInputWriter
{
    /// <summary>
    /// Builds the final style for the cell at rowIndex/columnIndex from the node and writes it to
    /// both the cell and the node, then loads any formula and typed value the node carried. When
    /// GetActiveCell yields null it returns early, and nothing is written to the cell or the node.
    /// </summary>
    internal void ApplyNodeStyle(HtmlNode node)
    {
        // With div support on, rowIndex is reduced by DivCount once it has moved past it; for
        // example rowIndex 7 with DivCount 3 becomes 4. ReservedCount keeps the largest DivCount
        // seen so far, and both div counters restart at zero.
        if (loadOptions.SupportDivTag && rowIndex > 0 && ImportContext.DivCount > 0 && rowIndex > ImportContext.DivCount)
        {
            rowIndex -= ImportContext.DivCount;
            if (ImportContext.DivCount > ImportContext.ReservedCount)
            {
                ImportContext.ReservedCount = ImportContext.DivCount;
            }
            ImportContext.DivCount = 0;
            ImportContext.DivDepth = 0;
        }

        // Each of these stays null unless the node carries the matching attribute; when an
        // attribute appears more than once, the last value wins.
        string horizontalAlign = null;
        string verticalAlign = null;
        string formula = null;
        string typedValue = null;
        string arrayRange = null;
        foreach (CssDeclaration attribute in node.Attributes)
        {
            string name = attribute.GetName();
            if (name == null)
            {
                continue;
            }

            if (name == StringTable.Get(-301254737))
            {
                horizontalAlign = attribute.GetValue();
            }
            else if (name == StringTable.Get(-301254657))
            {
                verticalAlign = attribute.GetValue();
            }
            else if (name == StringTable.Get(-301254678))
            {
                formula = attribute.GetValue();
            }
            else if (name == StringTable.Get(-301254757))
            {
                typedValue = attribute.GetValue();
            }
            else if (name == StringTable.Get(-301255062))
            {
                arrayRange = attribute.GetValue();
            }
            else if (name == StringTable.Get(-301255116) || name == StringTable.Get(-301255130) || name == StringTable.Get(-301255152)
                || name == StringTable.Get(-301255073) || name == StringTable.Get(-301255097) || name == StringTable.Get(-301255163)
                || name == StringTable.Get(-301254704) || name == StringTable.Get(-301255925) || name == StringTable.Get(-301254683)
                || name == StringTable.Get(-301254761) || name == StringTable.Get(-301254781))
            {
                attribute.GetValue();
            }
        }

        string className = node.ClassName;
        // The code treats 15 as "no class style": while it holds, the indexed style is not merged
        // and the cell's style index is not replaced.
        int styleIndex = 15;
        if (className != null)
        {
            if (styleIndexes.ContainsKey(className))
            {
                styleIndex = (int)styleIndexes[className];
            }
        }
        else if (styleIndexes.ContainsKey(StringTable.Get(-301207674)))
        {
            styleIndex = (int)styleIndexes[StringTable.Get(-301207674)];
        }

        Style style = new Style(GetWorksheets());

        // The first Content node after this node, found by walking Next, supplies a style that is
        // merged first, ahead of baseStyle and the class style.
        HtmlNode cellNode = this.FindChildNode(node, ElementKind.Content, true);
        if (cellNode != null && cellNode.GetStyle() != null)
        {
            StyleApplier2.MergeInto(style, cellNode.GetStyle());
        }

        if (this.baseStyle != null)
        {
            StyleApplier2.MergeInto(style, this.baseStyle);
        }

        {
            Style indexedStyle = GetWorksheets().GetStylePool().GetStyle(styleIndex);
            if (styleIndex != 15)
            {
                StyleApplier2.MergeInto(style, indexedStyle);
            }

            // The background candidate starts from baseStyle, not from the merged style. When
            // ApplyBackground reports a background, the merges above are dropped and this style
            // replaces them.
            Style backgroundStyle = new Style(GetWorksheets());

            if (this.baseStyle != null)
            {
                backgroundStyle.Copy(this.baseStyle);
            }

            bool hasBackground = this.CellStyler.ApplyBackground(backgroundStyle, node);
            if (hasBackground)
            {
                style = backgroundStyle;
                // When there is no class style, the background style is added to the pool so that
                // the cell still gets an index of its own below.
                if (styleIndex == 15)
                {
                    styleIndex = Worksheets.GetStylePool().AddStyle(style);
                }
            }

            Cell cell = GetActiveCell();
            if (cell == null)
            {
                return;
            }

            Style cellStyle = cell.GetStyle();

            // The merge targets the cell's existing style, so formatting already on the cell stays
            // unless the computed style overrides it. Alignment from the node's own attributes is
            // applied afterward and takes precedence over both.
            StyleApplier2.MergeInto(cellStyle, style);

            _ = cellStyle.Borders;
            if (styleIndex != 15)
            {
                cell.SetStyleIndex(styleIndex);
            }

            if (horizontalAlign != null)
            {
                cellStyle.HorizontalAlignment = AlignmentParser.Parse(horizontalAlign);
            }

            if (verticalAlign != null)
            {
                cellStyle.VerticalAlignment = AlignmentParser.Parse(verticalAlign);
            }

            cell.SetStyle(cellStyle);
            // The node gets the same style object as the cell, so later steps that read the node
            // see the final formatting.
            node.SetStyle(cellStyle);

            // Formulas are loaded only when the load options ask for them; arrayRange is passed
            // along so that an array formula can cover its range.
            if (loadOptions.LoadFormulas && formula != null)
            {
                this.SetFormulaText(formula, cell, arrayRange);
            }

            // This call runs even when no typed-value attribute was found, so typedValue may be
            // null here.
            this.SetTypedValue(typedValue, cell);

            ColumnGroup group = ImportContext.GetColumnGroup();
            // When the current column group spans more than one column, the top and bottom borders
            // of the computed style are spread across a block that starts at the current cell. For
            // example, Offset 0 and ColumnIndex 3 give a range of 1 row by 3 columns.
            if (cellNode != null && group.ColumnIndex > 1)
            {
                int rowCount = group.Offset == 0 ? 1 : group.Offset;

                int columnCount = group.ColumnIndex == 0 ? 1 : group.ColumnIndex;

                if (columnCount > 1 && style != null)
                {
                    Range range = new Range(rowIndex, columnIndex, rowCount, columnCount, cells);
                    // Only the flagged top and bottom borders are applied to the range; other
                    // properties of the content style are not written to the range cells.
                    StyleFlag flag = new StyleFlag();
                    flag.TopBorder = true;
                    flag.BottomBorder = true;
                    if (cellNode.GetStyle() != null && style.HasBorders)
                    {
                        if (style.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None)
                        {
                            cellNode.GetStyle().Borders[BorderType.TopBorder].LineStyle = style.Borders[BorderType.TopBorder].LineStyle;
                            cellNode.GetStyle().Borders[BorderType.TopBorder].Color = style.Borders[BorderType.TopBorder].Color;
                        }

                        if (style.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None)
                        {
                            cellNode.GetStyle().Borders[BorderType.BottomBorder].LineStyle = style.Borders[BorderType.BottomBorder].LineStyle;
                        }

                        cellNode.GetStyle().Borders[BorderType.BottomBorder].Color = style.Borders[BorderType.BottomBorder].Color;
                    }

                    if (cellNode.GetStyle() != null)
                    {
                        range.ApplyStyle(cellNode.GetStyle(), flag);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the Content node that anchors the merged region a spanning node belongs to, and on
    /// first use creates the MergedRegion at the current row and column. A cached region is
    /// returned at once, and after one failed search RegionSearched stops further scans. Null comes
    /// back for a null node, or when no Content node is followed by an end tag.
    /// </summary>
    internal HtmlNode FindSpanAnchor(HtmlNode node)
    {
        if (node == null)
        {
            return null;
        }

        HtmlNode current = node.Next;

        HtmlNode anchor = null;

        if (node.Region != null && node.Region.Anchor != null)
        {
            return node.Region.Anchor;
        }

        if (node.RegionSearched)
        {
            return null;
        }

        // Scans forward: the first Content node becomes the anchor. The scan ends at the first
        // End_Tag or End_Tr after it, or earlier when a node already belongs to a region with that
        // same anchor.
        while (current != null)
        {
            if (current.Kind == ElementKind.Content && anchor == null)
            {
                anchor = current;
            }

            if (anchor != null)
            {
                if (current.Kind == ElementKind.End_Tag || current.Kind == ElementKind.End_Tr)
                {
                    // An anchor that already owns a region shares it, so every node spanning the
                    // same content ends up with the same MergedRegion.
                    if (anchor.Region != null)
                    {
                        node.Region = anchor.Region;

                        return anchor;
                    }
                    else
                    {
                        node.Region = new MergedRegion(anchor);
                        node.Region.SetRow(rowIndex);
                        node.Region.SetColumn(columnIndex);
                        current.SetStyle(node.Region);

                        // The region is handed up the end node's parent chain, stopping at the
                        // spanning node itself or at the root, so those ancestors resolve to it
                        // without a scan.
                        HtmlNode parent = current.Parent;
                        while (parent != null && parent != node)
                        {
                            parent.Region = node.Region;
                            parent = parent.Parent;
                        }

                        HtmlNode next = current.Next;

                        // Every node after the end tag, up to and including the next Content node,
                        // is given the region through SetStyle; if no later Content node exists,
                        // this runs to the end of the chain.
                        while (next != null)
                        {
                            next.SetStyle(node.Region);

                            next = next.Next;
                            if (next != null)
                            {
                                if (next.Kind == ElementKind.Content)
                                {
                                    next.SetStyle(node.Region);
                                    break;
                                }
                            }
                        }

                        return anchor;
                    }
                }
                else if (current.Region != null && current.Region.Anchor == anchor)
                {
                    node.Region = current.Region;

                    return current.Region.Anchor;
                }
            }

            current = current.Next;
        }

        // The search is marked as done only on failure; a success is cached through node.Region
        // instead.
        node.RegionSearched = true;

        return null;
    }

    /// <summary>
    /// Returns the first node in the Next chain (not the child list) whose Kind matches. The scan
    /// starts at the node itself, or with skipSelf at the node after it. A null node or no match
    /// gives null.
    /// </summary>
    internal HtmlNode FindChildNode(HtmlNode node, ElementKind kind, bool skipSelf)
    {
        if (node == null)
        {
            return null;
        }

        HtmlNode current = skipSelf ? node.Next : node;
        while (current != null)
        {
            if (current.Kind == kind)
            {
                return current;
            }

            current = current.Next;
        }

        return null;
    }

    internal void ResetState()
    {
    }

    /// <summary>
    /// Handles an anchor element. It records the link as a pending cell reference, a pending target
    /// or a worksheet hyperlink on the current cell, and points an existing defined name at the
    /// cell. When text is waiting, it also styles the node as a link.
    /// </summary>
    internal void ApplyHyperlink(HtmlNode node)
    {
        if (currentSheet == null)
        {
            this.SetCurrentSheet(Worksheets[0]);
        }

        string href = null;
        Style linkStyle;
        string anchorName = null;
        string target = null;

        foreach (CssDeclaration attribute in node.Attributes)
        {
            string attributeName = attribute.GetName();
            if (attributeName == StringTable.Get(-301425542))
            {
                // The link value also goes to SetPendingText before the remaining attributes are
                // read.
                this.SetPendingText(href = attribute.GetValue()); continue;
            }
            if (attributeName == StringTable.Get(-301357850))
            {
                anchorName = attribute.GetValue(); continue;
            }
            if (attributeName == StringTable.Get(-301426609))
            {
                target = attribute.GetValue();
            }
        }

        CurrentHyperlink = null;
        // row and column are local copies, so the hyperlink can be placed at 0 while the writer is
        // still at -1, without moving the writer itself.
        int row = rowIndex, column = columnIndex;

        {
            if (href != null)
            {
                if (rowIndex == -1)
                {
                    row = 0;
                }

                if (columnIndex == -1)
                {
                    column = 0;
                }

                bool handled = false;
                // With hyperlink loading on, or a CHM source, a link that passes the
                // DoesNotContainMarker check is queued as a pending reference to the active cell
                // instead of becoming a hyperlink now. With both off, ShouldReadTextAsLink decides
                // whether a resolved cell reference is queued.
                if (loadOptions.ShouldLoadHyperlinks() || loadOptions.LoadFormat == LoadFormat.Chm)
                {
                    if (CssValueFormatter.DoesNotContainMarker(href))
                    {
                        PendingCellRef reference = new PendingCellRef(href, GetActiveCell());
                        ImportContext.GetPendingReferences().Add(reference);
                        handled = true;
                    }
                }
                else if (loadOptions.ShouldReadTextAsLink())
                {
                    href = FilePathMapper.ResolveCellReference(href);
                    PendingCellRef reference = new PendingCellRef(href, GetActiveCell());
                    ImportContext.GetPendingReferences().Add(reference);
                    handled = true;
                }

                if (!handled)
                {
                    // A link that was not queued is either kept as pendingLinkTarget or added as a
                    // 1 by 1 hyperlink. An existing hyperlink on the cell is replaced only when
                    // overwriting is allowed. IsInCell is set in both cases.
                    if (loadOptions.ShouldKeepLinkTarget())
                    {
                        pendingLinkTarget = this.ToSheetReference(href);
                    }
                    else
                    {
                        Cell cell = GetActiveCell();
                        if (loadOptions.ShouldOverwriteLinks() || cell == null || cell.GetHyperlinkInfo() == null)
                        {
                            // The format passed to the new hyperlink depends on whether any text
                            // has been buffered yet for the cell.
                            CurrentCellFormat = textBuffer.IsEmpty() ? CellFormatInfo.Center : CellFormatInfo.General;

                            HyperlinkCollection hyperlinks = currentSheet.Hyperlinks;
                            int linkIndex = hyperlinks.Add(row, column, 1, 1, this.ToSheetReference(href), true, CurrentCellFormat);

                            CurrentHyperlink = currentSheet.Hyperlinks[linkIndex];
                        }
                    }
                    IsInCell = true;
                }
            }

            // An anchor name updates a defined name only when all of these hold: the row and the
            // column are both above zero, the name has no colon, the target differs from one fixed
            // value, and the context allows names. An unknown name is ignored, not created, and an
            // existing name is made to refer to the current cell alone.
            if (anchorName != null && rowIndex > 0 && columnIndex > 0 && ImportContext.CanDefineNames() && target != StringTable.Get(-301255240) && anchorName.IndexOf(':') == -1)
            {
                int nameIndex = Worksheets.Names.FindIndex(anchorName);
                if (nameIndex > -1)
                {
                    Name definedName = Worksheets.Names[nameIndex];
                    CellArea area = new CellArea();

                    area.StartColumn = columnIndex;

                    area.EndColumn = columnIndex;

                    area.StartRow = rowIndex;

                    area.EndRow = rowIndex;

                    definedName.SetRefersTo(currentSheet.Index, area);
                }
            }

            string className = node.ClassName;
            int styleIndex = 15;
            if (className != null && styleIndexes.ContainsKey(className))
            {
                styleIndex = (int)styleIndexes[className];
            }

            // A class that maps to a pool style becomes the pending cell style; otherwise any
            // pending style already set is kept.
            if (styleIndex != 15)
            {
                PendingCellStyle = GetWorksheets().GetStylePool().GetStyle(styleIndex);
            }

            // With text already buffered, the link style starts from the pending style or, without
            // one, from the cell's current style. A background from the node replaces it, and
            // single underline with a blue font is always applied last.
            if (!textBuffer.IsEmpty())
            {
                IsListItem = true;

                linkStyle = null;

                if (PendingCellStyle == null)
                {
                    linkStyle = new Style(GetWorksheets());
                    linkStyle.Copy(cells.GetStyle(row, column, false));
                }
                else
                {
                    linkStyle = new Style(GetWorksheets());
                    linkStyle.Copy(PendingCellStyle);
                }

                Style backgroundStyle = new Style(GetWorksheets());
                backgroundStyle.Copy(linkStyle);

                bool hasBackground = this.CellStyler.ApplyBackground(backgroundStyle, node);

                if (hasBackground)
                {
                    linkStyle = backgroundStyle;
                }

                linkStyle.Font.Underline = Aspose.Cells.FontUnderlineType.Single;

                linkStyle.Font.Color = System.Drawing.Color.Blue;

                node.SetStyle(linkStyle);

                IsFrozen = true;
            }
        }
    }

    /// <summary>
    /// Keeps NestingDepth from going below zero; a decrease at zero does nothing.
    /// </summary>
    internal void ChangeNestingDepth(bool increase)
    {
        if (increase)
        {
            NestingDepth++;
        }
        else if (NestingDepth > 0)
        {
            NestingDepth--;
        }
    }

    /// <summary>
    /// Turns an href into the target text stored for a hyperlink. Two fixed values and three known
    /// prefixes come back unchanged. A link whose file name matches a resource entry or a numbered
    /// sheet file becomes a sheet-qualified reference, and links with a fragment are mapped through
    /// StyleMap or the workbook's sheet names. Anything left unmatched gets a fixed suffix
    /// appended.
    /// </summary>
    internal string ToSheetReference(string link)
    {
        if (link == StringTable.Get(-301255250) || link == StringTable.Get(-301351107))
        {
            return link;
        }

        // The four replacements run only when the searched text appears after the first character,
        // not at position 0.
        if (link.IndexOf(StringTable.Get(-301255269)) > 0)
        {
            link = link.Replace(StringTable.Get(-301255278), StringTable.Get(-301357307)).Replace(StringTable.Get(-301255282), StringTable.Get(-301351153)).Replace(StringTable.Get(-301255174), StringTable.Get(-301352423)).Replace(StringTable.Get(-301255178), StringTable.Get(-301255198));
        }

        if (link.IndexOf(StringTable.Get(-301352266)) > -1)
        {
            // Any link containing this text loses its first three characters and is returned
            // without further mapping.
            return link.Substring(3);
        }

        // lowerLink is taken before the trimming below, so the later prefix checks test the
        // untrimmed link in lower case.
        string lowerLink = link.ToLower();

        if (lowerLink.StartsWith(StringTable.Get(-301439085)) && link.IndexOf('#') > -1)
        {
            // For such a link with a fragment, everything up to and including the last '/' is cut,
            // leaving the file name and fragment.
            int slashIndex = link.LastIndexOf('/');
            if (slashIndex != -1)
            {
                link = link.Substring(slashIndex + 1);
            }
        }

        if (lowerLink.StartsWith(StringTable.Get(-301255206)) || lowerLink.StartsWith(StringTable.Get(-301255212)) || lowerLink.StartsWith(StringTable.Get(-301255227)))
        {
            return link;
        }

        // Only a bare file name with no '/' is matched against the resource entries. The first key
        // ending with it supplies the sheet name, which is the key's text before the first '\b'
        // character.
        if (ImportContext.ResourceEntries != null && ImportContext.ResourceEntries.Count > 0 && link.IndexOf('/') == -1)
        {
            foreach (string entryKey in ImportContext.ResourceEntries.Keys)
            {
                if (entryKey.EndsWith(link))
                {
                    string sheetName = entryKey.Split(new char[] { '\b' })[0];

                    if (SheetHelpers.LooksLikeReference(sheetName))
                    {
                        return StringTable.Get(-301356183) + sheetName + StringTable.Get(-301255374);
                    }

                    return sheetName + StringTable.Get(-301255377);
                }
            }
        }

        {
            if (link.IndexOf('#') > -1)
            {
                if (link.StartsWith(StringTable.Get(-301351107)) || link.StartsWith(StringTable.Get(-301255387)))
                {
                    // On this path the text before the first '!' names the sheet and the text
                    // after it names the cell; any further '!' parts are dropped.
                    string[] sheetParts = link.Split(new char[] { '!' });
                    if (sheetParts.Length < 2)
                    {
                        // With no '!' at all, a link that starts with the first prefix is resolved
                        // against the current sheet, using the link minus its first character.
                        if (sheetParts.Length == 1 && link.StartsWith(StringTable.Get(-301351107)))
                        {
                            return GetCurrentSheet().Name + StringTable.Get(-301352893) + sheetParts[0].Remove(0, 1);
                        }

                        return link;
                    }

                    if (sheetParts[0] == StringTable.Get(-301255407))
                    {
                        return StringTable.Get(-301351107) + sheetParts[1];
                    }

                    // The sheet name is the part before '!' without its first character; if no
                    // such sheet exists, only the cell part is returned.
                    Worksheet sheet = Worksheets[sheetParts[0].Substring(1)];
                    if (sheet != null)
                    {
                        if (SheetHelpers.LooksLikeReference(sheet.Name))
                        {
                            return StringTable.Get(-301356183) + sheet.Name + StringTable.Get(-301352303) + sheetParts[1];
                        }

                        return sheet.Name + StringTable.Get(-301352893) + sheetParts[1];
                    }

                    return sheetParts[1];
                }

                string[] fragmentParts = link.Split(new char[] { '#' });

                if (fragmentParts.Length < 2)
                {
                    return link;
                }

                // A fragment with a non-empty StyleMap entry is replaced by that entry.
                if (ImportContext.StyleMap[fragmentParts[1]] != null && ((string)ImportContext.StyleMap[fragmentParts[1]]) != string.Empty)
                {
                    return (string)ImportContext.StyleMap[fragmentParts[1]];
                }

                if (link.IndexOf('!') == -1 && fragmentParts[1].IndexOf('!') == -1)
                {
                    return StringTable.Get(-301351107) + fragmentParts[1];
                }

                // The file name before its first '.' is split on 't', and the second piece is read
                // as a 1-based sheet number. For example, sheet002.htm gives the pieces shee and
                // 002, so the sheet index is 1. A missing or non-numeric piece returns the link
                // unchanged.
                string[] fileParts = fragmentParts[0].Split(new char[] { '.' })[0].Split(new char[] { 't' });

                if (fileParts.Length < 2)
                {
                    return link;
                }

                string[] cellParts = fragmentParts[1].Split(new char[] { '!' });
                if (cellParts.Length < 2)
                {
                    return link;
                }

                if (!DoubleFormatter.IsDigits(fileParts[1]))
                {
                    return link;
                }

                int sheetIndex = int.Parse(fileParts[1]) - 1;
                // A sheet number outside the workbook falls through to the suffix below.
                if (sheetIndex >= 0 && sheetIndex < Worksheets.Count)
                {
                    Worksheet indexedSheet = Worksheets[sheetIndex];
                    if (indexedSheet != null)
                    {
                        if (SheetHelpers.LooksLikeReference(indexedSheet.Name))
                        {
                            return StringTable.Get(-301356183) + indexedSheet.Name + StringTable.Get(-301352303) + cellParts[1];
                        }

                        return indexedSheet.Name + StringTable.Get(-301352893) + cellParts[1];
                    }
                }
            }

            // Reached when the link has no fragment, or when the numbered sheet is outside the
            // workbook.
            return link + StringTable.Get(-301255377);
        }
    }

    /// <summary>
    /// Places an image from markup at the current cell, clamping negative coordinates to 0 and
    /// defaulting to the first sheet. Markup with an embedded data prefix after the tag is decoded
    /// as base64 and sized from CSS and SVG attributes; other markup is passed whole to AddSvg.
    /// Afterwards, a moderately tall picture raises its row's height to fit.
    /// </summary>
    internal void AddImage(string source)
    {
        if (rowIndex < 0)
        {
            rowIndex = 0;
        }

        if (columnIndex < 0)
        {
            columnIndex = 0;
        }

        if (currentSheet == null)
        {
            SetCurrentSheet(GetWorksheets()[0]);
        }

        Picture picture = null;

        int tagStart = StringHelper.IndexOfIgnoreCase(source, StringTable.Get(-301255412));

        string dataPrefix = StringTable.Get(-301219036);

        int dataStart = -1;
        // The data prefix is searched for only after a tag match found past the start of the
        // string. A tag at position 0, or no tag, leaves dataStart at -1 and sends the markup to
        // the SVG branch.
        if (tagStart > 0)
        {
            dataStart = source.IndexOf(dataPrefix, tagStart);
        }

        if (dataStart > 0)
        {
            dataStart += dataPrefix.Length;

            // The encoded data ends at the next double quote, else the next single quote, else the
            // end of the source.
            int dataEnd = source.IndexOf('"', dataStart);
            if (dataEnd < 0)
            {
                dataEnd = source.IndexOf('\'', dataStart);
            }

            if (dataEnd < 0)
            {
                dataEnd = source.Length;
            }

            string widthText = null, heightText = null, leftText = null, topText = null;

            // Position and size start from the style text of the open node at level 1, after
            // skipping forward past Comment nodes. Width and height found in the outer markup
            // before the tag then override the style values.
            HtmlNode parentNode = ImportContext.GetOpenNode(1);

            if (parentNode != null)
            {
                while (parentNode.Kind == ElementKind.Comment && parentNode.Next != null)
                {
                    parentNode = parentNode.Next;
                }

                if (parentNode.StyleText != null)
                {
                    SettingsParser parser = new SettingsParser();
                    parser.SetSourceText(parentNode.StyleText);
                    foreach (CssDeclaration declaration in parser.ParseAll())
                    {
                        StyleApplier2.CleanValue(declaration.GetValue());
                        string property = declaration.GetName().ToLower();

                        if (property == StringTable.Get(-301208695))
                        {
                            widthText = declaration.GetValue();
                        }
                        else if (property == StringTable.Get(-301208699))
                        {
                            heightText = declaration.GetValue();
                        }
                        else if (property == StringTable.Get(-301256308))
                        {
                            leftText = declaration.GetValue();
                        }
                        else if (property == StringTable.Get(-301256273))
                        {
                            topText = declaration.GetValue();
                        }
                    }
                }
            }

            string imageWidthText = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301208695), 0, tagStart);

            string imageHeightText = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301208699), 0, tagStart);
            string viewBox = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301255297), 0, tagStart);
            string aspectRatio = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301255319), 0, tagStart);

            if (imageWidthText != null)
            {
                widthText = imageWidthText;
            }

            if (imageHeightText != null)
            {
                heightText = imageHeightText;
            }

            int imageTagStart = source.IndexOf(StringTable.Get(-301382549), tagStart);
            double left = 0, top = 0;
            if (!string.IsNullOrEmpty(leftText))
            {
                left = CssValueFormatter.ParseLengthPixels(-1000.0, leftText, -1);
            }

            if (!string.IsNullOrEmpty(topText))
            {
                top = CssValueFormatter.ParseLengthPixels(-1000.0, topText, -1);
            }

            double width = (int)CssValueFormatter.ParseLengthPixels(-1000.0, widthText, -1);

            double height = (int)CssValueFormatter.ParseLengthPixels(-1000.0, heightText, -1);

            // The picture is inserted only when the second tag text is found after the first;
            // otherwise nothing is added and picture stays null.
            if (imageTagStart > tagStart)
            {
                string svgWidthText = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301208695), tagStart, imageTagStart);
                string svgHeightText = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301208699), tagStart, imageTagStart);
                string svgXText = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301208323), tagStart, imageTagStart);
                string svgYText = StyleApplier2.GetAttributeValue(source, StringTable.Get(-301255337), tagStart, imageTagStart);

                double svgWidth = NumberFormatter.ParseDouble(svgWidthText), svgHeight = NumberFormatter.ParseDouble(svgHeightText);
                double fittedWidth = -1, fittedHeight = -1;

                if (!string.IsNullOrEmpty(viewBox) && svgWidth > 0 && svgHeight > 0)
                {
                    // The viewBox is read as four numbers separated by spaces or commas. Its width
                    // and height entries are parsed with the invariant culture, so fewer than four
                    // entries, or non-numeric sizes, raise an exception.
                    string[] viewBoxParts = StringHelper.SplitNonEmpty(viewBox.Replace(',', ' '), ' ');
                    double viewBoxX = NumberFormatter.ParseDouble(viewBoxParts[0]), viewBoxY = NumberFormatter.ParseDouble(viewBoxParts[1]);
                    double viewBoxWidth = double.Parse(viewBoxParts[2], CultureInfo.InvariantCulture), viewBoxHeight = double.Parse(viewBoxParts[3], CultureInfo.InvariantCulture);

                    if (viewBoxWidth > 0 && viewBoxHeight > 0)
                    {
                        // For example, an inner width of 200 and height of 100 with a 100 by 100
                        // viewBox give scaleX 2 and scaleY 1.
                        double scaleX = svgWidth / viewBoxWidth, scaleY = svgHeight / viewBoxHeight;
                        // For one exact aspect-ratio value, the picture keeps the outer width and
                        // height, and only the inner x and y are scaled into the offset.
                        if (StringHelper.EqualsIgnoreCase(aspectRatio, StringTable.Get(-301365065)))
                        {
                            fittedWidth = width;
                            fittedHeight = height;

                            if (!string.IsNullOrEmpty(svgXText))
                            {
                                left += NumberFormatter.ParseDouble(svgXText) * scaleX;
                            }

                            if (!string.IsNullOrEmpty(svgYText))
                            {
                                top += NumberFormatter.ParseDouble(svgYText) * scaleY;
                            }
                        }
                        else
                        {
                            // Otherwise, one token selects the larger scale and the default is the
                            // smaller one; with the scales above, the smaller gives 1, so the
                            // fitted size is 100 by 100. Further tokens center or end-align the
                            // fitted size inside the outer size; for example, an outer width of
                            // 200 centered gives offsetX 50.
                            double scale = aspectRatio != null && StringHelper.IndexOfIgnoreCase(aspectRatio, StringTable.Get(-301255345)) >= 0 ? Math.Max(scaleX, scaleY) : Math.Min(scaleX, scaleY);

                            fittedWidth = viewBoxWidth * scale;
                            fittedHeight = viewBoxHeight * scale;
                            fittedWidth = viewBoxWidth * scale;
                            fittedHeight = viewBoxHeight * scale;

                            double offsetX = 0, offsetY = 0;
                            if (aspectRatio != null)
                            {
                                if (StringHelper.IndexOfIgnoreCase(aspectRatio, StringTable.Get(-301266245)) >= 0)
                                {
                                    offsetX = (width - fittedWidth) / 2;
                                }
                                else if (StringHelper.IndexOfIgnoreCase(aspectRatio, StringTable.Get(-301266256)) >= 0)
                                {
                                    offsetX = width - fittedWidth;
                                }

                                if (StringHelper.IndexOfIgnoreCase(aspectRatio, StringTable.Get(-301266259)) >= 0)
                                {
                                    offsetY = (height - fittedHeight) / 2;
                                }
                                else if (StringHelper.IndexOfIgnoreCase(aspectRatio, StringTable.Get(-301266278)) >= 0)
                                {
                                    offsetY = height - fittedHeight;
                                }
                            }

                            // The viewBox origin is subtracted after scaling, so a viewBox
                            // starting at x 10 with scale 2 moves the picture 20 pixels left.
                            left += offsetX - viewBoxX * scale;
                            top += offsetY - viewBoxY * scale;
                        }
                    }
                }

                // The base64 text between the prefix and the closing quote is decoded;
                // FromBase64String throws a FormatException on invalid data before anything is
                // inserted.
                MemoryStream imageStream = new MemoryStream(System.Convert.FromBase64String(source.Substring(dataStart, dataEnd - dataStart)));

                // The stream is disposed in finally, so it is released even if adding the picture
                // fails.
                try
                {
                    int pictureIndex = currentSheet.GetPictures().Add(rowIndex, columnIndex, imageStream);

                    picture = currentSheet.Pictures[pictureIndex];

                    // A fitted size from the viewBox takes priority. Otherwise the parsed width or
                    // height is applied only when text for it was found, and if neither applies,
                    // the size set by Add is left as it is.
                    if (fittedWidth > 0)
                    {
                        picture.Width = (int)fittedWidth;
                    }
                    else if (!string.IsNullOrEmpty(widthText))
                    {
                        picture.Width = (int)width;
                    }

                    if (fittedHeight > 0)
                    {
                        picture.Height = (int)fittedHeight;
                    }
                    else if (!string.IsNullOrEmpty(heightText))
                    {
                        picture.Height = (int)height;
                    }

                    picture.Left = (int)left;
                    picture.Top = (int)top;
                }
                finally
                {
                    imageStream.Dispose();
                }
            }
        }
        else
        {
            // Without embedded data, the whole source is treated as SVG text, encoded as UTF-8 and
            // added at the current cell with zero offsets and -1 sizes.
            byte[] svgBytes = Encoding.UTF8.GetBytes(source);

            picture = currentSheet.GetShapes().AddSvg(rowIndex, 0, columnIndex, 0, -1, -1, svgBytes, null);
        }

        // Rows grow only for pictures more than 5 pixels taller than the standard row height and
        // under 400 pixels. For example, with a 20-pixel standard height, a 60-pixel picture sets
        // the row to 60, while a 500-pixel one leaves the row unchanged.
        if (picture != null && picture.Height > currentSheet.Cells.StandardHeightPixels + 5 && picture.Height < 400)
        {
            currentSheet.Cells.SetRowHeightPixel(rowIndex, picture.Height);
        }
    }
}
