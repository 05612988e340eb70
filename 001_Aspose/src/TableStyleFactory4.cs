/*
 * Builds twelve table style formats. Each is a CellStyleFormat filled with separately configured
 * Style objects for the whole table, the header row and a series of PeriodType elements: selection
 * label, time level, two period labels, and selected, unselected and spacer time blocks. Every
 * builder follows the same steps: it constructs the format from c.TableStyles, a StringTable
 * string and c.cjft(), then repeatedly creates a fresh Style, configures it, registers it with
 * bgln, and finally returns the format. The six plain builders and the six Dark builders differ in
 * the theme index used for accent colours (4 through 9) and in their time-block gradients.
 * BuildAccent1Style alone adds one extra call on its header-row style. Nothing is cached or shared
 * between calls, so each call produces a new, independent format.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;

/// <summary>
/// Holds only static builders and declares no fields, so callers never need an instance and calls
/// may run in any order.
/// </summary>
internal sealed class TableStyleFactory4
{
    /// <summary>
    /// Builds the light variant that uses theme index 4 for its accent colours. It registers nine
    /// element styles (WholeTable, HeaderRow, SelectionLabel, TimeLevel, PeriodLabel1,
    /// PeriodLabel2, SelectedTimeBlock, UnselectedTimeBlock, SelectedTimeBlockSpace) backed by
    /// seven distinct Style objects, because one object covers the time level and both period
    /// labels. It returns the format it created.
    /// </summary>
    internal static CellStyleFormat BuildAccent1Style(WorksheetCollection c)
    {
        // The integer passed to StringTable.xjd is the only value here that differs from the other
        // builders' constructor calls; every builder uses its own id. The format receives the
        // collection's TableStyles and the result of c.cjft() from the same workbook that every
        // Style below is created against.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301090116), c.cjft());
        Style s = null;
        // Whole-table style: a four-argument chyq call with theme 1 and 0, a white background,
        // then four five-argument chyq calls that share one StringTable string, theme index 4 and
        // 0, and differ only in their leading integer (3, 4, 5, 0).
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        // This is a fixed System.Drawing colour rather than a ColorType.Theme entry, so unlike
        // every other colour in this method it does not go through a theme index.
        s.BackgroundColor = System.Drawing.Color.White;
        // The id -301361009 is used for all four calls here and for the header-row call below, and
        // the same id appears in every builder. Changing it in one place would make this style
        // diverge from the others.
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        // Registered through the overload that takes a TableStyleElementType and an integer; 1 is
        // passed here and for the header row in every builder.
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        // A new Style is needed for each element; if s were reused, the whole-table borders and
        // white background set above would leak into the header-row style.
        s = new Style(c);
        // Header row: bold, 11 pt, theme 1 with 0, as in every builder. The 11 pt size is larger
        // than the 10 and 9 pt used for the period elements further down.
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        // Only this builder adds this five-argument call to the header-row style (leading 0, the
        // shared string, theme 4). The other eleven header-row styles stop after the four-argument
        // call.
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        // Selection label: theme 4 with -0.249977111117893, which is 0.0000228888821 above -0.25,
        // at 10 pt. The literal must be kept exactly as written, because rounding it to -0.25
        // would change the stored value.
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 4, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        // A single Style (9 pt, theme 1 with 0.499984740745262, which is 0.0000152592547 below
        // 0.5) is configured once and then registered for three elements.
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        s.Font.Size = 9;
        custom.bgln(PeriodType.TimeLevel, s);
        // These two lines pass the same instance that was registered for TimeLevel. Any setting
        // added to s before these lines would therefore apply to all three elements, not just one.
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        // Gradient for the selected time block: angle 90, with two-slot arrays for stop positions
        // and colours. Both slots of each array are filled below before ApplyTo is called; an
        // unfilled colour slot would stay null.
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        // Stop 0 at position 0: theme 4 with tint 0.5999938962981048, which is 0.0000061037019
        // below 0.6.
        CellColor2 gradient = new CellColor2(false);
        gradient.SetColor(ColorType.Theme, 4);
        gradient.SetTint(0.5999938962981048);
        illust.StopColors[0] = gradient;
        illust.StopPositions[1] = 1d;
        // Stop 1 at position 1: theme 4 with no SetTint call. The gradient therefore runs from the
        // tinted accent colour at 0 to the untinted one at 1.
        CellColor2 gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 4);
        illust.StopColors[1] = gradient2;
        // The static GradientData.ApplyTo writes the gradient onto a fresh Style, which is then
        // registered for SelectedTimeBlock. The gradient object itself is not registered.
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        // Unselected time block: both stops use theme 0 with the same tint, -0.1499984740745262
        // (0.0000015259255 above -0.15). With identical colours at positions 0 and 1, the gradient
        // has the same colour values at both ends.
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        // Separate CellColor2 objects are built for the two stops even though their settings
        // match, so the two array slots do not refer to one shared instance.
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 0);
        gradient3.SetTint(-0.1499984740745262);
        illust2.StopColors[0] = gradient3;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.1499984740745262);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        // Spacer block style: a StyleSnapshot whose Pattern is a StringTable string. It also gets
        // two colours, buia and buib, which are then written onto s by ApplyTo.
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        // Both colours use theme 4 with tint 0.3999755851924192, which is 0.0000244148076 below
        // 0.4. They are two equal but separate objects, one for each snapshot field.
        CellColor2 color = new CellColor2(false);
        color.SetColor(ColorType.Theme, 4);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 4);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        // ApplyTo copies the snapshot's settings into s, with false as the second argument (the
        // same in all twelve builders); only after this is s registered for
        // SelectedTimeBlockSpace.
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        // Every registration above targets this same format; the caller receives it fully
        // populated, and no other reference to it is kept here.
        return custom;
    }

    /// <summary>
    /// Light variant using theme index 5. It matches BuildAccent1Style step for step except that
    /// its header row gets only the four-argument theme-1 call.
    /// </summary>
    internal static CellStyleFormat BuildAccent2Style(WorksheetCollection c)
    {
        // Its own StringTable id selects this format's string; the collection arguments are the
        // same as in the other builders.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956411), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        // Whole-table border calls: leading integers 3, 4, 5, 0 with the shared string and theme
        // 5.
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label darkened from theme 5 by the same -0.249977111117893 value, at 10 pt.
        s.chyq(0, ColorType.Theme, 5, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        // Here the font size is set before the colour call, whereas BuildAccent1Style sets them
        // the other way round. The two settings are independent, so the order does not change the
        // result.
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient = new CellColor2(false);
        // Selected-block gradient: theme 5 with tint about 0.6 at position 0, and untinted theme 5
        // at position 1.
        gradient.SetColor(ColorType.Theme, 5);
        gradient.SetTint(0.5999938962981048);
        illust.StopColors[0] = gradient;
        illust.StopPositions[1] = 1d;
        CellColor2 gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 5);
        illust.StopColors[1] = gradient2;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        // The unselected-block gradient stops do not use the accent index: they keep theme 0 with
        // -0.1499984740745262, exactly as in every light builder.
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 0);
        gradient3.SetTint(-0.1499984740745262);
        illust2.StopColors[0] = gradient3;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.1499984740745262);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer colours: theme 5 with tint about 0.4 in both snapshot fields.
        color.SetColor(ColorType.Theme, 5);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 5);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Light variant using theme index 6; only the accent index and the StringTable id differ from
    /// BuildAccent2Style.
    /// </summary>
    internal static CellStyleFormat BuildAccent3Style(WorksheetCollection c)
    {
        // The id -301956575 distinguishes this format's string from those of the other eleven
        // builders.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956575), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        // Whole-table border calls with theme 6; the white background set just above stays a fixed
        // colour.
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 6 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 6, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient = new CellColor2(false);
        // Gradient stop 0 uses theme 6 with tint about 0.6; stop 1 at position 1 is untinted theme
        // 6.
        gradient.SetColor(ColorType.Theme, 6);
        gradient.SetTint(0.5999938962981048);
        illust.StopColors[0] = gradient;
        illust.StopPositions[1] = 1d;
        CellColor2 gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 6);
        illust.StopColors[1] = gradient2;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 0);
        gradient3.SetTint(-0.1499984740745262);
        illust2.StopColors[0] = gradient3;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.1499984740745262);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer snapshot colours: theme 6 with tint 0.3999755851924192 in both fields.
        color.SetColor(ColorType.Theme, 6);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 6);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Light variant using theme index 7; it follows the same sequence as BuildAccent2Style.
    /// </summary>
    internal static CellStyleFormat BuildAccent4Style(WorksheetCollection c)
    {
        // The format's string comes from id -301956595.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956595), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        // Whole-table border calls with theme 7 and the shared string id -301361009.
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 7 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 7, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient = new CellColor2(false);
        // Selected-block gradient from theme 7 with tint about 0.6 at position 0 to untinted theme
        // 7 at position 1.
        gradient.SetColor(ColorType.Theme, 7);
        gradient.SetTint(0.5999938962981048);
        illust.StopColors[0] = gradient;
        illust.StopPositions[1] = 1d;
        CellColor2 gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 7);
        illust.StopColors[1] = gradient2;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 0);
        gradient3.SetTint(-0.1499984740745262);
        illust2.StopColors[0] = gradient3;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.1499984740745262);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer snapshot colours: theme 7 with tint about 0.4.
        color.SetColor(ColorType.Theme, 7);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 7);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Light variant using theme index 8; it follows the same sequence as BuildAccent2Style.
    /// </summary>
    internal static CellStyleFormat BuildAccent5Style(WorksheetCollection c)
    {
        // The format's string comes from id -301956503.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956503), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        // Whole-table border calls with theme 8.
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 8 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 8, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient = new CellColor2(false);
        // Selected-block gradient from theme 8 with tint about 0.6 to untinted theme 8.
        gradient.SetColor(ColorType.Theme, 8);
        gradient.SetTint(0.5999938962981048);
        illust.StopColors[0] = gradient;
        illust.StopPositions[1] = 1d;
        CellColor2 gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 8);
        illust.StopColors[1] = gradient2;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 0);
        gradient3.SetTint(-0.1499984740745262);
        illust2.StopColors[0] = gradient3;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.1499984740745262);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer snapshot colours: theme 8 with tint about 0.4.
        color.SetColor(ColorType.Theme, 8);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 8);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Light variant using theme index 9, the highest accent index used in this class; it follows
    /// the same sequence as BuildAccent2Style.
    /// </summary>
    internal static CellStyleFormat BuildAccent6Style(WorksheetCollection c)
    {
        // The format's string comes from id -301956523.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956523), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        // Whole-table border calls with theme 9.
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 9 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 9, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient = new CellColor2(false);
        // Selected-block gradient from theme 9 with tint about 0.6 to untinted theme 9.
        gradient.SetColor(ColorType.Theme, 9);
        gradient.SetTint(0.5999938962981048);
        illust.StopColors[0] = gradient;
        illust.StopPositions[1] = 1d;
        CellColor2 gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 9);
        illust.StopColors[1] = gradient2;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 0);
        gradient3.SetTint(-0.1499984740745262);
        illust2.StopColors[0] = gradient3;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.1499984740745262);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer snapshot colours: theme 9 with tint about 0.4.
        color.SetColor(ColorType.Theme, 9);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 9);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Dark variant using theme index 4. The whole table, header row (without the extra call
    /// BuildAccent1Style makes), selection label, time level, period labels and spacer block all
    /// match the light builders. Only the two time-block gradients differ.
    /// </summary>
    internal static CellStyleFormat BuildAccent1DarkStyle(WorksheetCollection c)
    {
        // Uses its own id, -301956175, so this format gets a different StringTable string from
        // BuildAccent1Style even though both use theme 4.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956175), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 4, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        // In this builder's selected-block gradient the light builders' order is reversed. Stop 0
        // at position 0 is plain theme 4 with no tint, and stop 1 at position 1 is theme 4 with
        // -0.499984740745262, which is 0.0000152592547 above -0.5.
        illust.StopPositions[0] = 0d;
        // The locals gradient and gradient2 are declared up front and assigned later: gradient
        // holds stop 1 of the first gradient, and gradient2 holds stop 0 of the second. Their
        // names do not follow stop order.
        CellColor2 gradient;
        CellColor2 gradient2;
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 4);
        illust.StopColors[0] = gradient3;
        illust.StopPositions[1] = 1d;
        gradient = new CellColor2(false);
        gradient.SetColor(ColorType.Theme, 4);
        gradient.SetTint(-0.499984740745262);
        illust.StopColors[1] = gradient;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        // Unselected-block stops: theme 0 at both ends, with -0.249977111117893 (about -0.25)
        // instead of the -0.15 used by the light builders.
        illust2.StopPositions[0] = 0d;
        gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 0);
        gradient2.SetTint(-0.249977111117893);
        illust2.StopColors[0] = gradient2;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.249977111117893);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        // The spacer colours stay at theme 4 with tint about 0.4; the dark variant does not change
        // them.
        CellColor2 color = new CellColor2(false);
        color.SetColor(ColorType.Theme, 4);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 4);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Dark variant using theme index 5; it follows the same sequence as BuildAccent1DarkStyle.
    /// </summary>
    internal static CellStyleFormat BuildAccent2DarkStyle(WorksheetCollection c)
    {
        // The format's string comes from id -301956194.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956194), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 5 with about -0.25, at 10 pt, the same as the light theme-5
        // builder.
        s.chyq(0, ColorType.Theme, 5, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient;
        CellColor2 gradient2;
        // Selected-block gradient: untinted theme 5 at position 0, and theme 5 with about -0.5 at
        // position 1.
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 5);
        illust.StopColors[0] = gradient3;
        illust.StopPositions[1] = 1d;
        gradient = new CellColor2(false);
        gradient.SetColor(ColorType.Theme, 5);
        gradient.SetTint(-0.499984740745262);
        illust.StopColors[1] = gradient;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        // Unselected-block stops: theme 0 with about -0.25 at both positions.
        gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 0);
        gradient2.SetTint(-0.249977111117893);
        illust2.StopColors[0] = gradient2;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.249977111117893);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer colours: theme 5 with tint about 0.4.
        color.SetColor(ColorType.Theme, 5);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 5);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Dark variant using theme index 6; it follows the same sequence as BuildAccent1DarkStyle.
    /// </summary>
    internal static CellStyleFormat BuildAccent3DarkStyle(WorksheetCollection c)
    {
        // The format's string comes from id -301956101.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956101), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 6 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 6, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient;
        CellColor2 gradient2;
        // Selected-block gradient: untinted theme 6 at position 0, and theme 6 with
        // -0.499984740745262 at position 1.
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 6);
        illust.StopColors[0] = gradient3;
        illust.StopPositions[1] = 1d;
        gradient = new CellColor2(false);
        gradient.SetColor(ColorType.Theme, 6);
        gradient.SetTint(-0.499984740745262);
        illust.StopColors[1] = gradient;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        // Unselected-block stops: theme 0 with about -0.25 at both ends.
        gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 0);
        gradient2.SetTint(-0.249977111117893);
        illust2.StopColors[0] = gradient2;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.249977111117893);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer colours: theme 6 with tint about 0.4.
        color.SetColor(ColorType.Theme, 6);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 6);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Dark variant using theme index 7; it follows the same sequence as BuildAccent1DarkStyle.
    /// </summary>
    internal static CellStyleFormat BuildAccent4DarkStyle(WorksheetCollection c)
    {
        // The format's string comes from id -301956128.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956128), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 7 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 7, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient;
        CellColor2 gradient2;
        // Selected-block gradient: untinted theme 7 at position 0, and theme 7 with about -0.5 at
        // position 1.
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 7);
        illust.StopColors[0] = gradient3;
        illust.StopPositions[1] = 1d;
        gradient = new CellColor2(false);
        gradient.SetColor(ColorType.Theme, 7);
        gradient.SetTint(-0.499984740745262);
        illust.StopColors[1] = gradient;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        // Unselected-block stops: theme 0 with about -0.25.
        gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 0);
        gradient2.SetTint(-0.249977111117893);
        illust2.StopColors[0] = gradient2;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.249977111117893);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer colours: theme 7 with tint about 0.4.
        color.SetColor(ColorType.Theme, 7);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 7);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Dark variant using theme index 8; it follows the same sequence as BuildAccent1DarkStyle.
    /// </summary>
    internal static CellStyleFormat BuildAccent5DarkStyle(WorksheetCollection c)
    {
        // The format's string comes from id -301956147.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956147), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 8 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 8, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient;
        CellColor2 gradient2;
        // Selected-block gradient: untinted theme 8 at position 0, and theme 8 with about -0.5 at
        // position 1.
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 8);
        illust.StopColors[0] = gradient3;
        illust.StopPositions[1] = 1d;
        gradient = new CellColor2(false);
        gradient.SetColor(ColorType.Theme, 8);
        gradient.SetTint(-0.499984740745262);
        illust.StopColors[1] = gradient;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        // Unselected-block stops: theme 0 with about -0.25.
        gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 0);
        gradient2.SetTint(-0.249977111117893);
        illust2.StopColors[0] = gradient2;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.249977111117893);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer colours: theme 8 with tint about 0.4.
        color.SetColor(ColorType.Theme, 8);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 8);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        return custom;
    }

    /// <summary>
    /// Dark variant using theme index 9; it follows the same sequence as BuildAccent1DarkStyle.
    /// </summary>
    internal static CellStyleFormat BuildAccent6DarkStyle(WorksheetCollection c)
    {
        // The format's string comes from id -301956310.
        CellStyleFormat custom = new CellStyleFormat(c.TableStyles, StringTable.xjd(-301956310), c.cjft());
        Style s = null;
        s = new Style(c);
        s.chyq(0, ColorType.Theme, 1, 0d);
        s.BackgroundColor = System.Drawing.Color.White;
        s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
        custom.bgln(TableStyleElementType.WholeTable, 1, s);
        s = new Style(c);
        s.Font.IsBold = true;
        s.Font.Size = 11;
        s.chyq(0, ColorType.Theme, 1, 0d);
        custom.bgln(TableStyleElementType.HeaderRow, 1, s);
        s = new Style(c);
        // Selection label: theme 9 with about -0.25, at 10 pt.
        s.chyq(0, ColorType.Theme, 9, -0.249977111117893);
        s.Font.Size = 10;
        custom.bgln(PeriodType.SelectionLabel, s);
        s = new Style(c);
        s.Font.Size = 9;
        s.chyq(0, ColorType.Theme, 1, 0.499984740745262);
        custom.bgln(PeriodType.TimeLevel, s);
        custom.bgln(PeriodType.PeriodLabel1, s);
        custom.bgln(PeriodType.PeriodLabel2, s);
        GradientData illust = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust.StopPositions[0] = 0d;
        CellColor2 gradient;
        CellColor2 gradient2;
        // Selected-block gradient: untinted theme 9 at position 0, and theme 9 with about -0.5 at
        // position 1.
        CellColor2 gradient3 = new CellColor2(false);
        gradient3.SetColor(ColorType.Theme, 9);
        illust.StopColors[0] = gradient3;
        illust.StopPositions[1] = 1d;
        gradient = new CellColor2(false);
        gradient.SetColor(ColorType.Theme, 9);
        gradient.SetTint(-0.499984740745262);
        illust.StopColors[1] = gradient;
        s = new Style(c);
        GradientData.ApplyTo(illust, s);
        custom.bgln(PeriodType.SelectedTimeBlock, s);
        GradientData illust2 = new GradientData
        {
            Angle = 90,
            StopPositions = new double[2],
            StopColors = new CellColor2[2]
        };
        illust2.StopPositions[0] = 0d;
        // Unselected-block stops: theme 0 with about -0.25 at both ends, as in every Dark builder.
        gradient2 = new CellColor2(false);
        gradient2.SetColor(ColorType.Theme, 0);
        gradient2.SetTint(-0.249977111117893);
        illust2.StopColors[0] = gradient2;
        illust2.StopPositions[1] = 1d;
        CellColor2 gradient4 = new CellColor2(false);
        gradient4.SetColor(ColorType.Theme, 0);
        gradient4.SetTint(-0.249977111117893);
        illust2.StopColors[1] = gradient4;
        s = new Style(c);
        GradientData.ApplyTo(illust2, s);
        custom.bgln(PeriodType.UnselectedTimeBlock, s);
        s = new Style(c);
        StyleSnapshot borders = new StyleSnapshot
        {
            Pattern = StringTable.xjd(-301364864)
        };
        CellColor2 color = new CellColor2(false);
        // Spacer colours: theme 9 with tint about 0.4.
        color.SetColor(ColorType.Theme, 9);
        color.SetTint(0.3999755851924192);
        CellColor2 color2 = new CellColor2(false);
        color2.SetColor(ColorType.Theme, 9);
        color2.SetTint(0.3999755851924192);
        borders.buia = color;
        borders.buib = color2;
        borders.ApplyTo(s, false);
        custom.bgln(PeriodType.SelectedTimeBlockSpace, s);
        // Returns the completed format with all nine element registrations in place.
        return custom;
    }
}
