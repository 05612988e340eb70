/*
 * Reads a chart sheet's XML from a token reader into a worksheet that the constructor turns into a
 * chart sheet holding one chart. ReadChartSheet checks the root element, then walks its children
 * and hands each recognized one to a reader that must consume the whole element, end included, so
 * the dispatch loop can advance; anything else is skipped. Margins, page setup and header/footer
 * text go into that chart's page setup, view flags go onto the worksheet, and each custom view
 * gets its own page setup. Relationship ids for drawings, the picture and printer settings are
 * only stored in the shared sheet context, not resolved here.
 */
using System;

internal sealed class ChartSheetReader
{
    [FieldFlag]
    private WorkbookLoadContext context;
    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;
    /// <summary>
    /// Target worksheet, taken from the sheet context; the constructor adds the chart and sets the
    /// sheet type on it.
    /// </summary>
    [FieldFlag]
    private SheetContext3 sheetContext;
    /// <summary>
    /// Shared per-sheet state; readers write relationship ids here for use outside this class.
    /// </summary>
    [FieldFlag]
    private Aspose.Cells.PageSetup pageSetup;
    /// <summary>
    /// The page setup of the chart created in the constructor, not the worksheet's own; every
    /// top-level margin, setup and header/footer element is written here.
    /// </summary>
    private AutoFilterEntry currentView;

    /// <summary>
    /// Hand-off from ReadCustomSheetView to ReadSheetViewExtension, which reads this field instead
    /// of taking a parameter. It stays null until the first custom view whose children include the
    /// extension list.
    /// </summary>
    internal ChartSheetReader(WorkbookLoadContext c, SheetContext3 e)
    {
        this.context = c;
        this.sheetContext = e;
        this.worksheet = e.Worksheet;
        // The chart must be added before Charts[0] is read two lines below, or that index has
        // nothing to return.
        this.worksheet.Charts.AddChart(new Aspose.Cells.Charts.Chart(this.worksheet));
        this.worksheet.Type = Aspose.Cells.SheetType.Chart;
        this.pageSetup = this.worksheet.Charts[0].PageSetup;
    }

