/*
 * Converts between drawing-related enums and their text forms, using keyed strings from
 * StringTable.xjd for every literal. Paired ToText and Parse methods for the same enum mostly use
 * the same table keys, and each parser falls back to a fixed default when nothing matches. The
 * parsers for short enums lower-case their input before comparing. The long shape and control
 * parsers compare case-sensitively and first branch on string length, then on one character, so
 * that only a few full comparisons run per call. No instance state exists; every member is static.
 */
using System;

/// <summary>
/// Stateless helper: all conversion methods are static, so callers never need an instance.
/// </summary>
internal sealed class DrawingEnumConverter
{
    /// <summary>
    /// Has no body; no member reads or writes instance data.
    /// </summary>
    public DrawingEnumConverter()
    {
    }

    /// <summary>
    /// Each case returns the text for the table key that ParsePageBreakMode tests for the same
    /// value, so writing and then parsing a value gives it back.
    /// </summary>
    internal static string ToText(PageBreakMode c)
    {
        switch (c)
        {
            case PageBreakMode.Column: return StringTable.xjd(-301261820);
            case PageBreakMode.Auto: return StringTable.xjd(-301210936);
            case PageBreakMode.Page: return StringTable.xjd(-301306619);
            // Uses the Auto key, the same value ParsePageBreakMode falls back to, so an undefined
            // enum value reads back as Auto.
            default: return StringTable.xjd(-301210936);
        }
    }

    /// <summary>
    /// Lower-cases the input and tests it against the Auto, Column and Page keys in that order; any
    /// other text gives Auto. A null argument throws at the ToLower call because it is dereferenced
    /// first.
    /// </summary>
    internal static PageBreakMode ParsePageBreakMode(string c)
    {
        // ToLower uses the current culture, and the table strings are compared against the lowered
        // text, so a table string containing upper-case letters could never match here.
        string e = c.ToLower();
        if (e != null)
        {
            if (e == StringTable.xjd(-301210936))
            {
                return PageBreakMode.Auto;
            }
            if (e == StringTable.xjd(-301261820))
            {
                return PageBreakMode.Column;
            }
            if (e == StringTable.xjd(-301306619))
            {
                return PageBreakMode.Page;
            }
        }
        // Unrecognised text, including an empty string, maps to Auto rather than throwing.
        return PageBreakMode.Auto;
    }

    /// <summary>
    /// Lower-cases the input, branches on its length, then on its first character, and only then
    /// compares the whole string with a table key; unmatched text gives Left. For example, a
    /// two-character input starting with 'r' is compared only with the BottomRight key, and a
    /// three-character input reaches no case and returns Left.
    /// </summary>
    internal static AnchorKind ParseAnchorKind(string c)
    {
        // A null argument throws here, before any comparison runs.
        string e = c.ToLower();
        if (e != null)
        {
            int g = e.Length;
            // A table string can only be matched inside the branch for its own length and first
            // letter, so changing a key's text means moving its test to the matching case.
            switch (g)
            {
                case 5:
                    // Under the 't' case two keys are tried in order; the first equal one wins.
                    switch (e[0])
                    {
                        case 't':
                            if (e == StringTable.xjd(-301260873)) return AnchorKind.TopLeft;
                            if (e == StringTable.xjd(-301306510)) return AnchorKind.TopRight;
                            break;
                        case 'r':
                            if (e == StringTable.xjd(-301306514)) return AnchorKind.Right;
                            break;
                        case 'l':
                            if (e == StringTable.xjd(-301306534)) return AnchorKind.Left;
                            break;
                    }
                    break;
                // Only the first character picks which single key is compared, so two keys of this
                // length with the same first letter would need a second test in one case.
                case 2:
                    switch (e[0])
                    {
                        case 'r': if (e == StringTable.xjd(-301306547)) return AnchorKind.BottomRight; break;
                        case 'l': if (e == StringTable.xjd(-301306556)) return AnchorKind.BottomLeft; break;
                        case 't': if (e == StringTable.xjd(-301306538)) return AnchorKind.Bottom; break;
                    }
                    break;
                // Shares its key with PageBreakMode.Page, so the same text parses as Page there
                // and as None here.
                case 4: if (e == StringTable.xjd(-301306619)) return AnchorKind.None; break;
            }
        }
        // Left is the fallback for every unmatched length, letter or full comparison.
        return AnchorKind.Left;
    }

