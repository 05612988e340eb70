/*
 * Converts the presentational attributes of an element into properties on a CSS style declaration,
 * choosing a routine by the element's tag name. ProcessElement is the only public entry point: it
 * reads the tag, dispatches to one private Apply method, and each method reads attributes through
 * Accessors and writes them with SetProperty. Table cells also look up an enclosing table element
 * and combine its border, rules, border-colour and padding attributes with the cell's own position
 * among its siblings. The colour regex is a lazily built static shared by every instance;
 * ruleValues belongs to each instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

internal sealed class ElementConverter2 : AttributeProcessor
{
    /// <summary>
    /// Created on first use by GetColorRegex and then kept for every later call on any instance.
    /// </summary>
    private static Regex colorRegex;

    /// <summary>
    /// The five values that ApplyCellStyle branches on for the table rules attribute;
    /// ApplyTableStyle sets a property only when the attribute equals one of them exactly.
    /// </summary>
    private List<string> ruleValues = new List<string>(5)
    {
        StringDecoder2.GetString(1580467970),
        StringDecoder2.GetString(1580699529),
        StringDecoder2.GetString(1580674880),
        StringDecoder2.GetString(1580449770),
        StringDecoder2.GetString(1580449791)
    };

    /// <summary>
    /// Where an element sits among its element siblings; Only means it has no previous or next
    /// element sibling.
    /// </summary>
    private enum SiblingPosition
    {
        First,
        Last,
        Middle,
        Only
    }

    /// <summary>
    /// Builds the compiled regex once and returns the cached one afterwards, so each colour
    /// attribute reuses a single pattern.
    /// </summary>
    private static Regex GetColorRegex()
    {
        if (colorRegex == null)
        {
            colorRegex = new Regex(StringDecoder2.GetString(1580449778), RegexOptions.Compiled);
        }
        return colorRegex;
    }

    /// <summary>
    /// Unknown tags, and a null tag name, leave the style unchanged; tag comparison is exact and
    /// case-sensitive.
    /// </summary>
    public void ProcessElement(Element6 element, CssStyleDeclaration style)
    {
        string tagName = element.TagName;
        if (tagName == null)
            return;

        // The chain stops at the first matching tag, so each element gets at most one branch of
        // handling.
        if (tagName == StringDecoder2.GetString(1580449722))
            ApplyFrameStyle(element, style);
        else if (tagName == StringDecoder2.GetString(1580449353))
            ApplyContainerStyle(element, style);
        else if (tagName == StringDecoder2.GetString(1580449372))
            ApplyObjectStyle(element, style);
        else if (tagName == "A")
            ApplyAnchorStyle(element, style);
        else if (tagName == "P")
            ApplyAlignment(element, style);
        else if (tagName == StringDecoder2.GetString(1580449363))
            ApplyBodyStyle(element, style);
        else if (tagName == StringDecoder2.GetString(1580449380) || tagName == StringDecoder2.GetString(1580449401))
            ApplyFontStyle(element, style);
        else if (tagName == StringDecoder2.GetString(1580441842))
            ApplyAlignment(element, style);
        else if (tagName == StringDecoder2.GetString(1580449294))
            ApplyImageStyle(element, style);
        else if (tagName == StringDecoder2.GetString(1580449300) || tagName == StringDecoder2.GetString(1580449327))
            ApplyCellStyle((TableCellElement2)element, style);
        else if (tagName == StringDecoder2.GetString(1580449318))
        {
            // This tag takes the background colour, then the alignment value copied without
            // remapping, then vertical alignment.
            ApplyBackgroundColor(element, style);
            ApplyRawAlignment(element, style);
            ApplyVerticalAlignment(element, style);
        }
        else if (tagName == StringDecoder2.GetString(1580449337))
            ApplyRawAlignment(element, style);
        else if (tagName == StringDecoder2.GetString(1580442574))
            ApplyListStyle(element, style);
        else if (tagName == StringDecoder2.GetString(1580449280))
            ApplyTableStyle(element, style);
    }

    /// <summary>
    /// Checks the previous and next element siblings; an element with both falls through to Middle.
    /// </summary>
    private SiblingPosition GetSiblingPosition(Element6 element)
    {
        if (element.NextElementSibling != null && element.PreviousElementSibling == null)
        {
            return SiblingPosition.First;
        }
        if (element.NextElementSibling == null && element.PreviousElementSibling == null)
        {
            return SiblingPosition.Only;
        }
        if (element.NextElementSibling == null && element.PreviousElementSibling != null)
        {
            return SiblingPosition.Last;
        }
        return SiblingPosition.Middle;
    }

    /// <summary>
    /// Maps a known list type value to a list-style value; any other type value sets nothing.
    /// </summary>
    private void ApplyListStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey041))
        {
            string type = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey041);
            if (type == StringDecoder2.GetString(1580726572))
                style.SetProperty(StringDecoder2.GetString(1580725767), StringDecoder2.GetString(1580449328), null);
            else if (type == StringDecoder2.GetString(1580565531))
                style.SetProperty(StringDecoder2.GetString(1580725767), StringDecoder2.GetString(1580449478), null);
            else if (type == StringDecoder2.GetString(1580727373))
                style.SetProperty(StringDecoder2.GetString(1580725767), StringDecoder2.GetString(1580449488), null);
            else if (type == StringDecoder2.GetString(1580674416))
                style.SetProperty(StringDecoder2.GetString(1580725767), StringDecoder2.GetString(1580449506), null);
            else if (type == StringDecoder2.GetString(1580727643))
                style.SetProperty(StringDecoder2.GetString(1580725767), StringDecoder2.GetString(1580449420), null);
        }
        // Runs whether or not the type attribute exists, formatting Start minus one, so Start 3
        // writes 2 and Start 1 writes 0.
        style.SetProperty(StringDecoder2.GetString(1580449438), string.Format(StringDecoder2.GetString(1580449450), ((OrderedListElement)element).Start - 1), null);
    }

    /// <summary>
    /// Copies the attribute read with CatalogKey018 into the same property the table, cell, frame
    /// and container routines use for that key; an empty value is skipped.
    /// </summary>
    private void ApplyObjectStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey018))
        {
            string value = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey018);
            if (!string.IsNullOrEmpty(value))
            {
                style.SetProperty(StringDecoder2.GetString(1580725828), value, null);
            }
        }
    }

    /// <summary>
    /// The mere presence of the CatalogKey007 attribute sets two fixed properties; its value is
    /// never read.
    /// </summary>
    private void ApplyAnchorStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey007))
        {
            style.SetProperty(StringDecoder2.GetString(1580696711), StringDecoder2.GetString(1580718341), null);
            style.SetProperty(StringDecoder2.GetString(1580724676), StringDecoder2.GetString(1580697638), null);
        }
    }

    /// <summary>
    /// Handles colour, face and size in that order; each is independent and an empty value skips
    /// only its own property.
    /// </summary>
    private void ApplyFontStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey026))
        {
            string color = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey026);
            if (!string.IsNullOrEmpty(color))
            {
                // When the regex matches, the colour becomes a fixed prefix plus only the matched
                // text; otherwise the raw attribute value is written unchanged.
                Match match = GetColorRegex().Match(color);
                if (match.Success)
                {
                    color = StringDecoder2.GetString(1580711850) + match.Value;
                }
                style.SetProperty(StringDecoder2.GetString(1580696711), color, null);
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey028))
        {
            string face = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey028);
            if (!string.IsNullOrEmpty(face))
            {
                // The face goes through the font catalog reached from the owner document's session
                // render state, and nothing is written if it normalizes to an empty name.
                string fontName = ((IFontCatalog2)((DocumentSession2)element.OwnerDocument.Context).GetRenderState()).NormalizeName(face);
                if (!string.IsNullOrEmpty(fontName))
                {
                    style.SetProperty(StringDecoder2.GetString(1580726158), fontName, null);
                }
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey027))
        {
            string size = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey027);
            if (!string.IsNullOrEmpty(size))
            {
                style.SetProperty(StringDecoder2.GetString(1580726268), size, null);
            }
        }
    }

    /// <summary>
    /// Writes table-level properties: width, border, rules, background, border colour, alignment
    /// and padding, in that order.
    /// </summary>
    private void ApplyTableStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey018))
        {
            string width = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey018);
            if (!string.IsNullOrEmpty(width))
            {
                style.SetProperty(StringDecoder2.GetString(1580725828), width, null);
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey058))
        {
            string border = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey058);
            if (!string.IsNullOrEmpty(border))
            {
                int borderWidth;
                // A border that is not an integer counts as 1, so "2" gives 2 plus the suffix and
                // "thick" gives 1 plus the suffix.
                if (!int.TryParse(border, out borderWidth))
                {
                    borderWidth = 1;
                }
                border = borderWidth.ToString() + StringDecoder2.GetString(1580723008);
                style.SetProperty(StringDecoder2.GetString(1580726108), border, null);
                style.SetProperty(StringDecoder2.GetString(1580725427), StringDecoder2.GetString(1580722426), null);
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey097))
        {
            string rules = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey097);
            if (!string.IsNullOrEmpty(rules))
            {
                // Only the rules values also handled by ApplyCellStyle add the table-level
                // property.
                if (ruleValues.Contains(rules))
                {
                    style.SetProperty(StringDecoder2.GetString(1580725400), StringDecoder2.GetString(1580679383), null);
                }
            }
        }
        // Applied between rules and border colour, so background handling matches the shared
        // helper used by body, cell and the other tags.
        ApplyBackgroundColor(element, style);
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey108))
        {
            string borderColor = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey108);
            if (!string.IsNullOrEmpty(borderColor))
            {
                Match match = GetColorRegex().Match(borderColor);
                if (match.Success)
                {
                    borderColor = StringDecoder2.GetString(1580711850) + match.Value;
                }
                style.SetProperty(StringDecoder2.GetString(1580725414), borderColor, null);
                style.SetProperty(StringDecoder2.GetString(1580725427), StringDecoder2.GetString(1580722376), null);
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey023))
        {
            string align = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey023);
            if (!string.IsNullOrEmpty(align))
            {
                // Alignment is lowercased and trimmed here, unlike ApplyAlignment, which only
                // lowercases.
                align = align.ToLower().Trim();
                if (align == StringDecoder2.GetString(1580718322))
                {
                    // One alignment value maps to a fixed property pair regardless of where the
                    // table sits.
                    style.SetProperty(StringDecoder2.GetString(1580725805), StringDecoder2.GetString(1580449462), null);
                }
                else
                {
                    // The other values are applied only when the table is not the only element
                    // child of a table cell.
                    TableCellElement2 parentCell = element.ParentNode as TableCellElement2;
                    if (parentCell == null || parentCell.ChildElementCount > 1)
                    {
                        // The placement property is also skipped for a table element whose first
                        // child has context key ActionKey085; after that only two alignment values
                        // are copied through and any other value writes nothing.
                        if (!(element is HtmlTableElement) || element.FirstElementChild == null || !Accessors.GetContextValue(element.FirstElementChild).Key.Equals(Config2.ActionKeys.ActionKey085))
                        {
                            if (align == StringDecoder2.GetString(1580725851))
                            {
                                style.SetProperty(StringDecoder2.GetString(1580695505), StringDecoder2.GetString(1580725851), null);
                            }
                            else if (align == StringDecoder2.GetString(1580719903))
                            {
                                style.SetProperty(StringDecoder2.GetString(1580695505), StringDecoder2.GetString(1580719903), null);
                            }
                        }
                    }
                }
            }
        }
        // Reads CatalogKey099 onto the table itself; ApplyCellStyle reads a different key,
        // CatalogKey100, for cells.
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey099))
        {
            string padding = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey099);
            if (!string.IsNullOrEmpty(padding))
            {
                style.SetProperty(StringDecoder2.GetString(1580679308), padding, null);
            }
        }
    }

    /// <summary>
    /// Combines attributes of the enclosing table with the cell's own attributes; when no table
    /// ancestor is found within three levels, only the cell's own alignment, width, CatalogKey092
    /// and background are applied.
    /// </summary>
    private void ApplyCellStyle(TableCellElement2 cell, CssStyleDeclaration style)
    {
        // Looks up to three parents above the cell for the same tag that routes to
        // ApplyTableStyle, so at most two elements may lie between them.
        Element6 table = FindAncestor(cell, StringDecoder2.GetString(1580449280), 3);
        if (table != null)
        {
            if (Accessors.HasAttributeNode(table, Config2.CatalogKeys.CatalogKey058))
            {
                string border = Accessors.GetAttribute(table, Config2.CatalogKeys.CatalogKey058);
                if (!string.IsNullOrEmpty(border))
                {
                    int borderWidth;
                    if (!int.TryParse(border, out borderWidth))
                    {
                        borderWidth = 1;
                    }
                    // A zero width, for example border "0", writes one fixed pair; any other
                    // width, including an unparsable value taken as 1, writes the other pair.
                    if (borderWidth == 0)
                    {
                        style.SetProperty(StringDecoder2.GetString(1580726108), StringDecoder2.GetString(1580706923), null);
                        style.SetProperty(StringDecoder2.GetString(1580725427), StringDecoder2.GetString(1580699529), null);
                    }
                    else
                    {
                        style.SetProperty(StringDecoder2.GetString(1580726108), StringDecoder2.GetString(1580448071), null);
                        style.SetProperty(StringDecoder2.GetString(1580725427), StringDecoder2.GetString(1580722406), null);
                    }
                }
            }
            if (Accessors.HasAttributeNode(table, Config2.CatalogKeys.CatalogKey097))
            {
                string rules = Accessors.GetAttribute(table, Config2.CatalogKeys.CatalogKey097);
                // Both sides start from the same default width and style, so a rules value
                // matching no branch still writes these defaults through the switches below.
                string rowWidth = StringDecoder2.GetString(1580706923);
                string columnWidth = StringDecoder2.GetString(1580706923);
                string rowStyle = StringDecoder2.GetString(1580699529);
                string columnStyle = StringDecoder2.GetString(1580699529);
                if (!string.IsNullOrEmpty(rules))
                {
                    // Cell position picks the left or right sides written and row position picks
                    // the top or bottom ones; an Only position writes neither.
                    SiblingPosition cellPosition = GetSiblingPosition(cell);
                    SiblingPosition rowPosition = GetSiblingPosition(cell.ParentElement);
                    // Each branch fixes the row and column width and style; the group branch also
                    // replaces the cell position based on column groups.
                    if (rules == StringDecoder2.GetString(1580449770))
                    {
                        rowWidth = StringDecoder2.GetString(1580726572);
                        rowStyle = StringDecoder2.GetString(1580722406);
                        columnWidth = StringDecoder2.GetString(1580706923);
                        columnStyle = StringDecoder2.GetString(1580699529);
                    }
                    else if (rules == StringDecoder2.GetString(1580674880))
                    {
                        columnWidth = StringDecoder2.GetString(1580726572);
                        columnStyle = StringDecoder2.GetString(1580722406);
                        rowWidth = StringDecoder2.GetString(1580706923);
                        rowStyle = StringDecoder2.GetString(1580699529);
                    }
                    else if (rules == StringDecoder2.GetString(1580449791))
                    {
                        // For example a cell with CellIndex 2 and ColSpan 1 spans columns 2 to 2;
                        // with two column groups of span 2, the first covers 0–1 and is passed,
                        // and the second covers 2–3, so startsGroup is set and the loop stops
                        // because 2 < 3.
                        bool startsGroup = false;
                        bool endsGroup = false;
                        int groupStart = 0;
                        int firstColumn = cell.CellIndex;
                        int lastColumn = firstColumn + cell.ColSpan - 1;
                        // Column groups are the table's direct children whose context key equals
                        // ActionKey082, taken in document order.
                        IEnumerable<HtmlTableColumnElement> columns = ((IEnumerable<Element6>)table.Children)
                            .Where(child => Accessors.GetContextValue(child).Key.Equals(Config2.ActionKeys.ActionKey082))
                            .Select(child => (HtmlTableColumnElement)child);
                        foreach (HtmlTableColumnElement column in columns)
                        {
                            // A group covers columns groupStart through groupStart plus Span minus
                            // 1; the loop ends once the cell's last column reaches or falls inside
                            // the current group.
                            int groupEnd = groupStart + column.Span - 1;
                            if (firstColumn == groupStart)
                            {
                                startsGroup = true;
                            }
                            if (lastColumn == groupEnd)
                            {
                                endsGroup = true;
                                break;
                            }
                            if (lastColumn < groupEnd)
                            {
                                break;
                            }
                            groupStart = groupEnd + 1;
                        }
                        // A cell that both starts and ends a group becomes Middle so both vertical
                        // sides get the group rule, a start becomes First and an end becomes Last;
                        // in every case rows keep their defaults.
                        if (startsGroup)
                        {
                            columnWidth = StringDecoder2.GetString(1580726572);
                            columnStyle = StringDecoder2.GetString(1580722406);
                            cellPosition = endsGroup ? SiblingPosition.Middle : SiblingPosition.First;
                        }
                        else if (endsGroup)
                        {
                            columnWidth = StringDecoder2.GetString(1580726572);
                            columnStyle = StringDecoder2.GetString(1580722406);
                            cellPosition = SiblingPosition.Last;
                        }
                    }
                    else if (rules == StringDecoder2.GetString(1580699529))
                    {
                        rowWidth = columnWidth = StringDecoder2.GetString(1580706923);
                        rowStyle = columnStyle = StringDecoder2.GetString(1580699529);
                    }
                    else if (rules == StringDecoder2.GetString(1580467970))
                    {
                        rowWidth = columnWidth = StringDecoder2.GetString(1580726572);
                        rowStyle = columnStyle = StringDecoder2.GetString(1580722406);
                    }

                    // First and Last each write one side of the pair; Middle writes both.
                    switch (cellPosition)
                    {
                        case SiblingPosition.First:
                            style.SetProperty(StringDecoder2.GetString(1580692217), columnWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692386), columnStyle, null);
                            break;
                        case SiblingPosition.Last:
                            style.SetProperty(StringDecoder2.GetString(1580692177), columnWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692378), columnStyle, null);
                            break;
                        case SiblingPosition.Middle:
                            style.SetProperty(StringDecoder2.GetString(1580692177), columnWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692378), columnStyle, null);
                            style.SetProperty(StringDecoder2.GetString(1580692217), columnWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692386), columnStyle, null);
                            break;
                    }
                    // The row's own sibling position among rows chooses which horizontal edges
                    // this cell receives.
                    switch (rowPosition)
                    {
                        case SiblingPosition.First:
                            style.SetProperty(StringDecoder2.GetString(1580692006), rowWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692459), rowStyle, null);
                            break;
                        case SiblingPosition.Last:
                            style.SetProperty(StringDecoder2.GetString(1580692139), rowWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692076), rowStyle, null);
                            break;
                        case SiblingPosition.Middle:
                            style.SetProperty(StringDecoder2.GetString(1580692006), rowWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692459), rowStyle, null);
                            style.SetProperty(StringDecoder2.GetString(1580692139), rowWidth, null);
                            style.SetProperty(StringDecoder2.GetString(1580692076), rowStyle, null);
                            break;
                    }
                }
            }
            // The table's border colour is normalized with the colour regex and copied onto each
            // cell together with a fixed style value.
            if (Accessors.HasAttributeNode(table, Config2.CatalogKeys.CatalogKey108))
            {
                string borderColor = Accessors.GetAttribute(table, Config2.CatalogKeys.CatalogKey108);
                if (!string.IsNullOrEmpty(borderColor))
                {
                    Match match = GetColorRegex().Match(borderColor);
                    if (match.Success)
                    {
                        borderColor = StringDecoder2.GetString(1580711850) + match.Value;
                    }
                    style.SetProperty(StringDecoder2.GetString(1580725414), borderColor, null);
                    style.SetProperty(StringDecoder2.GetString(1580725427), StringDecoder2.GetString(1580722376), null);
                }
            }
            if (Accessors.HasAttributeNode(table, Config2.CatalogKeys.CatalogKey100))
            {
                string padding = Accessors.GetAttribute(table, Config2.CatalogKeys.CatalogKey100);
                if (!string.IsNullOrEmpty(padding))
                {
                    style.SetProperty(StringDecoder2.GetString(1580725941), padding, null);
                }
            }
        }
        // Cell alignment runs after all table-derived properties, so it is written last among the
        // properties it shares with them.
        ApplyAlignment(cell, style);
        ApplyVerticalAlignment(cell, style);
        if (Accessors.HasAttributeNode(cell, Config2.CatalogKeys.CatalogKey018))
        {
            string width = Accessors.GetAttribute(cell, Config2.CatalogKeys.CatalogKey018);
            if (!string.IsNullOrEmpty(width))
            {
                style.SetProperty(StringDecoder2.GetString(1580725828), width, null);
            }
        }
        // The presence of the CatalogKey092 attribute sets a fixed property; its value is ignored.
        if (Accessors.HasAttributeNode(cell, Config2.CatalogKeys.CatalogKey092))
        {
            style.SetProperty(StringDecoder2.GetString(1580724648), StringDecoder2.GetString(1580698672), null);
        }
        ApplyBackgroundColor(cell, style);
    }

    /// <summary>
    /// Copies width and, for one specific attribute value, writes a fixed property pair.
    /// </summary>
    private void ApplyFrameStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey018))
        {
            string width = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey018);
            if (!string.IsNullOrEmpty(width))
            {
                style.SetProperty(StringDecoder2.GetString(1580725828), width, null);
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey044))
        {
            string value = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey044);
            // The value must equal one string exactly or match another ignoring case; any other
            // value writes nothing.
            if (value == StringDecoder2.GetString(1580706923) || value.Equals(StringDecoder2.GetString(1580631622), System.StringComparison.OrdinalIgnoreCase))
            {
                style.SetProperty(StringDecoder2.GetString(1580693832), StringDecoder2.GetString(1580699529), null);
            }
        }
    }

    /// <summary>
    /// Copies the attribute read with CatalogKey095 through without changing it; empty values are
    /// skipped.
    /// </summary>
    private void ApplyVerticalAlignment(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey095))
        {
            string value = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey095);
            if (!string.IsNullOrEmpty(value))
            {
                style.SetProperty(StringDecoder2.GetString(1580724734), value, null);
            }
        }
    }

    private void ApplyAlignment(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey023))
        {
            string align = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey023);
            if (!string.IsNullOrEmpty(align))
            {
                // Three lowercased values are remapped to fixed replacements; any other value is
                // written lowercased as given.
                align = align.ToLower();
                if (align == StringDecoder2.GetString(1580718322))
                {
                    align = StringDecoder2.GetString(1580448089);
                }
                else if (align == StringDecoder2.GetString(1580725851))
                {
                    align = StringDecoder2.GetString(1580448100);
                }
                else if (align == StringDecoder2.GetString(1580719903))
                {
                    align = StringDecoder2.GetString(1580448113);
                }
                style.SetProperty(StringDecoder2.GetString(1580724533), align, null);
            }
        }
    }

    /// <summary>
    /// Copies the alignment attribute as given, with no case change or remapping, into the same
    /// property ApplyAlignment writes.
    /// </summary>
    private void ApplyRawAlignment(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey023))
        {
            string align = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey023);
            if (!string.IsNullOrEmpty(align))
            {
                style.SetProperty(StringDecoder2.GetString(1580724533), align, null);
            }
        }
    }

    /// <summary>
    /// Copies only the width attribute; an empty value writes nothing.
    /// </summary>
    private void ApplyContainerStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey018))
        {
            string width = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey018);
            if (!string.IsNullOrEmpty(width))
            {
                style.SetProperty(StringDecoder2.GetString(1580725828), width, null);
            }
        }
    }

    /// <summary>
    /// Writes the alignment value into the same placement property ApplyTableStyle uses, without
    /// normalizing it.
    /// </summary>
    private void ApplyImageStyle(Element6 element, CssStyleDeclaration style)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey023))
        {
            string align = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey023);
            if (!string.IsNullOrEmpty(align))
            {
                style.SetProperty(StringDecoder2.GetString(1580695505), align, null);
            }
        }
    }

    /// <summary>
    /// Applies background colour first, then the text colour normalized like other colours, then
    /// the background attribute formatted into a template.
    /// </summary>
    private void ApplyBodyStyle(Element6 element, CssStyleDeclaration style)
    {
        ApplyBackgroundColor(element, style);
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey033))
        {
            string color = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey033);
            if (!string.IsNullOrEmpty(color))
            {
                Match match = GetColorRegex().Match(color);
                if (match.Success)
                {
                    color = StringDecoder2.GetString(1580711850) + match.Value;
                }
                style.SetProperty(StringDecoder2.GetString(1580696711), color, null);
            }
        }
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey030))
        {
            string background = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey030);
            if (!string.IsNullOrEmpty(background))
            {
                style.SetProperty(StringDecoder2.GetString(1580725491), string.Format(StringDecoder2.GetString(1580448029), background), null);
            }
        }
    }

    /// <summary>
    /// Walks up at most maxDepth parents and returns the first whose tag equals tagName exactly, or
    /// null.
    /// </summary>
    private static Element6 FindAncestor(Element6 element, string tagName, int maxDepth)
    {
        Element6 current = element;
        for (; maxDepth > 0; maxDepth--)
        {
            // Stops at a missing parent or any node that is not an element, node type 1, such as
            // the document node.
            if (current.ParentNode == null || current.ParentNode.NodeType != 1)
            {
                break;
            }
            current = (Element6)current.ParentNode;
            if (string.Equals(current.TagName, tagName))
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// Used by several tags; an absent or empty attribute leaves the style unchanged.
    /// </summary>
    private static void ApplyBackgroundColor(Element6 element, CssStyleDeclaration style)
    {
        if (!Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey031))
        {
            return;
        }
        string color = Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey031);
        if (string.IsNullOrEmpty(color))
        {
            return;
        }
        // Same rule as other colours: a match becomes a fixed prefix plus only the matched text,
        // and no match keeps the value as read.
        Match match = GetColorRegex().Match(color);
        if (match.Success)
        {
            color = StringDecoder2.GetString(1580711850) + match.Value;
        }
        style.SetProperty(StringDecoder2.GetString(1580725482), color, null);
    }
}