    [BoolFlag(true)]
    internal void ReadChartSheet(XmlTokenReader c)
    {
        // Throws before any reading if the first content node is not the expected root element.
        this.ValidateRoot(c);
        // An empty root leaves the worksheet as the constructor set it up.
        if (c.IsEmptyElement())
        {
            return;
        }
        c.Read();
        // Each branch must leave the reader past the current child, or this loop would see the
        // same node again and never end.
        while (c.GetNodeType() != NodeKind2.EndElement)
        {
            c.MoveToContent();
            // Text, whitespace or other non-element nodes between children are consumed and
            // ignored.
            if (c.GetNodeType() != NodeKind2.Element)
            {
                c.SkipElementContent();
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301121643))
            {
                this.ReadSheetViews(c);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301121666))
            {
                this.ReadSheetProperties(c);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301122675))
            {
                // Static readers get the chart's page setup so the same code can also fill a
                // custom view's page setup.
                ReadPageMargins(c, this.pageSetup);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301122573))
            {
                ReadPageSetup(c, this.pageSetup, this.sheetContext);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301123250))
            {
                ReadHeaderFooter(c, this.pageSetup);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301122752))
            {
                this.ReadDrawing(c);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301432212))
            {
                this.ReadLegacyDrawing(c);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301143700))
            {
                // Protection is read by a helper outside this class straight into the worksheet's
                // protection object.
                SheetLoader3.ReadSheetProtection(c, this.worksheet.GetProtection());
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301123426))
            {
                this.ReadLegacyDrawingHeaderFooter(c);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301123448))
            {
                this.ReadCustomSheetViews(c);
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301123404))
            {
                this.ReadPicture(c);
            }
            else
            {
                c.SkipElementContent();
            }
        }
    }

    private void ReadPicture(XmlTokenReader c)
    {
        // The attribute value is stored before it is checked, so on failure the context field is
        // left null.
        this.sheetContext.PictureRelationId = c.GetAttributeValue(StringTable.GetString(-301379500), null);
        // The element is consumed before the check so the reader position is correct even though
        // an exception follows.
        c.SkipElementContent();
        if (this.sheetContext.PictureRelationId == null)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301140863));
        }
    }

    private void ReadCustomSheetViews(XmlTokenReader c)
    {
        // An empty container adds no custom views.
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
            return;
        }
        c.Read();
        // AdvanceToStart drives the loop: it positions on the next child start and returns false
        // at the container's end.
        while (DocumentHelpers.AdvanceToStart(c))
        {
            if (c.GetQualifiedName() == StringTable.GetString(-301123343))
            {
                this.ReadCustomSheetView(c);
            }
            else
            {
                c.SkipElementContent();
            }
        }
    }

    private void ReadCustomSheetView(XmlTokenReader c)
    {
        // The entry is added to the worksheet's custom views before any attribute is parsed, so a
        // parse error further down still leaves a partly filled view in the collection.
        AutoFilterEntry e = new AutoFilterEntry(this.worksheet);
        this.worksheet.GetCustomViews().Add(e);
        if (c.HasAttributes())
        {
            while (c.MoveToNextAttribute())
            {
                string g = c.GetQualifiedName();
                // Attributes without a qualified name are ignored.
                if (g == null)
                {
                    continue;
                }
                if (g == StringTable.GetString(-301123371))
                {
                    e.Guid = c.ReadValueGuid();
                }
                else if (g == StringTable.GetString(-301123268))
                {
                    string value = c.GetValue();
                    // Only two values change the view type; any other value keeps whatever the new
                    // entry starts with.
                    if (value == StringTable.GetString(-301140776))
                    {
                        e.SetViewType(Aspose.Cells.ViewType.PageLayoutView);
                    }
                    else if (value == StringTable.GetString(-301121739))
                    {
                        e.SetViewType(Aspose.Cells.ViewType.PageBreakPreview);
                    }
                }
                else if (g == StringTable.GetString(-301123390))
                {
                    e.SetFilterUnique(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123520))
                {
                    e.SetShowFormulas(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123529))
                {
                    // The attribute's meaning is the reverse of IsPercentScale, so true here turns
                    // percent scaling off and an absent or unreadable value (default false) turns
                    // it on.
                    e.GetPageSetup().IsPercentScale = !c.ReadValueBool(false);
                }
                else if (g == StringTable.GetString(-301123475))
                {
                    e.SetPrintArea(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123085))
                {
                    e.SetShowRuler(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123287))
                {
                    e.SetShowZeros(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123545))
                {
                    e.SetHiddenColumns(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123147))
                {
                    e.SetShowGridLines(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123573))
                {
                    e.SetHiddenRows(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123188))
                {
                    e.SetShowRowColumnHeaders(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123462))
                {
                    e.SetOutlineSymbols(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123491))
                {
                    e.SetShowAutoFilter(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123175))
                {
                    e.SetShowPageBreaks(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301305047))
                {
                    // The 100 is the value ReadValueInt falls back on; unlike page setup zoom, no
                    // range check is applied here.
                    e.SetScale(c.ReadValueInt(100));
                }
                else if (g == StringTable.GetString(-301123118))
                {
                    string value = c.GetValue();
                    // Only two visibility values are mapped; others leave the entry's visibility
                    // unchanged.
                    if (value == StringTable.GetString(-301208464))
                    {
                        e.SetVisibility(Aspose.Cells.VisibilityType.Hidden);
                    }
                    else if (value == StringTable.GetString(-301123101))
                    {
                        e.SetVisibility(Aspose.Cells.VisibilityType.VeryHidden);
                    }
                }
                else if (g == StringTable.GetString(-301123365))
                {
                    e.SetColorId(c.ReadValueInt(0));
                }
                else if (g == StringTable.GetString(-301333727))
                {
                    e.SetFilter(c.ReadValueBool(false));
                }
                else if (g == StringTable.GetString(-301123122))
                {
                    int num;
                    int num2;
                    // The cell reference becomes zero-based indices, for example "C5" gives row 4
                    // and column 2, which become the view's top row and left column.
                    Aspose.Cells.CellsHelper.CellNameToIndex(c.GetValue(), out num, out num2);
                    e.SetTopRow(num);
                    e.SetLeftColumn(num2);
                }
            }
            // Returns from the attribute list to the element itself so IsEmptyElement and Read
            // below act on the element.
            c.ResetToRoot();
        }
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
            return;
        }
        c.Read();
        while (DocumentHelpers.AdvanceToStart(c))
        {
            string str2 = c.GetQualifiedName();
            if (str2 == StringTable.GetString(-301123250))
            {
                ReadHeaderFooter(c, e.GetPageSetup());
            }
            else if (str2 == StringTable.GetString(-301122675))
            {
                // Margins found inside a custom view are written to the view's own page setup,
                // like the header/footer and page setup branches beside it.
                ReadPageMargins(c, e.GetPageSetup());
            }
            else if (str2 == StringTable.GetString(-301122573))
            {
                ReadPageSetup(c, e.GetPageSetup(), this.sheetContext);
            }
            else if (str2 == StringTable.GetString(-301125070))
            {
                // Must be set before the call because ReadSheetViewExtension writes through this
                // field rather than a parameter.
                this.currentView = e;
                this.ReadSheetViewExtensions(c);
            }
            else
            {
                c.SkipElementContent();
            }
        }
    }

    internal void ReadSheetViewExtensions(XmlTokenReader c)
    {
        // An empty extension list changes nothing on the current view.
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
            return;
        }
        c.Read();
        while (DocumentHelpers.AdvanceToStart(c))
        {
            if (c.GetQualifiedName() == StringTable.GetString(-301125075))
            {
                this.ReadSheetViewExtension(c);
            }
            else
            {
                c.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Precondition: currentView must already be set, otherwise the assignment below fails on null.
    /// </summary>
    internal void ReadSheetViewExtension(XmlTokenReader c)
    {
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
            return;
        }
        c.GetAttributeValue(StringTable.GetString(-301081109), null);
        c.Read();
        while (DocumentHelpers.AdvanceToStart(c))
        {
            if (c.GetQualifiedName() == StringTable.GetString(-301140785))
            {
                // The attribute defaults to true, so a matching child without it enables the
                // setting.
                this.currentView.ExtensionSettings.Enabled = c.GetAttributeBool(StringTable.GetString(-301208570), null, true);
                c.SkipElementContent();
            }
            else
            {
                c.SkipElementContent();
            }
        }
    }

    [BoolFlag(true)]
    private void ReadLegacyDrawingHeaderFooter(XmlTokenReader c)
    {
        // Same pattern as ReadPicture: store the id, consume the element, then throw if the
        // attribute was missing.
        this.sheetContext.LegacyDrawingHeaderFooterRelationId = c.GetAttributeValue(StringTable.GetString(-301379500), null);
        c.SkipElementContent();
        if (this.sheetContext.LegacyDrawingHeaderFooterRelationId == null)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301140960));
        }
    }

    [BoolFlag(true)]
    private void ReadLegacyDrawing(XmlTokenReader c)
    {
        this.sheetContext.LegacyDrawingRelationId = c.GetAttributeValue(StringTable.GetString(-301379500), null);
        c.SkipElementContent();
        if (this.sheetContext.LegacyDrawingRelationId == null)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301140987));
        }
    }

    [BoolFlag(true)]
    private void ReadSheetProperties(XmlTokenReader c)
    {
        // Assigned unconditionally, so a missing attribute sets the published text to null.
        this.worksheet.SheetProperties.PublishedText = c.GetAttributeValue(StringTable.GetString(-301121703), null);
        string str = c.GetAttributeValue(StringTable.GetString(-301121688), null);
        // The code name is only replaced when the attribute exists, keeping any earlier value
        // otherwise.
        if (str != null)
        {
            this.worksheet.CodeNameValue = str;
        }
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
        }
        else
        {
            c.Read();
            // Unlike the top-level loop there is no node-type check here; MoveToContent is relied
            // on to land on an element or the end tag.
            while (c.GetNodeType() != NodeKind2.EndElement)
            {
                c.MoveToContent();
                if (c.GetQualifiedName() == StringTable.GetString(-301121666))
                {
                    c.Read();
                    while (c.GetNodeType() != NodeKind2.EndElement)
                    {
                        c.MoveToContent();
                        if (c.GetQualifiedName() == StringTable.GetString(-301121719))
                        {
                            // The fallback is the negation of the current value, so a missing
                            // attribute leaves IsPercentScale as it was: true gives fallback
                            // false, negated back to true.
                            this.pageSetup.IsPercentScale = !c.GetAttributeBool(StringTable.GetString(-301123529), null, !this.pageSetup.IsPercentScale);
                            c.SkipElementContent();
                            continue;
                        }
                        c.SkipElementContent();
                    }
                    // Consumes the nested element's end tag, which the inner loop stops on but
                    // does not read past.
                    c.SkipNode();
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301122369))
                {
                    // ReadColor is expected to consume the color element, as every branch in this
                    // loop must.
                    this.worksheet.TabColorValue = StylesReader.ReadColor(c);
                }
                else
                {
                    c.SkipElementContent();
                }
            }
            // Consumes the properties element's own end tag.
            c.SkipNode();
        }
    }

    [BoolFlag(true)]
    private void ReadDrawing(XmlTokenReader c)
    {
        // No null check here, unlike the other relationship readers, so a missing id just leaves
        // the context field null.
        this.sheetContext.DrawingRelationId = c.GetAttributeValue(StringTable.GetString(-301379500), null);
        c.SkipElementContent();
    }

    [BoolFlag(true)]
    internal static void ReadHeaderFooter(XmlTokenReader c, Aspose.Cells.PageSetup e)
    {
        // An empty element leaves all header and footer sections unchanged.
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
            return;
        }
        c.Read();
        while (c.GetNodeType() != NodeKind2.EndElement)
        {
            c.MoveToContent();
            if (c.GetNodeType() != NodeKind2.Element)
            {
                c.SkipElementContent();
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301121819))
            {
                // Splits into left, center and right sections; only sections that actually have
                // text are written, so an absent section keeps its earlier value.
                string[] headers = SplitHeaderFooter(c.ReadElementText());
                for (int i = 0; i < 3; i++)
                {
                    if (headers[i] != null)
                    {
                        e.SetHeader(i, headers[i]);
                    }
                }
            }
            else if (c.GetQualifiedName() == StringTable.GetString(-301121835))
            {
                string[] footers = SplitHeaderFooter(c.ReadElementText());
                for (int j = 0; j < 3; j++)
                {
                    if (footers[j] != null)
                    {
                        e.SetFooter(j, footers[j]);
                    }
                }
            }
            else
            {
                c.SkipElementContent();
            }
        }
        // Consumes the end tag that stopped the loop.
        c.SkipNode();
    }

    /// <summary>
    /// Splits header or footer text on the &amp;L, &amp;C and &amp;R codes (either case) into an
    /// array indexed left 0, center 1, right 2, leaving sections without text null. Text before any
    /// code goes to the center, so "Title" yields [null, "Title", null]. For
    /// "&amp;LLeft&amp;RRight": at i=0 nothing precedes the code, the index becomes 0 and the start
    /// becomes 2; at i=6 "Left" goes to [0] and the index becomes 2; after the loop "Right" goes to
    /// [2].
    /// </summary>
    private static string[] SplitHeaderFooter(string c)
    {
        string[] strArray = new string[3];
        int index = 1;
        int num2 = 0;
        for (int i = 0; i < c.Length; i++)
        {
            // A trailing '&' with nothing after it is kept as ordinary text.
            if ((c[i] == '&') && ((i + 1) < c.Length))
            {
                int nextIndex;
                switch (c[i + 1])
                {
                    case 'L':
                    case 'l':
                        nextIndex = 0;
                        break;

                    case 'C':
                    case 'c':
                        nextIndex = 1;
                        break;

                    case 'R':
                    case 'r':
                        nextIndex = 2;
                        break;

                    default:
                        // Any other code, such as a page number field, is left in the current
                        // section's text; this continue moves on to the next character.
                        continue;
                }
                // Empty text between two codes is not stored, so that section stays null. A
                // section named twice keeps only its last text: "&LA&LB" ends with [0] = "B".
                if ((i - num2) > 0)
                {
                    strArray[index] = c.Substring(num2, i - num2);
                }
                index = nextIndex;
                // The start moves past the two code characters.
                num2 = i + 2;
            }
        }
        // Whatever follows the last code goes to the section that code selected.
        if (num2 < c.Length)
        {
            strArray[index] = c.Substring(num2);
        }
        return strArray;
    }

    [BoolFlag(true)]
    internal static void ReadPageSetup(XmlTokenReader c, Aspose.Cells.PageSetup e, SheetContext3 g)
    {
        // Without attributes nothing is reset, so PrintQuality keeps its earlier value.
        if (!c.HasAttributes())
        {
            c.SkipElementContent();
        }
        else
        {
            // Print quality is reset to 600 first so that, when an element has attributes but no
            // quality attribute, the result is 600 and not a leftover value.
            SetDefaultPrintQuality(e);
            while (c.MoveToNextAttribute())
            {
                string str = c.GetQualifiedName();
                if (str == StringTable.GetString(-301122772))
                {
                    e.BlackAndWhite = c.ReadValueBool(false);
                }
                else if (str == StringTable.GetString(-301123303))
                {
                    e.PrintComments = EnumStringConverter.ToPrintCommentsType(c.GetValue());
                }
                else if (str == StringTable.GetString(-301122800))
                {
                    e.PrintDraft = c.ReadValueBool(false);
                }
                else if (str == StringTable.GetString(-301123314))
                {
                    e.PrintErrors = EnumStringConverter.ToPrintErrorsType(c.GetValue());
                }
                else if (str == StringTable.GetString(-301122605))
                {
                    e.FirstPageNumber = c.ReadValueInt(0);
                }
                else if (str == StringTable.GetString(-301123207))
                {
                    e.FitToPagesTall = c.ReadValueInt(0);
                }
                else if (str == StringTable.GetString(-301123217))
                {
                    e.FitToPagesWide = c.ReadValueInt(0);
                }
                else if ((str == StringTable.GetString(-301122804)) || (str == StringTable.GetString(-301122704)))
                {
                    // Two attribute names both feed print quality; 96.0 is the value the reader
                    // falls back on.
                    double num2 = c.ReadValueDouble(96.0);
                    // Values at or above int.MaxValue are ignored and the 600 set earlier stays,
                    // because casting a larger double to int does not give a meaningful number.
                    if (num2 < 2.147483647E+09)
                    {
                        e.PrintQuality = (int)num2;
                    }
                }
                else if (str == StringTable.GetString(-301237488))
                {
                    e.Orientation = EnumStringConverter.ToPageOrientationType(c.GetValue());
                }
                else if (str == StringTable.GetString(-301123234))
                {
                    e.Order = EnumStringConverter.ToPrintOrderType(c.GetValue());
                }
                else if (str == StringTable.GetString(-301122589))
                {
                    // The raw integer is cast to the paper size enum with no check that it names a
                    // defined size.
                    e.PaperSize = (Aspose.Cells.PaperSizeType)c.ReadValueInt(0);
                }
                else if (str == StringTable.GetString(-301305047))
                {
                    int num = c.ReadValueInt(100);
                    // Zoom outside 10 to 400 is ignored: 5 or 500 keep the existing zoom, while 10
                    // and 400 are accepted.
                    if ((num >= 10) && (num <= 400))
                    {
                        e.Zoom = num;
                    }
                }
                else if (str == StringTable.GetString(-301379500))
                {
                    g.PrinterSettingsRelationId = c.ReadValueString();
                }
            }
            // Back on the element after the attribute walk so SkipElementContent consumes the
            // whole element.
            c.ResetToRoot();
            c.SkipElementContent();
        }
    }

    private static void SetDefaultPrintQuality(Aspose.Cells.PageSetup c)
    {
        c.PrintQuality = 600;
    }

    [BoolFlag(true)]
    internal static void ReadPageMargins(XmlTokenReader c, Aspose.Cells.PageSetup e)
    {
        if (!c.HasAttributes())
        {
            c.SkipElementContent();
            return;
        }
        // The same page setup properties are set whichever name form is used, and later attributes
        // overwrite earlier ones.
        while (c.MoveToNextAttribute())
        {
            string str = c.GetQualifiedName();
            if (str == null)
            {
                continue;
            }
            // Each margin accepts a one-letter name or a string-table name; values are stored as
            // inches.
            if ((str == "l") || (str == StringTable.GetString(-301364575)))
            {
                e.LeftMarginInch = c.ReadValueDouble(0.25);
            }
            else if ((str == "r") || (str == StringTable.GetString(-301364588)))
            {
                e.RightMarginInch = c.ReadValueDouble(0.25);
            }
            else if ((str == "t") || (str == StringTable.GetString(-301364578)))
            {
                e.TopMarginInch = c.ReadValueDouble(0.25);
            }
            else if ((str == "b") || (str == StringTable.GetString(-301364608)))
            {
                e.BottomMarginInch = c.ReadValueDouble(0.25);
            }
            else if (str == StringTable.GetString(-301241481))
            {
                e.HeaderMarginInch = c.ReadValueDouble(0.25);
            }
            else if (str == StringTable.GetString(-301241570))
            {
                e.FooterMarginInch = c.ReadValueDouble(0.25);
            }
        }
        // As in ReadPageSetup, return to the element before skipping it so the caller's loop sees
        // the next sibling.
        c.ResetToRoot();
        c.SkipElementContent();
    }

    [BoolFlag(true)]
    private void ReadSheetViews(XmlTokenReader c)
    {
        if (c.IsEmptyElement())
        {
            c.SkipElementContent();
        }
        else
        {
            c.Read();
            while (c.GetNodeType() != NodeKind2.EndElement)
            {
                c.MoveToContent();
                if (c.GetNodeType() != NodeKind2.Element)
                {
                    c.SkipElementContent();
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301121660))
                {
                    this.ReadSheetView(c);
                }
                else
                {
                    c.SkipElementContent();
                }
            }
            // Consumes the container's end tag after the child loop stops on it.
            c.SkipNode();
        }
    }

    [BoolFlag(true)]
    private void ReadSheetView(XmlTokenReader c)
    {
        // Cleared first and only set back if the view has the matching attribute, so a view
        // without it leaves SizeWithWindow false.
        this.worksheet.Charts[0].SizeWithWindow = false;
        if (c.HasAttributes())
        {
            while (c.MoveToNextAttribute())
            {
                if (c.GetQualifiedName() == StringTable.GetString(-301123147))
                {
                    this.worksheet.IsGridlinesVisible = c.ReadValueBool(true);
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301121548))
                {
                    this.worksheet.IsRowColumnHeadersVisible = c.ReadValueBool(true);
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301121572))
                {
                    this.worksheet.IsSelected = c.ReadValueBool(true);
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301123268))
                {
                    // Any value other than the one string compared here, including an absent view
                    // type, leaves page-break preview off only when the attribute is present;
                    // without the attribute it is not touched.
                    this.worksheet.IsPageBreakPreview = c.ValueEquals(StringTable.GetString(-301121739));
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301121762))
                {
                    this.worksheet.Zoom = c.ReadValueInt(100);
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301123122))
                {
                    string strInCellName = c.GetValue();
                    int rowIndex = 0;
                    int columnIndex = 0;
                    // Zero-based indices from the cell reference, for example "B3" gives row 2 and
                    // column 1, become the first visible row and column.
                    Aspose.Cells.CellsHelper.CellNameToIndex(strInCellName, out rowIndex, out columnIndex);
                    this.worksheet.FirstVisibleRow = rowIndex;
                    this.worksheet.FirstVisibleColumn = columnIndex;
                }
                else if (c.GetQualifiedName() == StringTable.GetString(-301121778))
                {
                    this.worksheet.Charts[0].SizeWithWindow = c.ReadValueBool(true);
                }
            }
            c.ResetToRoot();
        }
        // Consumes the view element and any children it has without reading them.
        c.SkipElementContent();
    }

    private void ValidateRoot(XmlTokenReader c)
    {
        // MoveToContent skips any leading non-content nodes so the check sees the first real node.
        c.MoveToContent();
        // Both a non-element first node and a wrong element name raise the same invalid-data
        // error.
        if ((c.GetNodeType() != NodeKind2.Element) || (c.GetQualifiedName() != StringTable.GetString(-301122735)))
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301140903));
        }
    }
}
