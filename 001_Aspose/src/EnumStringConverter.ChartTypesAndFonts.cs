/*
 * Converts Aspose.Cells chart enum values to key strings from StringTable.xjd and back, and finds
 * or adds fonts in a workbook's font list. The name methods often collapse several enum values
 * into one string, such as 2D and 3D or with and without markers, and the matching Parse method
 * rebuilds the exact value from extra arguments. Every ...TypeName method and MarkerName throws
 * CellsException with InvalidData for an unlisted value, while ShapeFamilyName returns null
 * instead. ParseChartType and ParseLineType fall back to a default value, but the other parsers
 * throw on unknown input. The three font helpers build a font from a StyleOverlay and all end in
 * FindOrAddFontIndex, so an equal font already in the list is reused.
 */
using System;
#pragma warning disable 1591

internal sealed partial class EnumStringConverter
{
    /// <summary>
    /// Builds a bar-family chart type from four inputs: o picks the column variant when true and
    /// the bar variant when false, g selects the 3D branch, e is the grouping string, and i is the
    /// shape string, read only when g is true. The method never throws; any input that matches
    /// nothing, null included, ends at the final Bar.
    /// </summary>
    internal static Aspose.Cells.Charts.ChartType ParseChartType(string c, string e, bool g, string i)
    {
        // A null c, or any string other than key -301207895, leaves o false, so bar is the default
        // orientation.
        bool o = (c == StringTable.xjd(-301207895)) ? true : false;
        if (!g)
        {
            // The 2D branch tests only three grouping strings and ignores i, so a 2D request never
            // yields a cone, cylinder or pyramid type.
            if (e == StringTable.xjd(-301141367))
            {
                if (o)
                    return Aspose.Cells.Charts.ChartType.Column;
                else
                    return Aspose.Cells.Charts.ChartType.Bar;
            }
            else if (e == StringTable.xjd(-301103164))
            {
                if (o)
                    return Aspose.Cells.Charts.ChartType.Column100PercentStacked;
                else
                    return Aspose.Cells.Charts.ChartType.Bar100PercentStacked;
            }
            else if (e == StringTable.xjd(-301328096))
            {
                if (o)
                    return Aspose.Cells.Charts.ChartType.ColumnStacked;
                else
                    return Aspose.Cells.Charts.ChartType.BarStacked;
            }
        }
        else
        {
            // This grouping key is the same string AreaTypeName returns for Area. It is tested
            // only in the 3D branch, and its four results (Column3D and the three ...Column3D
            // shapes) do not depend on o.
            if (e == StringTable.xjd(-301253402))
            {
                // Each shape test accepts either one string or a group of three. ShapeFamilyName
                // writes the first string of each group, so its output parses back into the same
                // shape family here. Worked: g true, e key -301141367 and i key -301187643 fall in
                // the pyramid group, giving Pyramid when o is true and PyramidBar otherwise.
                if (i == StringTable.xjd(-301378473))
                    return Aspose.Cells.Charts.ChartType.Column3D;
                else if (i == StringTable.xjd(-301328989) || i == StringTable.xjd(-301187609) || i == StringTable.xjd(-301187625))
                    return Aspose.Cells.Charts.ChartType.ConicalColumn3D;
                else if (i == StringTable.xjd(-301329000))
                    return Aspose.Cells.Charts.ChartType.CylindricalColumn3D;
                else if (i == StringTable.xjd(-301329015) || i == StringTable.xjd(-301187643) || i == StringTable.xjd(-301187798))
                    return Aspose.Cells.Charts.ChartType.PyramidColumn3D;
            }
            else if (e == StringTable.xjd(-301141367))
            {
                if (i == StringTable.xjd(-301378473))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Column3DClustered;
                    else return Aspose.Cells.Charts.ChartType.Bar3DClustered;
                }
                else if (i == StringTable.xjd(-301328989) || i == StringTable.xjd(-301187609) || i == StringTable.xjd(-301187625))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Cone;
                    else return Aspose.Cells.Charts.ChartType.ConicalBar;
                }
                else if (i == StringTable.xjd(-301329000))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Cylinder;
                    else return Aspose.Cells.Charts.ChartType.CylindricalBar;
                }
                else if (i == StringTable.xjd(-301329015) || i == StringTable.xjd(-301187643) || i == StringTable.xjd(-301187798))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Pyramid;
                    else return Aspose.Cells.Charts.ChartType.PyramidBar;
                }
            }
            else if (e == StringTable.xjd(-301103164))
            {
                if (i == StringTable.xjd(-301378473))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Column3D100PercentStacked;
                    else return Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked;
                }
                else if (i == StringTable.xjd(-301328989) || i == StringTable.xjd(-301187609) || i == StringTable.xjd(-301187625))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Cone100PercentStacked;
                    else return Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked;
                }
                else if (i == StringTable.xjd(-301329000))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked;
                    else return Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked;
                }
                else if (i == StringTable.xjd(-301329015) || i == StringTable.xjd(-301187643) || i == StringTable.xjd(-301187798))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked;
                    else return Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked;
                }
            }
            else if (e == StringTable.xjd(-301328096))
            {
                if (i == StringTable.xjd(-301378473))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.Column3DStacked;
                    else return Aspose.Cells.Charts.ChartType.Bar3DStacked;
                }
                else if (i == StringTable.xjd(-301328989) || i == StringTable.xjd(-301187609) || i == StringTable.xjd(-301187625))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.ConeStacked;
                    else return Aspose.Cells.Charts.ChartType.ConicalBarStacked;
                }
                else if (i == StringTable.xjd(-301329000))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.CylinderStacked;
                    else return Aspose.Cells.Charts.ChartType.CylindricalBarStacked;
                }
                else if (i == StringTable.xjd(-301329015) || i == StringTable.xjd(-301187643) || i == StringTable.xjd(-301187798))
                {
                    if (o) return Aspose.Cells.Charts.ChartType.PyramidStacked;
                    else return Aspose.Cells.Charts.ChartType.PyramidBarStacked;
                }
            }
        }

        // Shared fallback for an unmatched e, an unmatched i in the 3D branch, or a 2D call with
        // key -301253402, which is tested only in the 3D branch. A column request with unknown
        // strings therefore still comes back as Bar.
        return Aspose.Cells.Charts.ChartType.Bar;
    }

    /// <summary>
    /// Maps the six area types onto three grouping strings and drops the 2D/3D difference, which
    /// ParseAreaType restores from its bool. Any other chart type throws CellsException with
    /// InvalidData.
    /// </summary>
    internal static string AreaTypeName(Aspose.Cells.Charts.ChartType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.ChartType.Area:
            case Aspose.Cells.Charts.ChartType.Area3D:
                return StringTable.xjd(-301253402);

            case Aspose.Cells.Charts.ChartType.AreaStacked:
            case Aspose.Cells.Charts.ChartType.Area3DStacked:
                return StringTable.xjd(-301328096);

            case Aspose.Cells.Charts.ChartType.Area100PercentStacked:
            case Aspose.Cells.Charts.ChartType.Area3D100PercentStacked:
                return StringTable.xjd(-301103164);
        }

        throw new Aspose.Cells.CellsException(
             Aspose.Cells.ExceptionType.InvalidData,
             StringTable.xjd(-301187811)
            );
    }

    /// <summary>
    /// Inverse of AreaTypeName, where e true selects the 3D member of each pair. Unlike
    /// ParseLineType there is no default, so null, empty or unknown strings throw. Worked: key
    /// -301328096 with e false gives AreaStacked.
    /// </summary>
    internal static Aspose.Cells.Charts.ChartType ParseAreaType(string c, bool e)
    {
        if (c == StringTable.xjd(-301253402))
        {
            if (e)
                return Aspose.Cells.Charts.ChartType.Area3D;
            else
                return Aspose.Cells.Charts.ChartType.Area;
        }
        else if (c == StringTable.xjd(-301328096))
        {
            if (e)
                return Aspose.Cells.Charts.ChartType.Area3DStacked;
            else
                return Aspose.Cells.Charts.ChartType.AreaStacked;
        }
        else if (c == StringTable.xjd(-301103164))
        {
            if (e)
                return Aspose.Cells.Charts.ChartType.Area3D100PercentStacked;
            else
                return Aspose.Cells.Charts.ChartType.Area100PercentStacked;
        }

        throw new Aspose.Cells.CellsException(
            Aspose.Cells.ExceptionType.InvalidData,
            StringTable.xjd(-301187716)
           );
    }

    /// <summary>
    /// Collapses the marker and 3D line variants into the three grouping strings also used by
    /// AreaTypeName. Line3D writes the same string as Line, and ParseLineType never returns Line3D,
    /// so reading that string back yields Line or LineWithDataMarkers.
    /// </summary>
    internal static string LineTypeName(Aspose.Cells.Charts.ChartType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.ChartType.Line:
            case Aspose.Cells.Charts.ChartType.LineWithDataMarkers:
            case Aspose.Cells.Charts.ChartType.Line3D:
                return StringTable.xjd(-301253402);

            case Aspose.Cells.Charts.ChartType.LineStacked:
            case Aspose.Cells.Charts.ChartType.LineStackedWithDataMarkers:
                return StringTable.xjd(-301328096);

            case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
            case Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers:
                return StringTable.xjd(-301103164);
        }

        throw new Aspose.Cells.CellsException(
             Aspose.Cells.ExceptionType.InvalidData,
             StringTable.xjd(-301187748)
            );
    }

    /// <summary>
    /// c chooses the WithDataMarkers family. Null, empty and unrecognised grouping strings never
    /// throw; they fall back to the plain member of the chosen family. Worked: c true with key
    /// -301103164 gives Line100PercentStackedWithDataMarkers, and c false with an unknown string
    /// gives Line.
    /// </summary>
    internal static Aspose.Cells.Charts.ChartType ParseLineType(bool c, string e)
    {
        if (c)
        {
            // Null and empty are checked before any key comparison and give the same result as the
            // first key.
            if (string.IsNullOrEmpty(e))
                return Aspose.Cells.Charts.ChartType.LineWithDataMarkers;

            if (e == StringTable.xjd(-301253402))
                return Aspose.Cells.Charts.ChartType.LineWithDataMarkers;

            if (e == StringTable.xjd(-301328096))
                return Aspose.Cells.Charts.ChartType.LineStackedWithDataMarkers;

            if (e == StringTable.xjd(-301103164))
                return Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers;

            return Aspose.Cells.Charts.ChartType.LineWithDataMarkers;
        }

        if (string.IsNullOrEmpty(e))
            return Aspose.Cells.Charts.ChartType.Line;

        if (e == StringTable.xjd(-301253402))
            return Aspose.Cells.Charts.ChartType.Line;

        if (e == StringTable.xjd(-301328096))
            return Aspose.Cells.Charts.ChartType.LineStacked;

        if (e == StringTable.xjd(-301103164))
            return Aspose.Cells.Charts.ChartType.Line100PercentStacked;

        return Aspose.Cells.Charts.ChartType.Line;
    }

    /// <summary>
    /// Gives each of eleven marker types its own string, and ParseMarkerType maps every one of
    /// those strings back to the same value. Automatic has no case here and throws CellsException.
    /// </summary>
    internal static string MarkerName(Aspose.Cells.Charts.ChartMarkerType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.ChartMarkerType.Square:
                return StringTable.xjd(-301354261);

            case Aspose.Cells.Charts.ChartMarkerType.Diamond:
                return StringTable.xjd(-301309340);

            case Aspose.Cells.Charts.ChartMarkerType.Triangle:
                return StringTable.xjd(-301194644);

            case Aspose.Cells.Charts.ChartMarkerType.SquareX:
                return StringTable.xjd(-301208323);

            case Aspose.Cells.Charts.ChartMarkerType.SquareStar:
                return StringTable.xjd(-301302266);

            case Aspose.Cells.Charts.ChartMarkerType.Dot:
                return StringTable.xjd(-301194508);

            case Aspose.Cells.Charts.ChartMarkerType.Dash:
                return StringTable.xjd(-301306572);

            case Aspose.Cells.Charts.ChartMarkerType.Circle:
                return StringTable.xjd(-301354248);

            case Aspose.Cells.Charts.ChartMarkerType.SquarePlus:
                return StringTable.xjd(-301302263);

            case Aspose.Cells.Charts.ChartMarkerType.None:
                return StringTable.xjd(-301365065);

            case Aspose.Cells.Charts.ChartMarkerType.Picture:
                return StringTable.xjd(-301123426);
        }

        throw new Aspose.Cells.CellsException(
            Aspose.Cells.ExceptionType.InvalidData,
            StringTable.xjd(-301190477)
           );
    }

    /// <summary>
    /// Accepts the eleven strings MarkerName writes plus key -301210936, which yields Automatic;
    /// ParseSplitType reads that same key as Position. A null string skips every test and throws,
    /// as does any unknown string.
    /// </summary>
    internal static Aspose.Cells.Charts.ChartMarkerType ParseMarkerType(string c)
    {
        if (c != null)
        {
            if (c == StringTable.xjd(-301210936))
                return Aspose.Cells.Charts.ChartMarkerType.Automatic;

            if (c == StringTable.xjd(-301354261))
                return Aspose.Cells.Charts.ChartMarkerType.Square;

            if (c == StringTable.xjd(-301309340))
                return Aspose.Cells.Charts.ChartMarkerType.Diamond;

            if (c == StringTable.xjd(-301194644))
                return Aspose.Cells.Charts.ChartMarkerType.Triangle;

            if (c == StringTable.xjd(-301354248))
                return Aspose.Cells.Charts.ChartMarkerType.Circle;

            if (c == StringTable.xjd(-301208323))
                return Aspose.Cells.Charts.ChartMarkerType.SquareX;

            if (c == StringTable.xjd(-301194508))
                return Aspose.Cells.Charts.ChartMarkerType.Dot;

            if (c == StringTable.xjd(-301306572))
                return Aspose.Cells.Charts.ChartMarkerType.Dash;

            if (c == StringTable.xjd(-301302266))
                return Aspose.Cells.Charts.ChartMarkerType.SquareStar;

            if (c == StringTable.xjd(-301302263))
                return Aspose.Cells.Charts.ChartMarkerType.SquarePlus;

            if (c == StringTable.xjd(-301123426))
                return Aspose.Cells.Charts.ChartMarkerType.Picture;

            if (c == StringTable.xjd(-301365065))
                return Aspose.Cells.Charts.ChartMarkerType.None;
        }

        throw new Aspose.Cells.CellsException(
          Aspose.Cells.ExceptionType.InvalidData,
          StringTable.xjd(-301190511)
         );
    }

    /// <summary>
    /// Returns an index from the font list e.cjfg(). The first existing font o for which c.cetm(o)
    /// is true wins, and its cfev() value is returned while c is left unadded. Otherwise c is given
    /// an index through cfet and appended with AddFont. The scan is linear in the font count on
    /// every call.
    /// </summary>
    internal static int FindOrAddFontIndex(Aspose.Cells.Font c, Aspose.Cells.WorksheetCollection e)
    {
        var g = e.cjfg();
        for (int i = 0; i < g.Count; i++)
        {
            Aspose.Cells.Font o = g[i];
            // The first match wins even if later fonts would also match.
            if (c.cetm(o))
                return o.cfev();
        }

        // Once the list holds more than three fonts, one index value is skipped. Worked: with 3
        // fonts the new font gets 3, with 4 it gets 5, and with 5 it gets 6, so this method never
        // hands out 4.
        if (g.Count > 3)
            c.cfet(g.Count + 1);
        else
            c.cfet(g.Count);

        g.AddFont(c);

        // This is the index given to the font above, not the list's count after the add.
        return c.cfev();
    }

    /// <summary>
    /// Builds a fresh font, lets ApplyToFont write the overlay into it, then reuses a matching font
    /// from the list or adds this one, and returns the resulting index.
    /// </summary>
    internal static int AddDefaultFont(StyleOverlay c, Aspose.Cells.WorksheetCollection e)
    {
        Aspose.Cells.Font i = null;
        // A TextOptions is made when the overlay has rich text runs, and a plain Font otherwise.
        // TextOptions is assignable to Font here, so the rest of the method and FindOrAddFontIndex
        // treat both kinds alike.
        i = c.RichTextRuns == null ? new Aspose.Cells.Font(e, (object)null, false, true)
            : new Aspose.Cells.Drawing.Texts.TextOptions(e, null);
        c.ApplyToFont(i);
        return EnumStringConverter.FindOrAddFontIndex(i, e);
    }

    /// <summary>
    /// Same as AddDefaultFont, except that the name g is set before ApplyToFont runs, so anything
    /// ApplyToFont writes to the font comes after the name.
    /// </summary>
    internal static int AddNamedFont(StyleOverlay c, Aspose.Cells.WorksheetCollection e, string g)
    {
        Aspose.Cells.Font i = null;
        i = c.RichTextRuns == null ? new Aspose.Cells.Font(e, (object)null, false, true)
            : new Aspose.Cells.Drawing.Texts.TextOptions(e, null);
        i.Name = g;
        c.ApplyToFont(i);
        return EnumStringConverter.FindOrAddFontIndex(i, e);
    }

    /// <summary>
    /// Starts like AddDefaultFont, then adjusts size and name against the reference font g before
    /// the find-or-add step, so the lookup compares the adjusted font.
    /// </summary>
    internal static int AddFontMatchingStyle(StyleOverlay c, Aspose.Cells.WorksheetCollection e, Aspose.Cells.Font g)
    {
        Aspose.Cells.Font i = null;
        i = c.RichTextRuns == null ? new Aspose.Cells.Font(e, (object)null, false, true)
            : new Aspose.Cells.Drawing.Texts.TextOptions(e, null);
        c.ApplyToFont(i);
        // When the sizes differ after the overlay, g's DoubleSize is copied over. This runs before
        // the overlay-size check below, so a flagged overlay size set there replaces it.
        if (g.Size != i.Size)
            i.DoubleSize = g.DoubleSize;

        // The overlay size counts only when it is positive and bltt reports OptionFlags2.FontSize.
        // It is truncated to int: 10.5 becomes 10, and if the font's Size is 11, Size is set to
        // 10. A zero or negative size leaves the font unchanged.
        if (c.GetFontSize() > 0 && c.ChangeFlags.bltt(OptionFlags2.FontSize) && (int)c.GetFontSize() != i.Size)
            i.Size = (int)c.GetFontSize();

        // A non-null but empty run list from GetRichTextRuns() makes the font take g's name. A
        // null list keeps the name from ApplyToFont.
        if (c.GetRichTextRuns() != null && c.GetRichTextRuns().Count == 0)
            i.Name = g.Name;

        return EnumStringConverter.FindOrAddFontIndex(i, e);
    }

    /// <summary>
    /// Maps the four split types to their strings, and ParseSplitType reads each string back to the
    /// same value. Any other value throws CellsException.
    /// </summary>
    internal static string SplitTypeName(Aspose.Cells.Charts.ChartSplitType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.ChartSplitType.Custom:
                return StringTable.xjd(-301188009);

            case Aspose.Cells.Charts.ChartSplitType.PercentValue:
                return StringTable.xjd(-301252847);

            case Aspose.Cells.Charts.ChartSplitType.Position:
                return StringTable.xjd(-301129266);

            case Aspose.Cells.Charts.ChartSplitType.Value:
                return StringTable.xjd(-301377566);
        }

        throw new Aspose.Cells.CellsException(
         Aspose.Cells.ExceptionType.InvalidData,
         StringTable.xjd(-301190418)
        );
    }

    /// <summary>
    /// Besides the four strings SplitTypeName writes, key -301210936 is also accepted and yields
    /// Position, so two strings map to Position. Null or unknown input throws.
    /// </summary>
    internal static Aspose.Cells.Charts.ChartSplitType ParseSplitType(string c)
    {
        if (c == StringTable.xjd(-301210936))
            return Aspose.Cells.Charts.ChartSplitType.Position;

        if (c == StringTable.xjd(-301188009))
            return Aspose.Cells.Charts.ChartSplitType.Custom;

        if (c == StringTable.xjd(-301252847))
            return Aspose.Cells.Charts.ChartSplitType.PercentValue;

        if (c == StringTable.xjd(-301129266))
            return Aspose.Cells.Charts.ChartSplitType.Position;

        if (c == StringTable.xjd(-301377566))
            return Aspose.Cells.Charts.ChartSplitType.Value;

        throw new Aspose.Cells.CellsException(
               Aspose.Cells.ExceptionType.InvalidData,
               StringTable.xjd(-301190451)
              );
    }

    /// <summary>
    /// Returns true only for a non-null string equal to one of sixteen key strings. Null returns
    /// false without throwing.
    /// </summary>
    internal static bool IsKnownOptionName(string c)
    {
        if (c != null)
        {
            return c == StringTable.xjd(-301138850)
                || c == StringTable.xjd(-301138834)
                || c == StringTable.xjd(-301138500)
                || c == StringTable.xjd(-301138866)
                || c == StringTable.xjd(-301138526)
                || c == StringTable.xjd(-301138817)
                || c == StringTable.xjd(-301138936)
                || c == StringTable.xjd(-301138902)
                || c == StringTable.xjd(-301138885)
                || c == StringTable.xjd(-301138919)
                || c == StringTable.xjd(-301138544)
                || c == StringTable.xjd(-301138555)
                || c == StringTable.xjd(-301138742)
                || c == StringTable.xjd(-301138727)
                || c == StringTable.xjd(-301138454)
                || c == StringTable.xjd(-301138466);
        }

        return false;
    }

    /// <summary>
    /// Tests against the same sixteen key strings, in the same order, as IsKnownOptionName, so both
    /// give the same result for any input.
    /// </summary>
    internal static bool IsKnownOptionKey(string c)
    {
        if (c != null)
        {
            return c == StringTable.xjd(-301138850)
                || c == StringTable.xjd(-301138834)
                || c == StringTable.xjd(-301138500)
                || c == StringTable.xjd(-301138866)
                || c == StringTable.xjd(-301138526)
                || c == StringTable.xjd(-301138817)
                || c == StringTable.xjd(-301138936)
                || c == StringTable.xjd(-301138902)
                || c == StringTable.xjd(-301138885)
                || c == StringTable.xjd(-301138919)
                || c == StringTable.xjd(-301138544)
                || c == StringTable.xjd(-301138555)
                || c == StringTable.xjd(-301138742)
                || c == StringTable.xjd(-301138727)
                || c == StringTable.xjd(-301138454)
                || c == StringTable.xjd(-301138466);
        }

        return false;
    }

    /// <summary>
    /// Scatter and ScatterConnectedByLinesWithDataMarker share one string, which ParseScatterType
    /// reads as ScatterConnectedByLinesWithDataMarker. The other three connected variants each have
    /// their own string, and any other type throws.
    /// </summary>
    internal static string ScatterTypeName(Aspose.Cells.Charts.ChartType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.ChartType.Scatter:
                return StringTable.xjd(-301190620);

            case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker:
                return StringTable.xjd(-301190620);

            case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
                return StringTable.xjd(-301321901);

            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
                return StringTable.xjd(-301190645);

            case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
                return StringTable.xjd(-301083227);
        }

        throw new Aspose.Cells.CellsException(
            Aspose.Cells.ExceptionType.InvalidData,
            StringTable.xjd(-301190536)
             );
    }

    /// <summary>
    /// Null or empty input gives plain Scatter, and so do the marker None key -301365065 and key
    /// -301082651. The four connected strings map back one to one, and anything else throws.
    /// </summary>
    internal static Aspose.Cells.Charts.ChartType ParseScatterType(string c)
    {
        if (string.IsNullOrEmpty(c))
            return Aspose.Cells.Charts.ChartType.Scatter;

        if (c == StringTable.xjd(-301365065) || c == StringTable.xjd(-301082651))
            return Aspose.Cells.Charts.ChartType.Scatter;

        if (c == StringTable.xjd(-301190620))
            return Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker;

        if (c == StringTable.xjd(-301321901))
            return Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker;

        if (c == StringTable.xjd(-301190645))
            return Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker;

        if (c == StringTable.xjd(-301083227))
            return Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker;

        throw new Aspose.Cells.CellsException(
             Aspose.Cells.ExceptionType.InvalidData,
             StringTable.xjd(-301190564)
            );
    }

    /// <summary>
    /// Maps three radar types to three strings. RadarWithDataMarkers uses key -301082651, and
    /// ParseRadarType needs a marker type to read that key back.
    /// </summary>
    internal static string RadarTypeName(Aspose.Cells.Charts.ChartType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.ChartType.RadarWithDataMarkers:
                return StringTable.xjd(-301082651);

            case Aspose.Cells.Charts.ChartType.Radar:
                return StringTable.xjd(-301253402);

            case Aspose.Cells.Charts.ChartType.RadarFilled:
                return StringTable.xjd(-301133030);
        }

        throw new Aspose.Cells.CellsException(
             Aspose.Cells.ExceptionType.InvalidData,
             StringTable.xjd(-301190212)
            );
    }

    /// <summary>
    /// For key -301082651 the marker type c decides: any value but None gives RadarWithDataMarkers,
    /// and None gives Radar. Worked: the string from RadarTypeName(RadarWithDataMarkers), parsed
    /// with c None, returns Radar. The other two strings ignore c, and unknown or null strings
    /// throw.
    /// </summary>
    internal static Aspose.Cells.Charts.ChartType ParseRadarType(Aspose.Cells.Charts.ChartMarkerType c, string e)
    {
        if (e == StringTable.xjd(-301082651))
        {
            if (c != Aspose.Cells.Charts.ChartMarkerType.None)
                return Aspose.Cells.Charts.ChartType.RadarWithDataMarkers;
            else
                return Aspose.Cells.Charts.ChartType.Radar;
        }

        if (e == StringTable.xjd(-301253402))
            return Aspose.Cells.Charts.ChartType.Radar;

        if (e == StringTable.xjd(-301133030))
            return Aspose.Cells.Charts.ChartType.RadarFilled;

        throw new Aspose.Cells.CellsException(
             Aspose.Cells.ExceptionType.InvalidData,
             StringTable.xjd(-301190254)
            );
    }

    /// <summary>
    /// Names the shape family of a 3D bar or column type, using the first string of each shape
    /// group tested in ParseChartType. Every other type, including flat Bar and Column, returns
    /// null rather than throwing.
    /// </summary>
    internal static string ShapeFamilyName(Aspose.Cells.Charts.ChartType c)
    {
        switch (c)
        {
            case Aspose.Cells.Charts.ChartType.Bar3DClustered:
            case Aspose.Cells.Charts.ChartType.Bar3DStacked:
            case Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked:
            case Aspose.Cells.Charts.ChartType.Column3D:
            case Aspose.Cells.Charts.ChartType.Column3DClustered:
            case Aspose.Cells.Charts.ChartType.Column3DStacked:
            case Aspose.Cells.Charts.ChartType.Column3D100PercentStacked:
                return StringTable.xjd(-301378473);

            case Aspose.Cells.Charts.ChartType.Cone:
            case Aspose.Cells.Charts.ChartType.ConeStacked:
            case Aspose.Cells.Charts.ChartType.Cone100PercentStacked:
            case Aspose.Cells.Charts.ChartType.ConicalBar:
            case Aspose.Cells.Charts.ChartType.ConicalBarStacked:
            case Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.ConicalColumn3D:
                return StringTable.xjd(-301328989);

            case Aspose.Cells.Charts.ChartType.Cylinder:
            case Aspose.Cells.Charts.ChartType.CylinderStacked:
            case Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalBar:
            case Aspose.Cells.Charts.ChartType.CylindricalBarStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.CylindricalColumn3D:
                return StringTable.xjd(-301329000);

            case Aspose.Cells.Charts.ChartType.Pyramid:
            case Aspose.Cells.Charts.ChartType.PyramidStacked:
            case Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked:
            case Aspose.Cells.Charts.ChartType.PyramidBar:
            case Aspose.Cells.Charts.ChartType.PyramidBarStacked:
            case Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked:
            case Aspose.Cells.Charts.ChartType.PyramidColumn3D:
                return StringTable.xjd(-301329015);
        }

        return null;
    }

}
