/*
 * Three unrelated types share this file. CellColor2 packs a cell or shape colour into a type code
 * and flag bits plus a 24-bit value, with an optional TintStopList of modifiers; it resolves that
 * to a System.Drawing.Color or palette index, compares colours, and copies them between workbooks.
 * ShapeGradientPainter builds a fixed custom geometry from one adjust value, turns it into
 * graphics paths sized to the shape's rectangle, and fills and strokes them. PipelineBuilder
 * collects parts through setters and, in Build, checks that the required ones are present before
 * assembling them in a fixed order into a DER sequence.
 */
using System;

/// <summary>
/// Holds one colour as a type code plus value; tints and other modifiers live in TintStops.
/// Comparison and copy methods work on the raw fields, so a colour from another workbook is only
/// meaningful once resolved through that workbook's palette or theme.
/// </summary>
internal sealed class CellColor2
{
    /// <summary>
    /// When both colours are hidden, IsEqualTo and IsEqualToIgnoringIndex treat them as equal
    /// without looking at anything else.
    /// </summary>
    private bool hidden;

    /// <summary>
    /// The low 24 bits hold an RGB value, a theme index or a palette index, depending on the type
    /// code. SetColor replaces only those bits and keeps the top 8.
    /// </summary>
    private uint colorValue;

    /// <summary>
    /// The low nibble is the type code read by GetColorType (0 automatic, 1 RGB, 2 theme, 3
    /// indexed, 4 automatic index). Bit 16 is the tint-enabled flag, which changes how GetTint and
    /// SetTint read and write TintStops.
    /// </summary>
    private byte flags;

    /// <summary>
    /// Null means no modifiers. EnsureTintStops creates the list on demand, and every read path
    /// treats null and empty the same.
    /// </summary>
    internal TintStopList TintStops;

    /// <summary>
    /// Sets only the tint-enabled bit. The type code stays 0, so a new instance starts as
    /// Automatic.
    /// </summary>
    internal CellColor2(bool tintEnabled)
    {
        SetTintEnabled(tintEnabled);
    }

    /// <summary>
    /// Sets the tint flag before SetColor because SetColor rewrites only the low nibble and must
    /// not disturb bit 16.
    /// </summary>
    internal CellColor2(bool tintEnabled, Aspose.Cells.ColorType type, int value)
    {
        SetTintEnabled(tintEnabled);
        this.SetColor(type, value);
    }

    /// <summary>
    /// Maps the colour to a palette index. Automatic returns defaultIndex with found still true.
    /// Indexed and automatic-index types return their stored index directly. RGB and theme colours
    /// are resolved to a real colour through sheets and looked up in the palette; on a miss, found
    /// becomes false and either the nearest palette entry or defaultIndex is returned.
    /// </summary>
    internal int ResolveIndex(Aspose.Cells.WorksheetCollection sheets, int defaultIndex, bool useNearest, out bool found)
    {
        found = true;
        Aspose.Cells.ColorType type = this.GetColorType();
        switch (type)
        {
            case Aspose.Cells.ColorType.AutomaticIndex:
                return GetIndexedValue();
            case Aspose.Cells.ColorType.Automatic:
                return defaultIndex;
            case Aspose.Cells.ColorType.IndexedColor:
                return GetIndexedValue();
            default:
                // Without a worksheet collection there is no workbook to resolve a theme colour
                // against, so the lookup gives up.
                if (sheets == null)
                {
                    found = false;
                    return defaultIndex;
                }

                // Resolves through the workbook, so theme colours and tint stops are applied
                // before the palette search.
                System.Drawing.Color color = this.GetColor(sheets.cjet());
                ColorPalette2 palette = sheets.cjes();
                int index = palette.FindPaletteIndex(color);
                if (index != -1)
                {
                    return index;
                }

                found = false;
                if (useNearest)
                {
                    return palette.FindNearestIndex(color);
                }

                return defaultIndex;
        }
    }

    internal bool GetHidden()
    {
        return hidden;
    }

    internal void SetHidden(bool value)
    {
        hidden = value;
    }

    internal bool IsAutomatic()
    {
        Aspose.Cells.ColorType type = this.GetColorType();
        if (type == Aspose.Cells.ColorType.Automatic || type == Aspose.Cells.ColorType.AutomaticIndex) return true;
        return false;
    }

    /// <summary>
    /// Clears the whole type nibble. Leaving automatic mode switches the type to RGB (code 1) and
    /// keeps the existing 24-bit value, so the colour value and TintStops are left as they were.
    /// </summary>
    internal void SetAutomatic(bool automatic)
    {
        flags = (byte)(flags & 240);
        if (!automatic)
            flags = (byte)(flags | 1);
    }

    public bool IsAutomaticColor()
    {
        Aspose.Cells.ColorType type = this.GetColorType();
        if (type == Aspose.Cells.ColorType.Automatic || type == Aspose.Cells.ColorType.AutomaticIndex) return true;
        return false;
    }

    /// <summary>
    /// Does the same as SetAutomatic but also discards the modifier list, so the reset colour
    /// carries no leftover tint.
    /// </summary>
    public void ResetAutomatic(bool automatic)
    {
        TintStops = null;
        flags = (byte)(flags & 240);
        if (!automatic)
            flags = (byte)(flags | 1);
    }

    internal Aspose.Cells.ColorType GetColorType()
    {
        // Codes 5 to 15 fall into the default branch and read as Automatic.
        switch (flags & 15)
        {
            case 0: return Aspose.Cells.ColorType.Automatic;
            case 1: return Aspose.Cells.ColorType.RGB;
            case 2: return Aspose.Cells.ColorType.Theme;
            case 3: return Aspose.Cells.ColorType.IndexedColor;
            case 4: return Aspose.Cells.ColorType.AutomaticIndex;
            default: return Aspose.Cells.ColorType.Automatic;
        }
    }

    internal bool IsTintEnabled()
    {
        return (flags & 16) != 0;
    }