    /// <summary>
    /// Uses the same key per value as ParseAnchorKind, so each of the eight values round-trips.
    /// </summary>
    internal static string ToText(AnchorKind c)
    {
        switch (c)
        {
            case AnchorKind.TopLeft: return StringTable.xjd(-301260873);
            case AnchorKind.TopRight: return StringTable.xjd(-301306510);
            case AnchorKind.BottomLeft: return StringTable.xjd(-301306556);
            case AnchorKind.Right: return StringTable.xjd(-301306514);
            case AnchorKind.Left: return StringTable.xjd(-301306534);
            case AnchorKind.None: return StringTable.xjd(-301306619);
            case AnchorKind.Bottom: return StringTable.xjd(-301306538);
            case AnchorKind.BottomRight: return StringTable.xjd(-301306547);
            // Writes the Left key for undefined values, matching the parser's fallback.
            default: return StringTable.xjd(-301306534);
        }
    }

    /// <summary>
    /// Lower-cases the input, tests the Category key first, then Series, Value and Domain; anything
    /// else, including an empty string, gives None. A null argument throws at ToLower.
    /// </summary>
    internal static FormKind ParseFormKind(string c)
    {
        string e = c.ToLower();
        // The negated test puts Category as the first match; its result is returned only after the
        // other branch is skipped.
        if (!(e == StringTable.xjd(-301309261)))
        {
            if (e == StringTable.xjd(-301242147))
            {
                return FormKind.Series;
            }
            if (e == StringTable.xjd(-301309267))
            {
                return FormKind.Value;
            }
            if (e == StringTable.xjd(-301309285))
            {
                return FormKind.Domain;
            }
            // None is the parser's fallback, so unknown text never throws.
            return FormKind.None;
        }
        return FormKind.Category;
    }

    /// <summary>
    /// Category, Series, Value and Domain use the same keys that ParseFormKind tests; Domain's key
    /// is also used by the TextKind methods.
    /// </summary>
    internal static string ToText(FormKind c)
    {
        switch (c)
        {
            case FormKind.Category:
                return StringTable.xjd(-301309261);

            case FormKind.Series:
                return StringTable.xjd(-301242147);

            case FormKind.Value:
                return StringTable.xjd(-301309267);

            case FormKind.Domain:
                return StringTable.xjd(-301309285);

            // None and any undefined value share one key, which is also written for non-solid
            // BackgroundType and for FillType.None.
            default:
                return StringTable.xjd(-301365065);
        }
    }

    /// <summary>
    /// Lower-cases the input and tests the Horizontal key, then Vertical, then Domain; other text
    /// gives None. A null argument throws at ToLower.
    /// </summary>
    internal static TextKind ParseTextKind(string c)
    {
        string e = c.ToLower();
        // The key tested for Horizontal here differs from the key ToText writes for Horizontal;
        // the same holds for Vertical.
        if (!(e == StringTable.xjd(-301309289)))
        {
            if (e == StringTable.xjd(-301309310))
            {
                return TextKind.Vertical;
            }
            if (e == StringTable.xjd(-301309285))
            {
                return TextKind.Domain;
            }
            return TextKind.None;
        }
        return TextKind.Horizontal;
    }

    /// <summary>
    /// Writes Horizontal and Vertical with keys other than the ones ParseTextKind compares against;
    /// only Domain uses the same key in both directions.
    /// </summary>
    internal static string ToText(TextKind c)
    {
        switch (c)
        {
            // The key here is not one ParseTextKind tests for Horizontal.
            case TextKind.Horizontal:
                return StringTable.xjd(-301309198);

            case TextKind.Vertical:
                return StringTable.xjd(-301309203);

            // Shares this key with FormKind.Domain, so the same text serves both enums.
            case TextKind.Domain:
                return StringTable.xjd(-301309285);

            default:
                return StringTable.xjd(-301365065);
        }
    }

    /// <summary>
    /// Compares the raw input without lower-casing, so only an exact match of the Solid key gives
    /// Solid; any other text, and null (string equality with null is false), gives None.
    /// </summary>
    internal static Aspose.Cells.BackgroundType ParseBackgroundType(string c)
    {
        // The negated test returns None first; Solid is reached only on an exact match.
        if (!(c == StringTable.xjd(-301364864)))
        {
            return Aspose.Cells.BackgroundType.None;
        }
        return Aspose.Cells.BackgroundType.Solid;
    }

