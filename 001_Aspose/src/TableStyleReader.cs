/*
 * Reads table style definitions from an XML token stream into the workbook's TableStyles
 * collection and records which id attribute maps to which style name. ReadStyles walks the
 * top-level elements and ReadStyle handles one style. Each recognized child of a style becomes a
 * TableStyleElement whose Style is filled by ReadElementContent through the font, border and fill
 * readers. The current style and its background color live in fields between calls; ReadStyle
 * resets the background color, and since children are read in document order, a background affects
 * only the element styles that follow it. Fill colors with partial alpha are blended onto white,
 * so the stored fills are opaque.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;
using System;
using System.Collections;
using System.Drawing;

internal sealed class TableStyleReader
{
    /// <summary>
    /// Load context, whose SourceWorkbook supplies the worksheets and the workbook for new fill
    /// formats.
    /// </summary>
    private WorkbookLoadContext context;
    private WorksheetCollection worksheets;
    /// <summary>
    /// Style currently being read by ReadStyle; the elements read for it are added to its
    /// collection.
    /// </summary>
    private TableStyle tableStyle;
    /// <summary>
    /// Maps each style's id attribute to its name. It is created once, so repeated ReadStyles calls
    /// on one reader add to the same table, and a repeated id keeps the last name.
    /// </summary>
    internal Hashtable styleNames;
    /// <summary>
    /// Color from the current style's background element, or null. ApplyFill uses it as the
    /// fallback when an element's own fill resolves to empty or to opaque white.
    /// </summary>
    private CellColor2 defaultFillColor;

    internal TableStyleReader(WorkbookLoadContext context)
    {
        this.context = context;
        this.worksheets = this.context.SourceWorkbook.Worksheets;
        this.styleNames = new Hashtable();
    }

    /// <summary>
    /// Expects the reader before the root element, moves into it, and calls ReadStyle for each
    /// matching child while skipping the others. When Read finds nothing after the root, the reader
    /// is closed and the table is returned as it stands.
    /// </summary>
    internal Hashtable ReadStyles(XmlTokenReader reader)
    {
        reader.MoveToContent();
        if (!reader.Read())
        {
            reader.Close();
        }
        else
        {
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.Get(-300969640))
                {
                    this.ReadStyle(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        return this.styleNames;
    }

    /// <summary>
    /// Reads one style element: looks up or adds a TableStyle by name, then turns each recognized
    /// child into a TableStyleElement with a freshly built Style. Unrecognized children are
    /// skipped.
    /// </summary>
    internal void ReadStyle(XmlTokenReader reader)
    {
        // Cleared so a background from the previous style does not carry into this one.
        this.defaultFillColor = null;
        string id = reader.GetAttributeValue(StringTable.Get(-300969655), null);
        string name = reader.GetAttributeValue(StringTable.Get(-301314464), null);
        int index = this.worksheets.TableStyles.IndexOfOrAdd(name);
        this.tableStyle = this.worksheets.TableStyles[index];
        // A Hashtable rejects a null key, so a style without the id attribute throws here.
        this.styleNames[id] = name;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                TableStyleElementType elementType;
                string elementName = reader.GetQualifiedName();
                if (elementName == StringTable.Get(-300968261))
                {
                    // The background is stored in defaultFillColor and produces no element.
                    this.ReadBackground(reader);
                    continue;
                }
                if (elementName == StringTable.Get(-300968265))
                {
                    elementType = TableStyleElementType.WholeTable;
                }
                else if (elementName == StringTable.Get(-300968288))
                {
                    elementType = TableStyleElementType.FirstRowStripe;
                }
                else if (elementName == StringTable.Get(-300968306))
                {
                    elementType = TableStyleElementType.SecondRowStripe;
                }
                else if (elementName == StringTable.Get(-300968301))
                {
                    elementType = TableStyleElementType.FirstColumnStripe;
                }
                else if (elementName == StringTable.Get(-300968199))
                {
                    elementType = TableStyleElementType.SecondColumnStripe;
                }
                else if (elementName == StringTable.Get(-300968204))
                {
                    elementType = TableStyleElementType.LastColumn;
                }
                else if (elementName == StringTable.Get(-301149801))
                {
                    elementType = TableStyleElementType.FirstColumn;
                }
                else if (elementName == StringTable.Get(-301149767))
                {
                    elementType = TableStyleElementType.TotalRow;
                }
                else if (elementName == StringTable.Get(-301125429))
                {
                    elementType = TableStyleElementType.HeaderRow;
                }
                else
                {
                    reader.SkipElementContent();
                    continue;
                }
                // Each element gets a new Style bound to the worksheets, so elements do not share
                // formatting.
                Aspose.Cells.Style style = new Aspose.Cells.Style(this.worksheets);
                this.ReadElementContent(reader, style, elementType);
                TableStyleElement element = new TableStyleElement(this.tableStyle.TableStyleElements, elementType);
                this.tableStyle.TableStyleElements.AddElement(element);
                element.SetElementStyle(style);
            }
        }
    }

    /// <summary>
    /// Keeps the color of the last recognized color child as the style's default fill; other
    /// children are skipped.
    /// </summary>
    private void ReadBackground(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.Get(-301151725))
                {
                    this.defaultFillColor = BulletIdReader.ReadColor(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Dispatches the element's children: one kind fills the font, another the cell properties with
    /// borders and fill, and anything else is skipped.
    /// </summary>
    internal void ReadElementContent(XmlTokenReader reader, Aspose.Cells.Style style, TableStyleElementType elementType)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string elementName = reader.GetQualifiedName();
                if (elementName == StringTable.Get(-300968218))
                {
                    this.ReadFont(reader, style);
                }
                else if (elementName == StringTable.Get(-300968234))
                {
                    this.ReadElementProperties(reader, style, elementType);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Applies borders and fills from the properties element to style, tracking whether any border
    /// element appeared and whether a fill was applied. Only solid fills and direct color children
    /// are applied; a pattern, gradient or empty fill read here leaves the style's fill unchanged.
    /// </summary>
    internal void ReadElementProperties(XmlTokenReader reader, Aspose.Cells.Style style, TableStyleElementType elementType)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            bool hasBorders = false;
            bool noFill = true;
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string elementName = reader.GetQualifiedName();
                if (elementName == StringTable.Get(-300968256))
                {
                    hasBorders = true;
                    this.ReadBorders(reader, style);
                }
                else if (elementName == StringTable.Get(-301252996))
                {
                    FillFormat format = this.ReadFill(reader);
                    if ((format != null) && (format.FillType == FillType.Solid))
                    {
                        ApplyFill(style, format.SolidFill.ColorData, this.worksheets.GetWorkbook(), this.defaultFillColor);
                        noFill = false;
                    }
                }
                else if (elementName == StringTable.Get(-301151725))
                {
                    // The integer attribute is read and its result discarded; the color itself
                    // comes from ReadColor.
                    reader.GetAttributeInt(StringTable.Get(-301083618), null, 0);
                    CellColor2 color = BulletIdReader.ReadColor(reader);
                    ApplyFill(style, color, this.worksheets.GetWorkbook(), this.defaultFillColor);
                    noFill = false;
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            // Only the WholeTable element gets defaults. With no border element it gets thick
            // black outline and inner borders. Otherwise, when nothing set a fill and a background
            // color exists, it is filled with that color, so a WholeTable without borders never
            // receives the background fill.
            if (elementType == TableStyleElementType.WholeTable)
            {
                if (!hasBorders)
                {
                    CellsColor color = this.worksheets.GetWorkbook().CreateCellsColor();
                    color.Color = Color.Black;
                    style.SetOutlineBorders(CellBorderType.Thick, color);
                    style.Borders[BorderType.Vertical].LineStyle = CellBorderType.Thick;
                    style.Borders[BorderType.Horizontal].LineStyle = CellBorderType.Thick;
                }
                else if ((this.defaultFillColor != null) && noFill)
                {
                    ApplyFill(style, this.defaultFillColor, this.worksheets.GetWorkbook(), null);
                }
            }
        }
    }

    /// <summary>
    /// Sets a solid pattern with foreground and background both equal to fillColor as resolved
    /// against the workbook. When that color is empty or its base color is opaque white (ARGB -1)
    /// and a fallback is given, the fallback color is used; if the original alpha was below 255,
    /// the fallback's RGB takes that alpha and is blended onto white. An empty color has alpha 0,
    /// so it ends up white. Any other color that is not fully opaque is also blended by
    /// ToOpaqueArgb.
    /// </summary>
    internal static void ApplyFill(Aspose.Cells.Style style, CellColor2 fillColor, Workbook workbook, CellColor2 fallbackColor)
    {
        Color color = fillColor.GetColor(workbook);
        Color baseColor = fillColor.GetBaseColor(workbook, workbook.GetThemeColors());
        if ((color.IsEmpty || (baseColor.ToArgb() == -1)) && (fallbackColor != null))
        {
            int alpha = color.A;
            color = fallbackColor.GetColor(workbook);
            if (alpha != 0xff)
            {
                color = Color.FromArgb(ToOpaqueArgb(color.ToArgb() & 0xffffff | (alpha << 0x18)));
            }
        }
        else if (!color.IsEmpty && (color.A != 0xff))
        {
            color = Color.FromArgb(ToOpaqueArgb(color.ToArgb()));
        }
        style.Pattern = BackgroundType.Solid;
        style.ForegroundColor = color;
        style.BackgroundColor = color;
    }

    /// <summary>
    /// Blends a translucent ARGB color over white and returns it fully opaque. Each channel becomes
    /// c*a + 255*(1-a) with a = alpha/255, rounded and clamped. Alpha 255 returns the input
    /// unchanged and alpha 0 returns white; 0x80000000 (black at alpha 128) gives 0xFF7F7F7F.
    /// </summary>
    public static int ToOpaqueArgb(int argb)
    {
        int alpha = (argb >> 0x18) & 0xff;
        int red = (argb >> 0x10) & 0xff;
        int green = (argb >> 8) & 0xff;
        int blue = argb & 0xff;
        if (alpha == 0xff)
        {
            return argb;
        }
        if (alpha == 0)
        {
            return Color.White.ToArgb();
        }
        float opacity = ((float)alpha) / 255f;
        int newRed = (int)Math.Round((double)((red * opacity) + (255f * (1f - opacity))));
        int newGreen = (int)Math.Round((double)((green * opacity) + (255f * (1f - opacity))));
        int newBlue = (int)Math.Round((double)((blue * opacity) + (255f * (1f - opacity))));
        newRed = Clamp(newRed, 0, 0xff);
        newGreen = Clamp(newGreen, 0, 0xff);
        newBlue = Clamp(newBlue, 0, 0xff);
        // -16777216 is 0xFF000000, the fully opaque alpha byte.
        return ((-16777216 | (newRed << 0x10)) | (newGreen << 8) | newBlue);
    }

    /// <summary>
    /// Limits value to the range min to max inclusive.
    /// </summary>
    private static int Clamp(int value, int min, int max)
    {
        if (value < min)
        {
            return min;
        }
        if (value > max)
        {
            return max;
        }
        return value;
    }

    /// <summary>
    /// Maps each of six recognized border children to the matching border of style and its modify
    /// flag, then reads it with ReadBorder; unrecognized children are skipped.
    /// </summary>
    private void ReadBorders(XmlTokenReader reader, Aspose.Cells.Style style)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                Border border = null;
                // Initial value only. It is replaced whenever border is set, so ReadBorder always
                // receives the flag of the matched border.
                StyleModifyFlag modifyFlag = StyleModifyFlag.LeftBorder;
                string elementName = reader.GetQualifiedName();
                if (elementName == StringTable.Get(-301364575))
                {
                    border = style.Borders[BorderType.LeftBorder];
                    modifyFlag = StyleModifyFlag.LeftBorder;
                }
                else if (elementName == StringTable.Get(-301364588))
                {
                    border = style.Borders[BorderType.RightBorder];
                    modifyFlag = StyleModifyFlag.RightBorder;
                }
                else if (elementName == StringTable.Get(-301364578))
                {
                    border = style.Borders[BorderType.TopBorder];
                    modifyFlag = StyleModifyFlag.TopBorder;
                }
                else if (elementName == StringTable.Get(-301364608))
                {
                    border = style.Borders[BorderType.BottomBorder];
                    modifyFlag = StyleModifyFlag.BottomBorder;
                }
                else if (elementName == StringTable.Get(-300968388))
                {
                    border = style.Borders[BorderType.Horizontal];
                    modifyFlag = StyleModifyFlag.HorizontalBorder;
                }
                else if (elementName == StringTable.Get(-300968402))
                {
                    border = style.Borders[BorderType.Vertical];
                    modifyFlag = StyleModifyFlag.VerticalBorder;
                }
                if (border != null)
                {
                    this.ReadBorder(reader, border, style, modifyFlag);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Reads the line child of a border. Any line sets the border to Thin first. A solid line then
    /// picks the style from its weight, sets the color and marks modifyFlag; no fill clears the
    /// border; other fill types stay Thin without marking the style modified.
    /// </summary>
    private void ReadBorder(XmlTokenReader reader, Border border, Aspose.Cells.Style style, StyleModifyFlag modifyFlag)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.Get(-301418279))
                {
                    LineFormat format = new LineFormat(null, this.worksheets.GetWorkbook());
                    ShapeXmlReader.ReadLineFormat(reader, format);
                    double weight = format.Weight;
                    border.LineStyle = CellBorderType.Thin;
                    if (format.FillType == FillType.Solid)
                    {
                        CellBorderType type = CellBorderType.Thin;
                        // Weight thresholds: up to 0.5 is Hair, up to 1.0 Thin, up to 2.0 Medium,
                        // and above that Thick, so a weight of 1.5 gives Medium.
                        if (weight <= 0.5)
                        {
                            type = CellBorderType.Hair;
                        }
                        else if (weight <= 1.0)
                        {
                            type = CellBorderType.Thin;
                        }
                        else if (weight <= 2.0)
                        {
                            type = CellBorderType.Medium;
                        }
                        else
                        {
                            type = CellBorderType.Thick;
                        }
                        border.LineStyle = type;
                        border.Color = format.SolidFill.ColorData.GetColor(this.worksheets.GetWorkbook());
                        style.SetModified(modifyFlag);
                    }
                    else if (format.FillType == FillType.None)
                    {
                        border.LineStyle = CellBorderType.None;
                    }
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Returns a FillFormat for the last recognized fill child, or null when the element is empty
    /// or has none. Four kinds are parsed by ShapeXmlReader, while the fifth recognized kind yields
    /// a FillFormat whose content is skipped.
    /// </summary>
    private FillFormat ReadFill(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        reader.Read();
        FillFormat format = null;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301141953))
            {
                format = new FillFormat(null, this.context.SourceWorkbook);
                ShapeXmlReader.ReadNoFill(reader, format);
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.Get(-301129522))
            {
                format = new FillFormat(null, this.context.SourceWorkbook);
                ShapeXmlReader.ReadSolidFill(reader, format);
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.Get(-301150998))
            {
                format = new FillFormat(null, this.context.SourceWorkbook);
                ShapeXmlReader.ReadPatternFill(reader, format);
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.Get(-301151013))
            {
                format = new FillFormat(null, this.context.SourceWorkbook);
                ShapeXmlReader.ReadGradientFill(reader, format);
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.Get(-301151020))
            {
                format = new FillFormat(null, this.context.SourceWorkbook);
                reader.SkipElementContent();
                continue;
            }
            reader.SkipElementContent();
        }
        return format;
    }

    /// <summary>
    /// Reads the font element. One child is skipped, a color child is read into the font's cell
    /// color and marks FontColor modified, and other children are skipped.
    /// </summary>
    private void ReadFont(XmlTokenReader reader, Aspose.Cells.Style style)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string elementName = reader.GetQualifiedName();
                if (elementName == StringTable.Get(-301151731))
                {
                    reader.SkipElementContent();
                }
                else if (elementName == StringTable.Get(-301159617))
                {
                    BulletIdReader.ReadColor(reader, style.Font.GetCellColor());
                    style.SetModified(StyleModifyFlag.FontColor);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }
}