    internal void SetTintEnabled(bool enabled)
    {
        // The mask 239 clears only bit 16; the type nibble and other bits are kept.
        flags = (byte)(flags & 239);
        if (enabled)
            flags = (byte)(flags | 16);
    }

    internal bool IsThemeColor()
    {
        if (this.GetColorType() == Aspose.Cells.ColorType.Theme) return true;
        return false;
    }

    /// <summary>
    /// Returns the low 24 bits whatever the type, so for an RGB colour this is the packed RGB value
    /// rather than an index.
    /// </summary>
    internal int GetIndexedValue()
    {
        return (int)((colorValue & 16777215));
    }

    /// <summary>
    /// Uses the workbook's own theme (cisw) for theme colours; with a null workbook the theme is
    /// null.
    /// </summary>
    internal System.Drawing.Color GetColor(Aspose.Cells.Workbook workbook)
    {
        return this.GetColor(workbook, workbook == null ? null : workbook.cisw());
    }

    /// <summary>
    /// A chart resolves theme colours with the chart's theme (cbxl) instead of the workbook's.
    /// </summary>
    internal System.Drawing.Color GetColor(Aspose.Cells.Workbook workbook, Aspose.Cells.Charts.Chart chart)
    {
        if (chart != null)
        {
            return this.GetColor(workbook, chart.cbxl());
        }

        return this.GetColor(workbook);
    }

    /// <summary>
    /// Builds the base colour by type, then applies TintStops if any. Automatic types give
    /// Color.Empty, so callers can test IsEmpty. For an indexed colour, workbook must not be null,
    /// because the palette is read through workbook.Worksheets.
    /// </summary>
    private System.Drawing.Color GetColor(Aspose.Cells.Workbook workbook, ColorTheme theme)
    {
        Aspose.Cells.ColorType type = this.GetColorType();
        if (type == Aspose.Cells.ColorType.AutomaticIndex || type == Aspose.Cells.ColorType.Automatic)
            return System.Drawing.Color.Empty;
        System.Drawing.Color color = System.Drawing.Color.Empty;
        int value = (int)((colorValue & 16777215));
        switch (flags & 15)
        {
            case 0:
            case 4:
                return System.Drawing.Color.Empty;
            case 1:
                // The OR with -16777216 (0xFF000000) forces full opacity: a stored 0x336699
                // becomes ARGB FF336699.
                color = System.Drawing.Color.FromArgb(value | -16777216);
                break;
            case 2:
            case 5:
                // Theme colours always come back opaque; alpha is set to 255 before any modifiers
                // run.
                color = System.Drawing.Color.FromArgb(255, theme.GetColor(value));
                break;
            case 3:
                color = workbook.Worksheets.cjes().GetPaletteColor(value);
                break;
        }

        // Modifiers are applied last; the tint flag is passed along so the list knows which form
        // the tint takes.
        if (TintStops == null || TintStops.Count == 0) return color;
        return TintStops.azoj(color, IsTintEnabled());
    }

    /// <summary>
    /// Same resolution as the private GetColor but without TintStops, giving the colour before
    /// tint. The copy methods use it when they turn indexed or theme colours into plain RGB.
    /// </summary>
    internal System.Drawing.Color GetBaseColor(Aspose.Cells.Workbook workbook, ColorTheme theme)
    {
        Aspose.Cells.ColorType type = this.GetColorType();
        if (type == Aspose.Cells.ColorType.AutomaticIndex || type == Aspose.Cells.ColorType.Automatic)
            return System.Drawing.Color.Empty;
        System.Drawing.Color color = System.Drawing.Color.Empty;
        int value = (int)((colorValue & 16777215));
        switch (flags & 15)
        {
            default:
                return System.Drawing.Color.Empty;
            case 1:
                color = System.Drawing.Color.FromArgb(value | -16777216);
                break;
            case 2:
            case 5:
                color = System.Drawing.Color.FromArgb(255, theme.GetColor(value));
                break;
            case 3:
                color = workbook.Worksheets.cjes().GetPaletteColor(value);
                break;
        }

        return color;
    }

    /// <summary>
    /// Drops the alpha byte. An automatic colour resolves to Color.Empty, whose ToArgb is 0, so the
    /// result is 0.
    /// </summary>
    internal int GetArgb(Aspose.Cells.Workbook workbook)
    {
        return this.GetColor(workbook).ToArgb() & 16777215;
    }

    internal void ClearTintStops()
    {
        TintStops = null;
    }

    /// <summary>
    /// With clearTints true the new colour starts without modifiers. Otherwise any existing tint
    /// stays and is applied to the new base colour.
    /// </summary>
    internal void SetColor(Aspose.Cells.ColorType type, int value, bool clearTints)
    {
        if (clearTints)
            TintStops = null;
        this.SetColor(type, value);
    }

    /// <summary>
    /// Clears the type nibble and the low 24 bits first, so no earlier type or value leaks through;
    /// the top byte of colorValue and the tint bit survive. A type not listed in the switch leaves
    /// the colour Automatic with a zero value.
    /// </summary>
    internal void SetColor(Aspose.Cells.ColorType type, int value)
    {
        flags = (byte)(flags & 240);
        colorValue = colorValue & 4278190080u;
        switch (type)
        {
            default:
                return;
            case Aspose.Cells.ColorType.Automatic:
                colorValue = (uint)(colorValue | value);
                return;
            case Aspose.Cells.ColorType.RGB:
                colorValue = (uint)(colorValue | value);
                flags = (byte)(flags | 1);
                return;
            case Aspose.Cells.ColorType.Theme:
                colorValue = (uint)(colorValue | value);
                flags = (byte)(flags | 2);
                return;
            case Aspose.Cells.ColorType.IndexedColor:
                colorValue = (uint)(colorValue | value);
                flags = (byte)(flags | 3);
                return;
            case Aspose.Cells.ColorType.AutomaticIndex:
                colorValue = (uint)(colorValue | value);
                flags = (byte)(flags | 4);
                return;
        }
    }