    /// <summary>
    /// Solid and None are the only outcomes of the parser, so every other enum value is written as
    /// the None key and reads back as None.
    /// </summary>
    internal static string ToText(Aspose.Cells.BackgroundType c)
    {
        if (c == Aspose.Cells.BackgroundType.Solid)
        {
            return StringTable.xjd(-301364864);
        }
        return StringTable.xjd(-301365065);
    }

    /// <summary>
    /// Maps shape text to AutoShapeType by branching on length, then on one character at a fixed
    /// index, then on a full case-sensitive comparison. Null and any unmatched text give Unknown.
    /// For example, a 14-character string ending in 't' is compared with the StripedRightArrow key
    /// and then with the FlowChartSort key, while a 30-character string has no case and returns
    /// Unknown.
    /// </summary>
    internal static Aspose.Cells.Drawing.AutoShapeType ParseAutoShapeType(string c)
    {
        // Null skips all branches and reaches the Unknown return instead of throwing.
        if (c != null)
        {
            int e = c.Length;
            // In every case the character index used is below the case's length, so the indexers
            // cannot run past the end of the string.
            switch (e)
            {
                // For this length the second character, index 1, picks the key.
                case 4:
                    switch (c[1])
                    {
                        case 'a': if (c == StringTable.xjd(-301309241)) return Aspose.Cells.Drawing.AutoShapeType.Explosion2; break;
                        case 'e': if (c == StringTable.xjd(-301286114)) return Aspose.Cells.Drawing.AutoShapeType.Rectangle; break;
                        case 'i': if (c == StringTable.xjd(-301309219)) return Aspose.Cells.Drawing.AutoShapeType.Donut; break;
                        case 'u': if (c == StringTable.xjd(-301309238)) return Aspose.Cells.Drawing.AutoShapeType.Cube; break;
                    }
                    break;
                // Index 10 separates the four keys of length 15; a new key of this length must
                // differ from them at that position or share a case.
                case 15:
                    switch (c[10])
                    {
                        case 'a': if (c == StringTable.xjd(-301309380)) return Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle; break;
                        case 'c': if (c == StringTable.xjd(-301309326)) return Aspose.Cells.Drawing.AutoShapeType.VerticalScroll; break;
                        case 'd': if (c == StringTable.xjd(-301309432)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartDelay; break;
                        case 'm': if (c == StringTable.xjd(-301309402)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartMerge; break;
                    }
                    break;
                case 7:
                    switch (c[1])
                    {
                        case 'a': if (c == StringTable.xjd(-301241433)) return Aspose.Cells.Drawing.AutoShapeType.Unknown; break;
                        case 'c': if (c == StringTable.xjd(-301309376)) return Aspose.Cells.Drawing.AutoShapeType.Octagon; break;
                        case 'e': if (c == StringTable.xjd(-301309354)) return Aspose.Cells.Drawing.AutoShapeType.Hexagon; break;
                        case 'h': if (c == StringTable.xjd(-301309006)) return Aspose.Cells.Drawing.AutoShapeType.Chevron; break;
                        case 'i': if (c == StringTable.xjd(-301309340)) return Aspose.Cells.Drawing.AutoShapeType.Diamond; break;
                        case 'l': if (c == StringTable.xjd(-301244156)) return Aspose.Cells.Drawing.AutoShapeType.Oval; break;
                    }
                    break;
                // The 'f' branch holds two keys and tries them in order, since the first letter
                // alone cannot tell them apart.
                case 18:
                    switch (c[0])
                    {
                        case 'd': if (c == StringTable.xjd(-301308942)) return Aspose.Cells.Drawing.AutoShapeType.DownArrowCallout; break;
                        case 'f':
                            if (c == StringTable.xjd(-301308992)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartDecision;
                            if (c == StringTable.xjd(-301309137)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartDocument;
                            break;
                        case 'i': if (c == StringTable.xjd(-301309012)) return Aspose.Cells.Drawing.AutoShapeType.IsoscelesTriangle; break;
                        case 'l': if (c == StringTable.xjd(-301309045)) return Aspose.Cells.Drawing.AutoShapeType.LeftArrowCallout; break;
                        case 'q': if (c == StringTable.xjd(-301308967)) return Aspose.Cells.Drawing.AutoShapeType.QuadArrowCallout; break;
                    }
                    break;
                // Index 13 is the last character for this length, which separates the three
                // numbered LineCalloutWithBorder keys.
                case 14:
                    switch (c[13])
                    {
                        case '1': if (c == StringTable.xjd(-301309808)) return Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1; break;
                        case '2': if (c == StringTable.xjd(-301309701)) return Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2; break;
                        case '3': if (c == StringTable.xjd(-301309714)) return Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3; break;
                        case 'a': if (c == StringTable.xjd(-301309766)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartData; break;
                        case 'd': if (c == StringTable.xjd(-301309779)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartCard; break;
                        case 'e': if (c == StringTable.xjd(-301309162)) return Aspose.Cells.Drawing.AutoShapeType.RightTriangle; break;
                        // Two keys share the final letter here, so both are compared in order.
                        case 't':
                            if (c == StringTable.xjd(-301309063)) return Aspose.Cells.Drawing.AutoShapeType.StripedRightArrow;
                            if (c == StringTable.xjd(-301309076)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartSort;
                            break;
                        case 'w': if (c == StringTable.xjd(-301309097)) return Aspose.Cells.Drawing.AutoShapeType.CircularArrow; break;
                    }
                    break;
                case 9:
                    switch (c[0])
                    {
                        case 'b': if (c == StringTable.xjd(-301309759)) return Aspose.Cells.Drawing.AutoShapeType.BlockArc; break;
                        case 'c': if (c == StringTable.xjd(-301333583)) return Aspose.Cells.Drawing.AutoShapeType.BentConnector2; break;
                        case 'm': if (c == StringTable.xjd(-301309903)) return Aspose.Cells.Drawing.AutoShapeType.LeftUpArrow; break;
                        case 't': if (c == StringTable.xjd(-301309743)) return Aspose.Cells.Drawing.AutoShapeType.Trapezoid; break;
                    }
                    break;
                case 13:
                    switch (c[0])
                    {
                        case 'c': if (c == StringTable.xjd(-301309843)) return Aspose.Cells.Drawing.AutoShapeType.CloudCallout; break;
                        // Some keys, here and in the length 7, 10 and 12 cases, are explicitly
                        // mapped to Unknown, which gives the same result as falling through.
                        case 'n': if (c == StringTable.xjd(-301309871)) return Aspose.Cells.Drawing.AutoShapeType.Unknown; break;
                        case 'p': if (c == StringTable.xjd(-301309919)) return Aspose.Cells.Drawing.AutoShapeType.Parallelogram; break;
                        case 'r': if (c == StringTable.xjd(-301309831)) return Aspose.Cells.Drawing.AutoShapeType.OvalCallout; break;
                        case 'u': if (c == StringTable.xjd(-301309931)) return Aspose.Cells.Drawing.AutoShapeType.UpDownArrow; break;
                    }
                    break;
                case 8:
                    switch (c[0])
                    {
                        case 'p': if (c == StringTable.xjd(-301309883)) return Aspose.Cells.Drawing.AutoShapeType.RegularPentagon; break;
                        case 'u': if (c == StringTable.xjd(-301309514)) return Aspose.Cells.Drawing.AutoShapeType.UpArrow; break;
                    }
                    break;
                case 5:
                    switch (c[4])
                    {
                        case '4': if (c == StringTable.xjd(-301309553)) return Aspose.Cells.Drawing.AutoShapeType.Star4; break;
                        case '5': if (c == StringTable.xjd(-301309445)) return Aspose.Cells.Drawing.AutoShapeType.Star5; break;
                        case '8': if (c == StringTable.xjd(-301309449)) return Aspose.Cells.Drawing.AutoShapeType.Star8; break;
                        case 'e': if (c == StringTable.xjd(-301242167)) return Aspose.Cells.Drawing.AutoShapeType.Frame; break;
                        case 'r': if (c == StringTable.xjd(-301309549)) return Aspose.Cells.Drawing.AutoShapeType.FoldedCorner; break;
                        case 's': if (c == StringTable.xjd(-301309529)) return Aspose.Cells.Drawing.AutoShapeType.Cross; break;
                    }
                    break;
                case 3:
                    switch (c[0])
                    {
                        case 'c': if (c == StringTable.xjd(-301309469)) return Aspose.Cells.Drawing.AutoShapeType.Can; break;
                        case 's': if (c == StringTable.xjd(-301309479)) return Aspose.Cells.Drawing.AutoShapeType.Sun; break;
                    }
                    break;
                case 10:
                    switch (c[0])
                    {
                        case 'd': if (c == StringTable.xjd(-301309498)) return Aspose.Cells.Drawing.AutoShapeType.DownArrow; break;
                        case 'l': if (c == StringTable.xjd(-301309481)) return Aspose.Cells.Drawing.AutoShapeType.LeftArrow; break;
                        // An explicit Unknown mapping; unlike the fallback, it still costs a full
                        // string comparison.
                        case 'm': if (c == StringTable.xjd(-301309660)) return Aspose.Cells.Drawing.AutoShapeType.Unknown; break;
                        case 'q': if (c == StringTable.xjd(-301309643)) return Aspose.Cells.Drawing.AutoShapeType.QuadArrow; break;
                    }
                    break;
                case 16:
                    switch (c[0])
                    {
                        case 'l': if (c == StringTable.xjd(-301309575)) return Aspose.Cells.Drawing.AutoShapeType.LeftRightArrow; break;
                        case 'u': if (c == StringTable.xjd(-301309598)) return Aspose.Cells.Drawing.AutoShapeType.UpArrowCallout; break;
                    }
                    break;
                case 19:
                    switch (c[1])
                    {
                        case 'e': if (c == StringTable.xjd(-301308283)) return Aspose.Cells.Drawing.AutoShapeType.RectangularCallout; break;
                        case 'i': if (c == StringTable.xjd(-301308239)) return Aspose.Cells.Drawing.AutoShapeType.RightArrowCallout; break;
                        case 'l': if (c == StringTable.xjd(-301308257)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartConnector; break;
                        case 'o': if (c == StringTable.xjd(-301309621)) return Aspose.Cells.Drawing.AutoShapeType.NotchedRightArrow; break;
                    }
                    break;
                case 21:
                    switch (c[10])
                    {
                        case 'p': if (c == StringTable.xjd(-301308376)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartPreparation; break;
                        case 'r': if (c == StringTable.xjd(-301308212)) return Aspose.Cells.Drawing.AutoShapeType.UpDownArrowCallout; break;
                        case 's': if (c == StringTable.xjd(-301308396)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartStoredData; break;
                    }
                    break;
                case 17:
                    switch (c[10])
                    {
                        case '-': if (c == StringTable.xjd(-301308016)) return Aspose.Cells.Drawing.AutoShapeType.HorizontalScroll; break;
                        case 'c': if (c == StringTable.xjd(-301308328)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartCollate; break;
                        case 'd': if (c == StringTable.xjd(-301307992)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartDisplay; break;
                        case 'e': if (c == StringTable.xjd(-301308352)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartExtract; break;
                        case 'p': if (c == StringTable.xjd(-301308304)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartProcess; break;
                    }
                    break;
                case 28:
                    switch (c[10])
                    {
                        case 'o': if (c == StringTable.xjd(-301307939)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartOffpageConnector; break;
                        case 'p': if (c == StringTable.xjd(-301307912)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartPredefinedProcess; break;
                    }
                    break;
                case 27:
                    switch (c[10])
                    {
                        case 'a': if (c == StringTable.xjd(-301308110)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartAlternateProcess; break;
                        case 's': if (c == StringTable.xjd(-301308144)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartSequentialAccessStorage; break;
                    }
                    break;
                case 26:
                    switch (c[10])
                    {
                        case 'i': if (c == StringTable.xjd(-301308042)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartInternalStorage; break;
                        case 'm': if (c == StringTable.xjd(-301308075)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartManualOperation; break;
                        case 's': if (c == StringTable.xjd(-301308748)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartSummingJunction; break;
                    }
                    break;
                case 23:
                    switch (c[11])
                    {
                        case 'a': if (c == StringTable.xjd(-301308683)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartMagneticDisk; break;
                        case 'u': if (c == StringTable.xjd(-301308789)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartMultidocument; break;
                    }
                    break;
                case 22:
                    switch (c[10])
                    {
                        case 'm': if (c == StringTable.xjd(-301308868)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartManualInput; break;
                        case 'p': if (c == StringTable.xjd(-301308897)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartPunchedTape; break;
                    }
                    break;
                case 12:
                    switch (c[0])
                    {
                        // This key is the one ToText writes for Unknown and for every unlisted
                        // value, so that output parses back as Unknown.
                        case 'c': if (c == StringTable.xjd(-301333599)) return Aspose.Cells.Drawing.AutoShapeType.Unknown; break;
                        case 'f': if (c == StringTable.xjd(-301308806)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartOr; break;
                    }
                    break;
                // Lengths with a single known key skip the character test and compare directly.
                case 11:
                    if (c == StringTable.xjd(-301309685)) return Aspose.Cells.Drawing.AutoShapeType.RightArrow;
                    break;
                case 24:
                    if (c == StringTable.xjd(-301308189)) return Aspose.Cells.Drawing.AutoShapeType.LeftRightArrowCallout;
                    break;
                case 20:
                    if (c == StringTable.xjd(-301308713)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartTerminator;
                    break;
                case 31:
                    if (c == StringTable.xjd(-301308817)) return Aspose.Cells.Drawing.AutoShapeType.FlowChartDirectAccessStorage;
                    break;
                case 25:
                    if (c == StringTable.xjd(-301308863)) return Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout;
                    break;
                // The length 6 branch holds only the Star24 key.
                case 6:
                    if (c == StringTable.xjd(-301308511)) return Aspose.Cells.Drawing.AutoShapeType.Star24;
                    break;
            }
        }
        // Fallback for null, unmatched lengths, unmatched characters and failed full comparisons.
        return Aspose.Cells.Drawing.AutoShapeType.Unknown;
    }

    /// <summary>
    /// Picks an MsoDrawingType from the control's auia text by length, then by one character, then
    /// by a full case-sensitive comparison; unmatched or null text gives Unknown. A null control
    /// throws at the field read.
    /// </summary>
    internal static Aspose.Cells.Drawing.MsoDrawingType GetDrawingType(FormControl c)
    {
        // Only auia decides the result, except in the length 11 case, which also reads auic.
        string e = c.auia;
        // A null auia skips the switch and returns Unknown.
        if (e != null)
        {
            int g = e.Length;
            // Four different keys, across lengths 8, 14 and 4, all map to TextBox, so several text
            // forms are accepted for it.
            switch (g)
            {
                // Index 4 is the character that separates the four keys of length 8.
                case 8:
                    switch (e[4])
                    {
                        case 'a': if (e == StringTable.xjd(-301242071)) return Aspose.Cells.Drawing.MsoDrawingType.TextBox; break;
                        case 'k': if (e == StringTable.xjd(-301258295)) return Aspose.Cells.Drawing.MsoDrawingType.CheckBox; break;
                        case 'o': if (e == StringTable.xjd(-301321886)) return Aspose.Cells.Drawing.MsoDrawingType.ComboBox; break;
                        // This second TextBox key in the same length branch differs from the first
                        // at index 4.
                        case '-': if (e == StringTable.xjd(-301308516)) return Aspose.Cells.Drawing.MsoDrawingType.TextBox; break;
                    }
                    break;
                case 5:
                    switch (e[0])
                    {
                        case 'r': if (e == StringTable.xjd(-301331808)) return Aspose.Cells.Drawing.MsoDrawingType.RadioButton; break;
                        case 'i': if (e == StringTable.xjd(-301426464)) return Aspose.Cells.Drawing.MsoDrawingType.Picture; break;
                    }
                    break;
                case 6:
                    if (e == StringTable.xjd(-301241565)) return Aspose.Cells.Drawing.MsoDrawingType.Button; break;
                case 7:
                    if (e == StringTable.xjd(-301320749)) return Aspose.Cells.Drawing.MsoDrawingType.ListBox; break;
                case 14:
                    if (e == StringTable.xjd(-301308531)) return Aspose.Cells.Drawing.MsoDrawingType.TextBox; break;
                case 4:
                    if (e == StringTable.xjd(-301406203)) return Aspose.Cells.Drawing.MsoDrawingType.TextBox; break;
                case 10:
                    if (e == StringTable.xjd(-301320717)) return Aspose.Cells.Drawing.MsoDrawingType.Label; break;
                case 11:
                    // One key yields two types: Spinner when auic is non-null and contains a given
                    // table string, otherwise ScrollBar. For example, a matching auia with a null
                    // auic gives ScrollBar.
                    if (e == StringTable.xjd(-301331812)) {
                        // The null check on auic keeps Contains from being called on null; a
                        // missing auic counts as ScrollBar.
                        if (c.auic != null && c.auic.Contains(StringTable.xjd(-301429060)))
                            return Aspose.Cells.Drawing.MsoDrawingType.Spinner;
                        return Aspose.Cells.Drawing.MsoDrawingType.ScrollBar;
                    }
                    break;
            }
        }
        // Covers null, unmatched lengths and failed comparisons alike.
        return Aspose.Cells.Drawing.MsoDrawingType.Unknown;
    }

    /// <summary>
    /// Writes only four shape types with their own keys; Rectangle, Oval and BentConnector2 share
    /// keys with ParseAutoShapeType, while the key written for Line is not among those that parser
    /// tests.
    /// </summary>
    internal static string ToText(Aspose.Cells.Drawing.AutoShapeType c)
    {
        switch (c)
        {
            case Aspose.Cells.Drawing.AutoShapeType.Rectangle: return StringTable.xjd(-301286114);
            case Aspose.Cells.Drawing.AutoShapeType.Oval: return StringTable.xjd(-301244156);
            case Aspose.Cells.Drawing.AutoShapeType.Line: return StringTable.xjd(-301321901);
            case Aspose.Cells.Drawing.AutoShapeType.BentConnector2: return StringTable.xjd(-301333583);
            case Aspose.Cells.Drawing.AutoShapeType.Unknown: return StringTable.xjd(-301333599);
            // Every other shape type, including all those ParseAutoShapeType can return, is
            // written as the Unknown key and so reads back as Unknown.
            default: return StringTable.xjd(-301333599);
        }
    }

    /// <summary>
    /// Maps each of the five named fill types to its own key; None shares its key with the other
    /// None-style outputs in this class.
    /// </summary>
    internal static string ToText(Aspose.Cells.Drawing.FillType c)
    {
        switch (c)
        {
            case Aspose.Cells.Drawing.FillType.None:
                return StringTable.xjd(-301365065);
            case Aspose.Cells.Drawing.FillType.Solid:
                return StringTable.xjd(-301364864);
            case Aspose.Cells.Drawing.FillType.Pattern:
                return StringTable.xjd(-301286054);
            case Aspose.Cells.Drawing.FillType.Texture:
                return StringTable.xjd(-301308447);
            case Aspose.Cells.Drawing.FillType.Gradient:
                return StringTable.xjd(-301308432);
            // Undefined fill values get a key distinct from None's, so they are not written as
            // None.
            default:
                return StringTable.xjd(-301326784);
        }
    }

    /// <summary>
    /// Case-sensitive exact comparison: the Checked key gives Checked, the Mixed key gives Mixed,
    /// and everything else, including null, gives UnChecked.
    /// </summary>
    internal static Aspose.Cells.Drawing.CheckValueType ParseCheckValueType(string c)
    {
        // Checked is tested first through the negated condition and returned only after the other
        // branch is skipped.
        if (!(c == StringTable.xjd(-301266058)))
        {
            if (c == StringTable.xjd(-301308461))
            {
                return Aspose.Cells.Drawing.CheckValueType.UnChecked;
            }
            if (c == StringTable.xjd(-301244120))
            {
                return Aspose.Cells.Drawing.CheckValueType.Mixed;
            }
            // The explicit UnChecked test above gives the same result as this fallback, so only
            // Checked and Mixed depend on an exact match.
            return Aspose.Cells.Drawing.CheckValueType.UnChecked;
        }
        return Aspose.Cells.Drawing.CheckValueType.Checked;
    }

    /// <summary>
    /// Maps text-effect shape text to AutoShapeType with the same length, character and
    /// full-comparison scheme as ParseAutoShapeType, using its own key set and a different
    /// fallback. Null or unmatched text gives TextNoShape rather than Unknown. Character indices
    /// stay below each case's length.
    /// </summary>
    internal static Aspose.Cells.Drawing.AutoShapeType ParseTextEffectShape(string c)
    {
        if (c != null)
        {
            int e = c.Length;
            // For example, a 19-character string with '-' at index 13 is compared only with the
            // TextFadeRight key.
            switch (e)
            {
                case 19:
                    switch (c[13])
                    {
                        case '-': if (c == StringTable.xjd(-301308547)) return Aspose.Cells.Drawing.AutoShapeType.TextFadeRight; break;
                        case 'e': if (c == StringTable.xjd(-301308631)) return Aspose.Cells.Drawing.AutoShapeType.TextCurveDown; break;
                        case 'n': if (c == StringTable.xjd(-301308477)) return Aspose.Cells.Drawing.AutoShapeType.TextPlainText; break;
                        case 't': if (c == StringTable.xjd(-301308649)) return Aspose.Cells.Drawing.AutoShapeType.TextSlantDown; break;
                        case 'r': if (c == StringTable.xjd(-301308581)) return Aspose.Cells.Drawing.AutoShapeType.TextChevron; break;
                    }
                    break;
                case 13:
                    switch (c[9])
                    {
                        case 'w': if (c == StringTable.xjd(-301308607)) return Aspose.Cells.Drawing.AutoShapeType.TextWave1; break;
                        case 's': if (c == StringTable.xjd(-301303115)) return Aspose.Cells.Drawing.AutoShapeType.TextStop; break;
                        // Uses the same key that ParseAutoShapeType maps to OvalCallout, so one
                        // text gives RoundCallout here and OvalCallout there, depending on which
                        // parser the caller picks.
                        case 'l': if (c == StringTable.xjd(-301309831)) return Aspose.Cells.Drawing.AutoShapeType.RoundCallout; break;
                    }
                    break;
                case 16:
                    switch (c[9])
                    {
                        case 'f': if (c == StringTable.xjd(-301303166)) return Aspose.Cells.Drawing.AutoShapeType.TextFadeUp; break;
                        case 'i': if (c == StringTable.xjd(-301303143)) return Aspose.Cells.Drawing.AutoShapeType.TextInflate; break;
                    }
                    break;
                case 17:
                    switch (c[9])
                    {
                        case 'c': if (c == StringTable.xjd(-301303061)) return Aspose.Cells.Drawing.AutoShapeType.TextCurveUp; break;
                        case 's': if (c == StringTable.xjd(-301303085)) return Aspose.Cells.Drawing.AutoShapeType.TextSlantUp; break;
                    }
                    break;
                case 21:
                    switch (c[9])
                    {
                        case 'a': if (c == StringTable.xjd(-301303282)) return Aspose.Cells.Drawing.AutoShapeType.TextArchUpPour; break;
                        case 'c': if (c == StringTable.xjd(-301303262)) return Aspose.Cells.Drawing.AutoShapeType.TextChevronInverted; break;
                    }
                    break;
                case 22:
                    switch (c[9])
                    {
                        case 'a': if (c == StringTable.xjd(-301303211)) return Aspose.Cells.Drawing.AutoShapeType.TextArchUpCurve; break;
                        case 't': if (c == StringTable.xjd(-301303190)) return Aspose.Cells.Drawing.AutoShapeType.TextTriangleInverted; break;
                    }
                    break;
                case 20:
                    switch (c[9])
                    {
                        case 'c': if (c == StringTable.xjd(-301302883)) return Aspose.Cells.Drawing.AutoShapeType.TextCirclePour; break;
                        case 't': if (c == StringTable.xjd(-301302864)) return Aspose.Cells.Drawing.AutoShapeType.TextTriangle; break;
                    }
                    break;
                case 23:
                    switch (c[14])
                    {
                        case 'd': if (c == StringTable.xjd(-301302790)) return Aspose.Cells.Drawing.AutoShapeType.TextArchDownPour; break;
                        case 'l': if (c == StringTable.xjd(-301302812)) return Aspose.Cells.Drawing.AutoShapeType.TextArchLeftPour; break;
                    }
                    break;
                case 24:
                    switch (c[14])
                    {
                        case 'd': if (c == StringTable.xjd(-301302842)) return Aspose.Cells.Drawing.AutoShapeType.TextArchDownCurve; break;
                        case 'l': if (c == StringTable.xjd(-301303040)) return Aspose.Cells.Drawing.AutoShapeType.TextArchLeftCurve; break;
                        case 'r': if (c == StringTable.xjd(-301303001)) return Aspose.Cells.Drawing.AutoShapeType.TextArchRightPour; break;
                    }
                    break;
                // Lengths 18, 25 and 26 hold one key each, so they compare without a character
                // test.
                case 18:
                    if (c == StringTable.xjd(-301303237))
                        return Aspose.Cells.Drawing.AutoShapeType.TextFadeDown;
                    break;
                case 25:
                    if (c == StringTable.xjd(-301302943))
                        return Aspose.Cells.Drawing.AutoShapeType.TextArchRightCurve;
                    break;
                case 26:
                    if (c == StringTable.xjd(-301302975))
                        return Aspose.Cells.Drawing.AutoShapeType.TextCascadeUp;
                    break;
            }
        }
        // TextNoShape is the fallback for null and every unmatched input, keeping text-effect
        // parsing separate from the Unknown result of ParseAutoShapeType.
        return Aspose.Cells.Drawing.AutoShapeType.TextNoShape;
    }
}