    /// <summary>
    /// Darkens for negative tint and lightens toward 255 for positive tint. For example, component
    /// 200 with tint -0.25 gives 200 × 0.75 = 150, and component 100 with tint 0.5 gives 50 +
    /// 127.5, truncated to 177. A tint of 0 returns the component unchanged.
    /// </summary>
    internal static int ApplyTint(int component, double tint)
    {
        if (tint < 0)
        {
            return (int)((double)component * (1d + tint));
        }
        else if (tint > 0)
        {
            return (int)((double)component * (1d - tint) + (255d - 255d * (1d - tint)));
        }

        return component;
    }

    /// <summary>
    /// Compares meaning rather than storage. The hidden state must match, any two automatic kinds
    /// count as equal, and otherwise the type, the 24-bit value and the modifier lists must all
    /// agree. The top byte of colorValue and the flag bits other than the type are ignored.
    /// </summary>
    internal bool IsSameAs(CellColor2 other)
    {
        if (this.GetHidden() != other.GetHidden())
            return false;
        if (IsAutomatic())
            return other.IsAutomatic();
        if (other.IsAutomatic())
            return false;
        if (this.GetColorType() != other.GetColorType())
            return false;
        return (colorValue & 16777215u) == (other.colorValue & 16777215u)
                    && HasSameTintStops(other);
    }

    /// <summary>
    /// Compares across two workbooks. Without both workbooks it falls back to IsSameAs. An RGB and
    /// an indexed colour are compared by their resolved RGB values, and two indexed colours from
    /// different workbooks are compared the same way, because equal indices can mean different
    /// palette entries. A theme colour only matches another theme colour.
    /// </summary>
    internal bool IsSameColor(CellColor2 other, Aspose.Cells.Workbook workbook, Aspose.Cells.Workbook otherWorkbook)
    {
        if (workbook == null || otherWorkbook == null)
            return this.IsSameAs(other);
        Aspose.Cells.ColorType thisType = this.GetColorType();
        Aspose.Cells.ColorType otherType = other.GetColorType();
        switch (thisType)
        {
            case Aspose.Cells.ColorType.Automatic:
            case Aspose.Cells.ColorType.AutomaticIndex:
                if (otherType == Aspose.Cells.ColorType.Automatic || otherType == Aspose.Cells.ColorType.AutomaticIndex)
                    return true;
                return false;
            case Aspose.Cells.ColorType.RGB:
                switch (otherType)
                {
                    case Aspose.Cells.ColorType.Automatic:
                    case Aspose.Cells.ColorType.AutomaticIndex:
                        return false;
                    case Aspose.Cells.ColorType.RGB:
                        return (colorValue & 16777215u) == (other.colorValue & 16777215u)
                           && HasSameTintStops(other);
                    case Aspose.Cells.ColorType.IndexedColor:
                        // Each side is resolved through its own workbook's palette. Alpha is
                        // dropped, and any tint is included in both.
                        return this.GetArgb(workbook) == other.GetArgb(otherWorkbook);
                    default:
                        return false;
                }
            case Aspose.Cells.ColorType.IndexedColor:
                switch (otherType)
                {
                    case Aspose.Cells.ColorType.Automatic:
                    case Aspose.Cells.ColorType.AutomaticIndex:
                        return false;
                    case Aspose.Cells.ColorType.RGB:
                        return this.GetArgb(workbook) == other.GetArgb(otherWorkbook);
                    case Aspose.Cells.ColorType.IndexedColor:
                        if (workbook == otherWorkbook)
                            return ((colorValue & 16777215u) == (other.colorValue & 16777215u));
                        return this.GetArgb(workbook) == other.GetArgb(otherWorkbook);
                    default:
                        return false;
                }
            case Aspose.Cells.ColorType.Theme:
                if (otherType == Aspose.Cells.ColorType.Automatic || otherType == Aspose.Cells.ColorType.AutomaticIndex)
                    return false;
                else if (otherType == Aspose.Cells.ColorType.Theme)
                {
                    if ((colorValue & 16777215u) == (other.colorValue & 16777215u))
                        return HasSameTintStops(other);
                    return false;
                }

                return false;
            default:
                // Types not listed here (none of the five codes reach it) count as matching.
                return true;
        }
    }

    /// <summary>
    /// A null list and an empty list are treated the same. Two non-empty lists are compared with
    /// azol.
    /// </summary>
    internal bool HasSameTintStops(CellColor2 other)
    {
        if (TintStops == null || TintStops.Count == 0)
            return other.TintStops == null || other.TintStops.Count == 0;
        if (other.TintStops == null || other.TintStops.Count == 0)
            return false;
        return TintStops.azol(other.TintStops);
    }

    /// <summary>
    /// An automatic colour matches an empty colour or exactly the given default. Otherwise the
    /// resolved colour is compared on RGB only, and an empty target stands for defaultColor.
    /// </summary>
    internal bool MatchesColor(System.Drawing.Color color, System.Drawing.Color defaultColor, Aspose.Cells.Workbook workbook)
    {
        if (this.IsAutomatic())
            return color.IsEmpty || color == defaultColor ? true : false;
        System.Drawing.Color actual = this.GetColor(workbook);
        if (color.IsEmpty)
            return (actual.ToArgb() & 16777215) == (defaultColor.ToArgb() & 16777215);
        return (actual.ToArgb() & 16777215) == (color.ToArgb() & 16777215);
    }

    /// <summary>
    /// Returns the exact negation of IsSameAs, except that the hidden state is not checked here.
    /// </summary>
    internal bool IsDifferentFrom(CellColor2 other)
    {
        if (this.IsAutomatic())
            return other.IsAutomatic() == false;
        if (other.IsAutomatic())
            return true;
        if (this.GetColorType() != other.GetColorType())
            return true;
        return ((colorValue & 16777215u) != (other.colorValue & 16777215u)
          || HasSameTintStops(other) == false);
    }

    /// <summary>
    /// Mirrors IsSameColor case for case with the result inverted. Unlike IsSameColor it does not
    /// fall back when a workbook is null, so the indexed branches need both workbooks.
    /// </summary>
    internal bool IsDifferentColor(CellColor2 other, Aspose.Cells.Workbook workbook, Aspose.Cells.Workbook otherWorkbook)
    {
        Aspose.Cells.ColorType thisType = this.GetColorType();
        Aspose.Cells.ColorType otherType = other.GetColorType();
        switch (thisType)
        {
            case Aspose.Cells.ColorType.Automatic:
            case Aspose.Cells.ColorType.AutomaticIndex:
                if (otherType == Aspose.Cells.ColorType.Automatic || otherType == Aspose.Cells.ColorType.AutomaticIndex)
                    return false;
                return true;
            case Aspose.Cells.ColorType.RGB:
                switch (otherType)
                {
                    case Aspose.Cells.ColorType.Automatic:
                    case Aspose.Cells.ColorType.AutomaticIndex:
                        return true;
                    case Aspose.Cells.ColorType.RGB:
                        return (colorValue & 16777215u) != (other.colorValue & 16777215u)
                            || HasSameTintStops(other) == false;
                    case Aspose.Cells.ColorType.IndexedColor:
                        return this.GetArgb(workbook) != other.GetArgb(otherWorkbook);
                    default:
                        return true;
                }
            case Aspose.Cells.ColorType.IndexedColor:
                switch (otherType)
                {
                    case Aspose.Cells.ColorType.Automatic:
                    case Aspose.Cells.ColorType.AutomaticIndex:
                        return true;
                    case Aspose.Cells.ColorType.RGB:
                        return this.GetArgb(workbook) != other.GetArgb(otherWorkbook);
                    case Aspose.Cells.ColorType.IndexedColor:
                        if (workbook == otherWorkbook)
                            return ((colorValue & 16777215u) != (other.colorValue & 16777215u));
                        return this.GetArgb(workbook) != other.GetArgb(otherWorkbook);
                    default:
                        return true;
                }
            case Aspose.Cells.ColorType.Theme:
                if (otherType == Aspose.Cells.ColorType.Automatic || otherType == Aspose.Cells.ColorType.AutomaticIndex)
                    return true;
                else if (otherType == Aspose.Cells.ColorType.Theme)
                {
                    if ((colorValue & 16777215u) == (other.colorValue & 16777215u))
                        return HasSameTintStops(other) == false;
                    return true;
                }

                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// With the tint flag set, the tint is derived from the LumMod/LumOff stops. Otherwise it is
    /// read from a Tint stop stored in hundred-thousandths (0 when there is none), so 30000 reads
    /// back as 0.3.
    /// </summary>
    internal double GetTint()
    {
        if (TintStops == null)
            return 0d;
        if (this.IsTintEnabled())
            return GetTintFromStops();
        return (double)(EnsureTintStops().azok(SchemeColorKind.Tint, 0) / 100000f);
    }

    /// <summary>
    /// Writes the tint in whichever form GetTint reads for the current flag. In the plain form it
    /// is scaled and rounded half up: 0.123456 becomes 12345.6 + 0.5, stored as 12346.
    /// </summary>
    internal void SetTint(double tint)
    {
        if (this.IsTintEnabled())
        {
            SetTintStops(tint);
            return;
        }

        EnsureTintStops().azol(SchemeColorKind.Tint, (int)(tint * 100000 + 0.5));
    }

    /// <summary>
    /// Recognises only the two shapes SetTintStops produces: a lone LumMod, or a LumMod/LumOff pair
    /// whose values add up to WorkbookConstants.CellCountLimit. Any other combination reads as tint
    /// 0.
    /// </summary>
    internal double GetTintFromStops()
    {
        TintStopList stops = EnsureTintStops();
        if (stops.Count == 1)
        {
            ColorModifier modifier = stops[0];
            if (modifier.aqvi == SchemeColorKind.LumMod)
            {
                return (double)(modifier.aqvj - WorkbookConstants.CellCountLimit) / WorkbookConstants.CellCountLimit;
            }
        }
        else if (stops.Count == 2)
        {
            ColorModifier lumMod = null;
            ColorModifier lumOff = null;
            for (int index = 0; index < stops.Count; index++)
            {
                ColorModifier item = stops[index];
                if (item.aqvi == SchemeColorKind.LumMod)
                    lumMod = item;
                else if (item.aqvi == SchemeColorKind.LumOff)
                    lumOff = item;
            }

            if (lumMod != null && lumOff != null && lumMod.aqvj + lumOff.aqvj == WorkbookConstants.CellCountLimit)
                return (double)(WorkbookConstants.CellCountLimit - lumMod.aqvj) / WorkbookConstants.CellCountLimit;
        }

        return 0;
    }

    /// <summary>
    /// Turns the tint flag on, strips every luminance-type stop, and re-encodes the tint. For
    /// example, tint 0.25 adds LumMod 75000 and LumOff 25000, and tint -0.4 adds a single LumMod
    /// 60000. Tint 0 leaves no luminance stop at all.
    /// </summary>
    internal void SetTintStops(double tint)
    {
        SetTintEnabled(true);
        TintStopList stops = EnsureTintStops();
        for (int index = 0; index < stops.Count; index++)
        {
            ColorModifier item = stops[index];
            if (item.aqvi == SchemeColorKind.Lum || item.aqvi == SchemeColorKind.Gamma || item.aqvi == SchemeColorKind.LumMod || item.aqvi == SchemeColorKind.LumOff || item.aqvi == SchemeColorKind.Shade || item.aqvi == SchemeColorKind.Tint)
            {
                // The decrement makes the loop look at the same index again, because removing an
                // item shifts the next one into that slot.
                stops.RemoveAt(index--);
            }
        }

        if (tint != 0)
        {
            if (tint > 0)
            {
                stops.azoj(SchemeColorKind.LumMod, 100000 - (int)(tint * 100000));
                stops.azoj(SchemeColorKind.LumOff, (int)(tint * 100000));
            }
            else
            {
                stops.azoj(SchemeColorKind.LumMod, 100000 - (int)(System.Math.Abs(tint) * 100000));
            }
        }
    }

    /// <summary>
    /// True only for a theme colour with index 12. The copy and equality code treats this case
    /// specially.
    /// </summary>
    internal bool IsThemeDefault()
    {
        if (this.GetColorType() == Aspose.Cells.ColorType.Theme && GetIndexedValue() == 12) return true;
        return false;
    }

    /// <summary>
    /// Converts the Alpha stop into a fraction rounded to two places; a null colour gives 0. With
    /// no Alpha stop, GetTintValue returns CellCountLimit itself, so the result is 0.
    /// </summary>
    internal static double GetLuminance(CellColor2 color)
    {
        if (color == null)
            return 0;
        double value = color.GetTintValue();
        return System.Math.Round((WorkbookConstants.CellCountLimit - value) / WorkbookConstants.CellCountLimit, 2);
    }

    /// <summary>
    /// Changes the colour passed in, or a new tint-enabled colour when it is null. Transparency
    /// outside 0..1 throws. Otherwise the opacity (1 - transparency) is scaled by CellCountLimit,
    /// rounded half up, and stored as the Alpha value.
    /// </summary>
    internal static CellColor2 WithTint(CellColor2 color, double transparency)
    {
        CellColor2 result = color;
        if (result == null)
            result = new CellColor2(true);
        if (transparency < 0 || transparency > 1)
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "The value should be between 0 and 1");
        double opacity = 1d - transparency;
        result.SetTintValue((int)(opacity * WorkbookConstants.CellCountLimit + 0.5));
        return result;
    }

    /// <summary>
    /// A null colour counts as 100. Otherwise the Alpha value is divided by 1000 using integer
    /// division, so any remainder below 1000 is dropped.
    /// </summary>
    internal static int GetTintPercent(CellColor2 color)
    {
        if (color == null)
            return 100;
        return color.GetTintValue() / 1000;
    }

    /// <summary>
    /// Inverse of GetTintPercent: 75 is stored as an Alpha value of 75000. A null input gets a new
    /// tint-enabled colour.
    /// </summary>
    internal static CellColor2 WithTintPercent(CellColor2 color, int percent)
    {
        CellColor2 result = color;
        if (result == null)
            result = new CellColor2(true);
        result.SetTintValue(percent * 1000);
        return result;
    }

    /// <summary>
    /// Falls back to CellCountLimit when there is no list, and passes it as the default when the
    /// list has no Alpha stop.
    /// </summary>
    internal int GetTintValue()
    {
        if (TintStops == null)
            return WorkbookConstants.CellCountLimit;
        return TintStops.azok(SchemeColorKind.Alpha, WorkbookConstants.CellCountLimit);
    }

    internal void SetTintValue(int value)
    {
        this.EnsureTintStops().azol(SchemeColorKind.Alpha, value);
    }

    /// <summary>
    /// EnsureTintStops creates an empty list on a colour that had none, so this check leaves
    /// TintStops non-null afterwards.
    /// </summary>
    internal bool HasStopKind(SchemeColorKind kind)
    {
        if (this.EnsureTintStops() == null)
            return false;
        for (int index = 0; index < this.EnsureTintStops().Count; index++)
        {
            if (this.EnsureTintStops()[index].aqvi == kind)
                return true;
        }

        return false;
    }

    internal TintStopList GetTintStops()
    {
        return TintStops;
    }

    internal TintStopList EnsureTintStops()
    {
        if (TintStops == null)
            TintStops = new TintStopList();
        return TintStops;
    }

    /// <summary>
    /// Copies every field. When the source is indexed and the two worksheet collections differ, the
    /// colour is converted to RGB through the source palette instead, because the same index may
    /// name another colour in the target palette. Any tint stays in the separately copied list and
    /// is not folded into the RGB value.
    /// </summary>
    internal void CopyFrom(CellColor2 source, Aspose.Cells.WorksheetCollection sourceSheets, Aspose.Cells.WorksheetCollection targetSheets)
    {
        bool sameBook = sourceSheets == targetSheets;
        if (source.GetColorType() == Aspose.Cells.ColorType.IndexedColor && sameBook == false)
        {
            this.SetColor(Aspose.Cells.ColorType.RGB, source.GetBaseColor(sourceSheets.cjet(), null).ToArgb() & 16777215);
        }
        else
        {
            colorValue = source.colorValue;
            flags = source.flags;
        }

        if (source.TintStops != null)
        {
            // Gives the copy a new list object, so later changes to one colour's modifiers do not
            // reach the other list instance.
            TintStops = new TintStopList();
            TintStops.azok(source.TintStops);
        }
        else
            TintStops = null;
        hidden = source.hidden;
    }

    /// <summary>
    /// With no options, or when cdaj() is true, the source type and value are kept. In that case a
    /// theme colour with index 12 is replaced by the colour held in options.cczw, and cczw's stops
    /// are appended after the source's. Otherwise indexed colours, and theme colours unless cdal()
    /// holds, become RGB resolved through options.cczl.
    /// </summary>
    internal void CopyFrom(CellColor2 source, Aspose.Cells.CopyOptions options)
    {
        bool keepColors = options == null || options.cdaj();
        if (source.TintStops != null)
        {
            TintStops = new TintStopList();
            TintStops.azok(source.TintStops);
        }
        else
            TintStops = null;
        if (keepColors)
        {
            // Both the flags and the value come from cczw here, so the tint flag follows cczw as
            // well.
            if (options != null && options.cczw != null && source.GetColorType() == Aspose.Cells.ColorType.Theme && source.GetIndexedValue() == 12)
            {
                flags = options.cczw.flags;
                colorValue = options.cczw.colorValue;
                if (options.cczw.TintStops != null)
                {
                    if (TintStops == null)
                        TintStops = new TintStopList();
                    TintStops.azoj(options.cczw.TintStops);
                }
            }
            else
            {
                colorValue = source.colorValue;
                flags = source.flags;
            }
        }
        else
        {
            // This branch is reached only when options is non-null, because a null options sets
            // keepColors to true.
            bool convertToRgb = false;
            if (source.GetColorType() == Aspose.Cells.ColorType.IndexedColor)
                convertToRgb = true;
            else if (source.GetColorType() == Aspose.Cells.ColorType.Theme && !options.cdal())
                convertToRgb = true;
            if (convertToRgb)
            {
                // Uses the base colour, so the tint is not baked in; it is carried separately by
                // the TintStops already copied above.
                this.SetColor(Aspose.Cells.ColorType.RGB, source.GetBaseColor(options.cczl, options.cczl == null ? null : options.cczl.cisw()).ToArgb() & 16777215);
            }
            else
            {
                colorValue = source.colorValue;
                flags = source.flags;
            }
        }

        hidden = source.hidden;
    }

    /// <summary>
    /// Raw field copy with no conversion between workbooks. The type, value, flags and hidden state
    /// come over as stored.
    /// </summary>
    internal void CopyFields(CellColor2 source)
    {
        colorValue = source.colorValue;
        flags = source.flags;
        if (source.TintStops != null)
        {
            TintStops = new TintStopList();
            TintStops.azok(source.TintStops);
        }
        else
            TintStops = null;
        hidden = source.hidden;
    }

    /// <summary>
    /// Unlike CopyFrom, only the value is replaced for a default theme colour; the flags, and
    /// therefore the type and tint bit, always come from the source.
    /// </summary>
    internal void CopyWithOptions(CellColor2 source, Aspose.Cells.CopyOptions options)
    {
        if (options != null && options.cczw != null && source.GetColorType() == Aspose.Cells.ColorType.Theme && source.GetIndexedValue() == 12)
        {
            colorValue = options.cczw.colorValue;
        }
        else
        {
            colorValue = source.colorValue;
        }

        flags = source.flags;
        if (source.TintStops != null)
        {
            TintStops = new TintStopList();
            TintStops.azok(source.TintStops);
        }
        else
            TintStops = null;
        hidden = source.hidden;
    }

    /// <summary>
    /// Null-aware wrapper around the strict IsEqualTo: two nulls are equal and exactly one null is
    /// not. The record argument plays no part in the result.
    /// </summary>
    internal static bool AreEqual(CellColor2 first, CellColor2 second, EmptyRecord4 record)
    {
        if (first != null)
        {
            if (second == null)
                return false;
            return first.IsEqualTo(second);
        }

        if (second != null)
            return false;
        return true;
    }

    /// <summary>
    /// Strict storage equality. It compares the full 32-bit value, including the top byte, and all
    /// flag bits, including the tint flag, plus the modifier lists. A null list and an empty list
    /// count as different here, unlike in HasSameTintStops.
    /// </summary>
    internal bool IsEqualTo(CellColor2 other)
    {
        if (hidden != other.hidden)
            return false;
        if (hidden)
            return true;
        if (colorValue != other.colorValue)
            return false;
        if (flags != other.flags)
            return false;
        if (TintStops != null || other.TintStops != null)
        {
            if (TintStops != null && other.TintStops != null)
            {
                if (TintStops.azol(other.TintStops) == false)
                    return false;
            }
            else
                return false;
        }

        return true;
    }

    /// <summary>
    /// Same null handling as the other overload, but compares with IsEqualToIgnoringIndex.
    /// </summary>
    internal static bool AreEqual(CellColor2 first, CellColor2 second)
    {
        if (first != null)
        {
            if (second == null)
                return false;
            return first.IsEqualToIgnoringIndex(second);
        }

        if (second != null)
            return false;
        return true;
    }

    /// <summary>
    /// Like IsEqualTo, except a theme colour is accepted against a default theme colour (index 12)
    /// even when the stored values differ. The flags must still match exactly, and the check is
    /// one-way, since only other is tested for the default index.
    /// </summary>
    internal bool IsEqualToIgnoringIndex(CellColor2 other)
    {
        if (hidden != other.hidden)
            return false;
        if (hidden)
            return true;
        if (colorValue != other.colorValue)
        {
            if (!(IsThemeColor() && other.IsThemeDefault()))
                return false;
        }

        if (flags != other.flags)
            return false;
        if (TintStops != null || other.TintStops != null)
        {
            if (TintStops != null && other.TintStops != null)
            {
                if (TintStops.azol(other.TintStops) == false)
                    return false;
            }
            else
                return false;
        }

        return true;
    }
}

/// <summary>
/// Draws one preset shape whose geometry is fixed in code. Only the adjust value and the fill and
/// line settings vary per shape.
/// </summary>
internal sealed class ShapeGradientPainter : ShapeBase
{
    internal ShapeGradientPainter(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
    {
    }

    internal override void Paint()
    {
        int index;
        long adjustValue = 0;
        // The adjust value comes from the first entry of the frame's list when there is one; with
        // no frame or an empty list it defaults to 25000.
        if (buci.GetFrame() != null)
        {
            if (buci.GetFrame().buyr.Count > 0)
                adjustValue = Convert.ToInt64(buci.GetFrame().buyr[0]);
            else
                adjustValue = 25000;
        }
        else
            adjustValue = 25000;
        // Assembles the geometry from the adjust value, a list of named guide formulas that each
        // combine three operands with a BorderStyle operator, four ShapePath3 entries, one
        // GradientPoint, and a path of eight closed three-point figures followed by one arc
        // figure, bounded by two BoundPair values.
        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[] { new Dimension("AdjustValue1", adjustValue) }, new ColorStop[] { new ColorStop("Add_round", BorderStyle.Pin, 12500, 27273042316901, 46875, false), new ColorStop("Add2_GeoCenter", BorderStyle.AddSubtract, 50000, 0, -27273042329612, false), new ColorStop("Add3_GeoRight", BorderStyle.MultiplyDivide, -27273042329613, 30274, 32768, false), new ColorStop("Add3_GeoDown", BorderStyle.MultiplyDivide, -27273042329613, 12540, 32768, false), new ColorStop("Add4_GeoRight", BorderStyle.AddSubtract, -27273042329614, 50000, 0, false), new ColorStop("Add5_GeoDown", BorderStyle.AddSubtract, -27273042329615, 50000, 0, false), new ColorStop("Add7_GeoRight", BorderStyle.AddSubtract, 50000, 0, -27273042329614, false), new ColorStop("Add8_GeoDown", BorderStyle.AddSubtract, 50000, 0, -27273042329615, false), new ColorStop("Add9_GeoRight", BorderStyle.MultiplyDivide, -27273042329613, 23170, 32768, false), new ColorStop("Add10_GeoDown", BorderStyle.AddSubtract, 50000, -27273042329620, 0, false), new ColorStop("Add11_GeoRight", BorderStyle.AddSubtract, 50000, 0, -27273042329620, false), new ColorStop("Add13_parX", BorderStyle.MultiplyDivide, -27273042329618, 3, 4, false), new ColorStop("Add16_parX", BorderStyle.MultiplyDivide, -27273042329619, 3, 4, false), new ColorStop("Add18_parY", BorderStyle.AddSubtract, -27273042329623, 3662, 0, false), new ColorStop("Add19_parY", BorderStyle.AddSubtract, -27273042329624, 3662, 0, false), new ColorStop("Add20_parY", BorderStyle.AddSubtract, -27273042329624, 12500, 0, false), new ColorStop("Add21_parY", BorderStyle.AddSubtract, 100000, 0, -27273042329623, false), new ColorStop("Add22_parX", BorderStyle.AddSubtract, 100000, 0, -27273042329625, false), new ColorStop("Add23_parX", BorderStyle.AddSubtract, 100000, 0, -27273042329626, false), new ColorStop("Add24_parX", BorderStyle.AddSubtract, 100000, 0, -27273042329627, false), new ColorStop("lineSlope", BorderStyle.MultiplyDivide, -27273042329602, 18436, 21600, false), new ColorStop("y1", BorderStyle.MultiplyDivide, -27273042329603, 3163, 21600, false), new ColorStop("parY2", BorderStyle.MultiplyDivide, -27273042329602, 3163, 21600, false), new ColorStop("lineLength2", BorderStyle.MultiplyDivide, -27273042329603, 18436, 21600, false), new ColorStop("angleLineDiff", BorderStyle.MultiplyDivide, -27273042329602, -27273042329621, 100000, false), new ColorStop("linePert", BorderStyle.MultiplyDivide, -27273042329602, -27273042329622, 100000, false), new ColorStop("lspert1", BorderStyle.MultiplyDivide, -27273042329602, -27273042329623, 100000, false), new ColorStop("lspert2", BorderStyle.MultiplyDivide, -27273042329602, -27273042329625, 100000, false), new ColorStop("lspert3", BorderStyle.MultiplyDivide, -27273042329602, -27273042329626, 100000, false), new ColorStop("lspert4", BorderStyle.MultiplyDivide, -27273042329602, -27273042329627, 100000, false), new ColorStop("lspert5", BorderStyle.MultiplyDivide, -27273042329602, -27273042329628, 100000, false), new ColorStop("lspert6", BorderStyle.MultiplyDivide, -27273042329602, -27273042329629, 100000, false), new ColorStop("lspert7", BorderStyle.MultiplyDivide, -27273042329602, -27273042329630, 100000, false), new ColorStop("lspert8", BorderStyle.MultiplyDivide, -27273042329602, -27273042329631, 100000, false), new ColorStop("linePertL", BorderStyle.MultiplyDivide, -27273042329602, -27273042329612, 100000, false), new ColorStop("linePertR", BorderStyle.MultiplyDivide, -27273042329602, -27273042329613, 100000, false), new ColorStop("lPertL1", BorderStyle.MultiplyDivide, -27273042329603, -27273042329613, 100000, false), new ColorStop("lPertL2", BorderStyle.MultiplyDivide, -27273042329603, -27273042329621, 100000, false), new ColorStop("lPertL3", BorderStyle.MultiplyDivide, -27273042329603, -27273042329622, 100000, false), new ColorStop("lPertL4", BorderStyle.MultiplyDivide, -27273042329603, -27273042329623, 100000, false), new ColorStop("lPertL5", BorderStyle.MultiplyDivide, -27273042329603, -27273042329625, 100000, false), new ColorStop("lPertL6", BorderStyle.MultiplyDivide, -27273042329603, -27273042329626, 100000, false), new ColorStop("lPertL7", BorderStyle.MultiplyDivide, -27273042329603, -27273042329627, 100000, false), new ColorStop("lPertL8", BorderStyle.MultiplyDivide, -27273042329603, -27273042329628, 100000, false), new ColorStop("lPertL9", BorderStyle.MultiplyDivide, -27273042329603, -27273042329629, 100000, false), new ColorStop("lPertL10", BorderStyle.MultiplyDivide, -27273042329603, -27273042329630, 100000, false), new ColorStop("lPertL11", BorderStyle.MultiplyDivide, -27273042329603, -27273042329631, 100000, false), new ColorStop("ClosingX", BorderStyle.MultiplyDivide, -27273042329601, 3, 4, true), new ColorStop("ClosingFlatEndX", BorderStyle.MultiplyDivide, -27273042329601, 1, 2, true), new ColorStop("ClosingPartialFlatEndX", BorderStyle.MultiplyDivide, -27273042329601, 1, 4, true) }, new ShapePath3[] { new ShapePath3(-27273042329606, -27273042329609, -27273042329659), new ShapePath3(-27273042329608, -27273042329607, -27273042329660), new ShapePath3(-27273042329606, -27273042329611, -27273042329661), new ShapePath3(-27273042329610, -27273042329607, 0) }, new GradientPoint[] { new GradientPoint(false, 27273042316901, 12500, 46875, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329646, -27273042329607) }, new PathDefinition[] { new PathDefinition(new FormulaOperator[] { FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.Close, FormulaOperator.MoveTo, FormulaOperator.ArcTo, FormulaOperator.Close }, new long[] { -27273042329610, -27273042329607, -27273042329642, -27273042329658, -27273042329642, -27273042329654, -27273042329632, -27273042329633, -27273042329643, -27273042329653, -27273042329644, -27273042329652, -27273042329606, -27273042329609, -27273042329645, -27273042329651, -27273042329641, -27273042329651, -27273042329634, -27273042329633, -27273042329640, -27273042329652, -27273042329639, -27273042329653, -27273042329608, -27273042329607, -27273042329638, -27273042329654, -27273042329638, -27273042329658, -27273042329634, -27273042329635, -27273042329639, -27273042329657, -27273042329640, -27273042329656, -27273042329606, -27273042329611, -27273042329641, -27273042329655, -27273042329645, -27273042329655, -27273042329632, -27273042329635, -27273042329644, -27273042329656, -27273042329643, -27273042329657, -27273042329646, -27273042329607, -27273042329647, -27273042329648, -27273042329660, 21600000 }, 0, 0, ArcDirection.Clockwise, true, true) }, new BoundPair(-27273042329637, -27273042329650), new BoundPair(-27273042329636, -27273042329649));
        geometry.SetKind(CustomKind.Custom);
        // The graphics state is saved before antialiasing is switched on, so RestoreState below
        // can bring back the caller's settings.
        System.Drawing.Drawing2D.GraphicsState state = buce.Save();
        buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
        // Guides are evaluated against bucl, bucm and the frame's rectangle size, so the figures
        // scale with the shape.
        System.Drawing.Drawing2D.GraphicsPath[] paths = geometry.GetPaths(bucl, bucm, buci.GetRectangle().Width, buci.GetRectangle().Height);
        int count = paths.Length; if (count == 0)
            return;
        for (index = 0; index < count; index++)
        {
            // Each path is filled first and then stroked, so the outline is drawn over the fill
            // rather than under it.
            if (buci.GetLeftHandle().aqmb() == false)
            {
                // A new brush is made for each path, shaped to that path, and disposed right after
                // the fill.
                using (System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), paths[index]))
                    buce.FillPath(brush, paths[index]);
            }

            if (buci.GetRightHandle().bera() == false)
                buce.DrawPath(pen, paths[index]);
        }

        // lef runs while the antialiased state is still active, before the state is restored.
        base.lef();
        buce.RestoreState(state);
    }
}

/// <summary>
/// Collects the parts of one encoded structure through setters, then assembles them in Build. Only
/// Origin and Handlers get values from the constructor; every other part starts null.
/// </summary>
internal sealed class PipelineBuilder
{
    internal Asn1Integer Origin;
    internal cuh Geometry;
    internal CertificateWrapper Source;
    internal FunctionWrapper Sink;
    internal Asn1Integer Layout;
    internal Asn1Vector Handlers;
    internal ByteBuffer4 Tail;
    internal OrderedKeyMap Finisher;
    internal ArgsContext InputTransform;
    internal ArgsContext OutputTransform;
    public PipelineBuilder()
    {
        Origin = Asn1Integer.axfm;
        Handlers = new Asn1Vector();
    }

    public void SetGeometry(cuh geometry)
    {
        this.Geometry = geometry;
    }

    public void AddHandler(string oid, WritableContent content)
    {
        // The string is wrapped in an ObjectIdentifier and the content in an ElementGroup.
        // Handlers are appended in call order, which is the order they take in the built sequence.
        this.Handlers.aguv(new FilterFactory(new ObjectIdentifier(oid), new ElementGroup(content)));
    }

    public void AddHandler(FilterFactory handler)
    {
        this.Handlers.aguv(handler);
    }

    public void SetLayout(Asn1Integer layout)
    {
        Layout = layout;
    }

    public void SetSink(FunctionWrapper sink)
    {
        Sink = sink;
    }

    public void SetSource(CertificateWrapper source)
    {
        Source = source;
    }

    public void SetInputTransform(ArgsContext transform)
    {
        InputTransform = transform;
    }

    public void SetOutputTransform(ArgsContext transform)
    {
        OutputTransform = transform;
    }

    public void SetTail(ByteBuffer4 tail)
    {
        Tail = tail;
    }

    public void SetFinisher(OrderedKeyMap finisher)
    {
        Finisher = finisher;
    }

    /// <summary>
    /// Requires Layout, Sink, Source, both transforms, Geometry and Handlers, and rejects a Source
    /// for which foi.aygg returns true. Tail and Finisher are not checked and are passed to agux as
    /// they stand.
    /// </summary>
    public foi Build()
    {
        if (Layout == null || Sink == null || Source == null || InputTransform == null || OutputTransform == null || Geometry == null || Handlers == null)
        {
            throw new InvalidOperationException("Can't build XMLElement");
        }

        if (foi.aygg(Source))
        {
            throw new InvalidOperationException("SignatureMethodElement cannot be empty");
        }

        // Field order in the sequence is fixed: Origin, Geometry, Source, Sink and Layout, then
        // the transform pair, then the handler list as its own nested DerSequence, then tail and
        // finisher. Readers depend on these positions.
        Asn1Vector vector = new Asn1Vector(new WritableContent[] { Origin, Geometry, Source, Sink, Layout });
        vector.aguv(new hgx(InputTransform, OutputTransform));
        vector.aguv(new DerSequence(Handlers));
        vector.agux(Tail, Finisher);
        return foi.aygg((object)new DerSequence(vector));
    }
}
