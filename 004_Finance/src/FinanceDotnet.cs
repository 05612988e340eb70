/*
 * Holds one cell's formatting record: the fill kind and two colors, borders and style created on
 * first use, a number format stored as either a built-in code or a format string, alignment,
 * rotation, indent level and several packed flag fields. A small helper at the end formats and
 * parses values with the invariant culture. Each public setter updates its packed bits and ORs a
 * matching bit into changeMask, and HasProperty and MarkProperty read and write that mask with the
 * same bit layout. Color resolution, the sheet's default style and linked records are all reached
 * through the owning SheetCollection, so these calls need a sheet set by the constructor, SetSheet
 * or CopyFrom. EqualsByContent, Equals and GetHashCode compare records by formatting content
 * rather than identity. CopyFrom rewrites indexed colors as RGB when the source record belongs to
 * another sheet.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Several fields pack many settings into one byte or word, so each setter must clear only its own
/// bits before ORing in the new value.
/// </summary>
internal sealed class Cell2
{
    /// <summary>
    /// Foreground color, read through ForegroundColor and the PrimaryHyperlink pair and resolved
    /// against the sheet's workbook; the equality checks compare it only for patterned fills or
    /// when the custom layout bit is set.
    /// </summary>
    internal ColorStyle PrimaryColor;
    /// <summary>
    /// Background color; the equality checks compare it for every fill kind except None.
    /// </summary>
    internal ColorStyle SecondaryColor;
    /// <summary>
    /// Set through Name, which also registers this record with the sheet's links; RawName and
    /// SetRawName skip that registration.
    /// </summary>
    private string name;
    /// <summary>
    /// Fill kind; None and Solid change which colors PrimaryIndex, SecondaryIndex, ForegroundColor
    /// and the equality checks use.
    /// </summary>
    private CellKind kind;
    /// <summary>
    /// Created on the first call to Validation and may stay null; a null value compares equal to a
    /// border set with no edges.
    /// </summary>
    private CellBorders borders;
    /// <summary>
    /// Position in the sheet's links list. A value of 0 or one out of range means no sibling.
    /// SetMerged(true) resets it, and CopyFrom copies it only between records on the same sheet.
    /// </summary>
    private int sharedIndex;
    /// <summary>
    /// One bit per changed property: bit 0 is the number format, bits 12 to 23 are fill, alignment
    /// and text options, and bits 24 to 31 are borders; HasProperty and MarkProperty share this
    /// layout.
    /// </summary>
    private uint changeMask;
    /// <summary>
    /// Indent level, 0 to 250 when set through SetLevel; several SetPatternType cases reset it to
    /// 0.
    /// </summary>
    private byte level;
    /// <summary>
    /// Font and other style data, created on first use by Annotations.
    /// </summary>
    private CellStyle style;
    private SheetCollection sheet;
    /// <summary>
    /// Holds -90 to 90, or 255, when set through SetRotation.
    /// </summary>
    private int rotation;
    /// <summary>
    /// Bits 0-2 hold the pattern type read by GetPatternType, bits 3-5 the horizontal alignment,
    /// and bits 6-7 the indent mode.
    /// </summary>
    private byte alignmentBits;
    /// <summary>
    /// Bits 0-3 hold the vertical alignment, bits 4-6 the layout depth (0 to 4), and bit 7 the
    /// custom layout flag.
    /// </summary>
    private byte layoutBits;
    /// <summary>
    /// Starts with all eight bits set; bits 2 to 7 back IsLocked, IsHidden, IsModified, IsEnabled,
    /// IsVisible and IsInvalidated.
    /// </summary>
    private byte styleFlags = byte.MaxValue;
    /// <summary>
    /// -1 means a format string is in use; SetFormula sets it to -1, and equality and hashing treat
    /// every value of 0 or below alike.
    /// </summary>
    private int formatCode = -1;
    /// <summary>
    /// Custom format string; null and empty both count as absent.
    /// </summary>
    private string formula = string.Empty;
    /// <summary>
    /// The starting value 18 sets bit 1 (wrapped) and bit 4 (merged). The other bits are 0
    /// underlined, 2 shrink to fit, 3 italic, 6 protected, 7 the date-time flag and 8 centered.
    /// </summary>
    private ushort optionFlags = 18;
    /// <summary>
    /// Creates a record with no sheet. Calls that reach the sheet, such as Name with text or
    /// reading a non-automatic color, need SetSheet or CopyFrom first.
    /// </summary>
    public Cell2()
    {
        this.sheet = null;
        this.kind = CellKind.None;
        this.SecondaryColor = new ColorStyle(false);
        this.PrimaryColor = new ColorStyle(false);
        // Both colors start automatic, so ForegroundColor returns a default that depends on the
        // fill kind, and BackgroundColor returns Color.Empty until a color is set.
        this.PrimaryColor.SetAutomatic(true);
        this.SecondaryColor.SetAutomatic(true);
        // 8 puts 1 in bits 3-5, which GetHorizontalAlign reads as Center; the pattern type bits
        // stay 0 (General) and the indent mode bits stay 0 (Context).
        this.alignmentBits = 8;
    }
    /// <summary>
    /// Same defaults as the parameterless constructor, but bound to the owning sheet.
    /// </summary>
    internal Cell2(SheetCollection owner)
    {
        this.sheet = owner;
        this.kind = CellKind.None;
        this.SecondaryColor = new ColorStyle(false);
        this.PrimaryColor = new ColorStyle(false);
        this.PrimaryColor.SetAutomatic(true);
        this.SecondaryColor.SetAutomatic(true);
        this.alignmentBits = 8;
    }
    /// <summary>
    /// Returns a RateEntry only when the foreground is a theme color, built from its stored value
    /// and its tint; any other color kind gives null.
    /// </summary>
    public RateEntry PrimaryHyperlink()
    {
        if (this.PrimaryColor.GetKind() == ColorKind.Theme)
        {
            CurveData curve = ReferenceTypeParser.ToPartKind(this.PrimaryColor.GetRgbValue());
            return new RateEntry(curve, this.PrimaryColor.GetTintAmount());
        }
        return null;
    }
    /// <summary>
    /// Switches the foreground color to the theme kind, using the curve converted to an integer as
    /// its value and the scale as its tint, then marks ForegroundColor as changed; entry must not
    /// be null.
    /// </summary>
    public void PrimaryHyperlink(RateEntry entry)
    {
        this.PrimaryColor.SetKind(ColorKind.Theme, ReferenceTypeParser.ToInteger(entry.GetCurve()));
        this.PrimaryColor.SetTintAmount(entry.GetScale());
        this.MarkProperty(ChangeKind.ForegroundColor);
    }
    /// <summary>
    /// None returns 65 and Solid returns 64 without reading the color; patterned kinds resolve the
    /// foreground color through the sheet, with 65 as the store index.
    /// </summary>
    internal int PrimaryIndex()
    {
        switch (this.kind)
        {
            case CellKind.None:
                return 65;
            case CellKind.Solid:
                return 64;
            default:
                return this.ResolveColorIndex(this.PrimaryColor, 65);
        }
    }
    public RateEntry SecondaryHyperlink()
    {
        if (this.SecondaryColor.GetKind() == ColorKind.Theme)
        {
            CurveData curve = ReferenceTypeParser.ToPartKind(this.SecondaryColor.GetRgbValue());
            return new RateEntry(curve, this.SecondaryColor.GetTintAmount());
        }
        return null;
    }
    public void SecondaryHyperlink(RateEntry entry)
    {
        this.SecondaryColor.SetKind(ColorKind.Theme, ReferenceTypeParser.ToInteger(entry.GetCurve()));
        this.SecondaryColor.SetTintAmount(entry.GetScale());
        this.MarkProperty(ChangeKind.BackgroundColor);
    }
    /// <summary>
    /// Mirrors PrimaryIndex with the constants swapped: None gives 64, Solid resolves with 65, and
    /// patterned kinds resolve with 64.
    /// </summary>
    internal int SecondaryIndex()
    {
        if (this.kind == CellKind.None)
        {
            return 64;
        }
        if (this.kind == CellKind.Solid)
        {
            return this.ResolveColorIndex(this.SecondaryColor, 65);
        }
        return this.ResolveColorIndex(this.SecondaryColor, 64);
    }
    public string Name()
    {
        return this.name;
    }
    /// <summary>
    /// A non-empty name also clears the merged bit, adds this record to the sheet's links and
    /// notifies the sheet's listener, so the sheet must be set; null or empty only stores the
    /// value.
    /// </summary>
    public void Name(string text)
    {
        this.name = text;
        if (text != null && text != string.Empty)
        {
            this.SetMerged(false);
            this.sheet.GetLinks().Register(this);
            this.sheet.GetListener().Notify(this);
        }
    }
    internal string RawName()
    {
        return this.name;
    }
    /// <summary>
    /// Stores the name without the registration that Name performs.
    /// </summary>
    internal void SetRawName(string value)
    {
        this.name = value;
    }
    public CellKind Kind()
    {
        return this.kind;
    }
    /// <summary>
    /// Changing the fill kind also sets the visible flag and the FillKind change bit (0x80000).
    /// </summary>
    public void Kind(CellKind value)
    {
        this.kind = value;
        this.SetVisible(true);
        this.changeMask |= 524288u;
    }
    /// <summary>
    /// Returns the borders without creating them, unlike Validation.
    /// </summary>
    internal CellBorders RawValidation()
    {
        return this.borders;
    }
    /// <summary>
    /// Creates the border set on the first call; later calls return the same instance.
    /// </summary>
    public CellBorders Validation()
    {
        if (this.borders == null)
        {
            this.borders = new CellBorders(this);
        }
        return this.borders;
    }
    internal SheetCollection Sheet()
    {
        return this.sheet;
    }
    /// <summary>
    /// Keeps an existing style pointing at the same sheet as this record.
    /// </summary>
    internal void SetSheet(SheetCollection value)
    {
        this.sheet = value;
        if (this.style != null)
        {
            this.style.Sheet = this.sheet;
        }
    }
    /// <summary>
    /// With an automatic foreground, the result depends on the fill kind: Color.Empty for None,
    /// White for Solid and Black for patterned fills. Otherwise the color is resolved against the
    /// sheet's workbook.
    /// </summary>
    public Color ForegroundColor()
    {
        if (this.PrimaryColor.IsAutomatic())
        {
            return this.kind switch
            {
                CellKind.None => Color.Empty,
                CellKind.Solid => Color.White,
                _ => Color.Black,
            };
        }
        return this.PrimaryColor.ResolveColor(this.sheet.GetWorkbook());
    }
    /// <summary>
    /// Color.Empty switches back to automatic; any other value is stored as RGB from ToArgb, and
    /// its tint and other adjustments are cleared. Both paths set the visible flag and the
    /// ForegroundColor bit (0x1000).
    /// </summary>
    public void ForegroundColor(Color value)
    {
        if (value.IsEmpty)
        {
            this.SetVisible(true);
            this.PrimaryColor.SetAutomatic(true);
        }
        else
        {
            this.PrimaryColor.SetKind(ColorKind.Rgb, value.ToArgb());
            this.PrimaryColor.ClearAdjustments();
            this.SetVisible(true);
        }
        this.changeMask |= 4096u;
    }
    /// <summary>
    /// An automatic background reads as Color.Empty whatever the fill kind.
    /// </summary>
    public Color BackgroundColor()
    {
        if (this.SecondaryColor.IsAutomatic())
        {
            return Color.Empty;
        }
        return this.SecondaryColor.ResolveColor(this.sheet.GetWorkbook());
    }
    /// <summary>
    /// Works like the ForegroundColor setter, but adjustments are cleared on both paths and the
    /// change bit is BackgroundColor (0x2000).
    /// </summary>
    public void BackgroundColor(Color value)
    {
        if (value.IsEmpty)
        {
            this.SecondaryColor.SetAutomatic(true);
            this.SecondaryColor.ClearAdjustments();
        }
        else
        {
            this.SecondaryColor.SetKind(ColorKind.Rgb, value.ToArgb());
            this.SecondaryColor.ClearAdjustments();
        }
        this.changeMask |= 8192u;
        this.SetVisible(true);
    }
    /// <summary>
    /// Discards the out flag from ResolveColorIndexChecked and returns only the index.
    /// </summary>
    internal int ResolveColorIndex(ColorStyle color, int storeIndex)
    {
        bool flag = false;
        int result = this.ResolveColorIndexChecked(color, storeIndex, out flag);
        return result;
    }
    /// <summary>
    /// Delegates to the color, which resolves against this record's sheet; storeIndex is passed
    /// through unchanged, and bDynamic carries whatever the color reports.
    /// </summary>
    internal int ResolveColorIndexChecked(ColorStyle color, int storeIndex, out bool bDynamic)
    {
        return color.ResolveThemeIndex(this.sheet, storeIndex, out bDynamic);
    }
    /// <summary>
    /// Copies formatting from cell but not its name. A record with no sheet first adopts the
    /// source's sheet, and that choice decides whether the color and shared index steps below treat
    /// the two records as being on the same sheet.
    /// </summary>
    public void CopyFrom(Cell2 cell)
    {
        if (this.sheet == null)
        {
            this.sheet = cell.sheet;
        }
        this.changeMask = cell.changeMask;
        this.styleFlags = cell.styleFlags;
        // The style is created only when the source has one, so a source without a style leaves
        // any existing style here untouched.
        if (cell.style != null)
        {
            if (this.style == null)
            {
                this.style = new CellStyle(this.sheet, this, false);
            }
            this.style.CopyFrom(cell.style);
        }
        this.optionFlags = cell.optionFlags;
        this.formatCode = cell.formatCode;
        this.rotation = cell.rotation;
        this.alignmentBits = cell.alignmentBits;
        this.formula = cell.formula;
        this.level = cell.level;
        this.kind = cell.kind;
        // An indexed color from another sheet is resolved to ARGB against the source's workbook,
        // so the copy keeps the same visible color instead of an index looked up in this record's
        // workbook.
        if (cell.PrimaryColor.GetKind() == ColorKind.Indexed && cell.sheet != this.sheet)
        {
            this.PrimaryColor.SetKind(ColorKind.Rgb, cell.PrimaryColor.ResolveArgb(cell.sheet.GetWorkbook()));
        }
        else
        {
            this.PrimaryColor.CopyFrom(cell.PrimaryColor);
        }
        if (cell.SecondaryColor.GetKind() == ColorKind.Indexed && cell.sheet != this.sheet)
        {
            this.SecondaryColor.SetKind(ColorKind.Rgb, cell.SecondaryColor.ResolveArgb(cell.sheet.GetWorkbook()));
        }
        else
        {
            this.SecondaryColor.CopyFrom(cell.SecondaryColor);
        }
        this.layoutBits = cell.layoutBits;
        // Borders are copied only when the source has at least one edge; otherwise this record
        // keeps whatever borders it already had.
        if (cell.HasValidation())
        {
            this.borders = new CellBorders(this);
            this.borders.CopyFrom(cell.Validation());
        }
        // The shared index points into the sheet's own links list, so it is copied only within the
        // same sheet.
        if (cell.sheet == this.sheet)
        {
            this.sharedIndex = cell.sharedIndex;
        }
    }
    /// <summary>
    /// False both when the border set was never created and when none of its edges is set.
    /// </summary>
    internal bool HasValidation()
    {
        if (this.borders != null)
        {
            return this.borders.HasAnyEdge();
        }
        return false;
    }
    internal bool IsMerged()
    {
        return (this.optionFlags & 0x10) != 0;
    }
    /// <summary>
    /// Merging clears the shared index, so GetSibling returns null afterwards; unmerging leaves the
    /// index unchanged.
    /// </summary>
    internal void SetMerged(bool value)
    {
        if (value)
        {
            this.optionFlags |= 16;
            this.sharedIndex = 0;
        }
        else
        {
            this.optionFlags &= 0xFFEF;
        }
    }
    internal int GetSharedIndex()
    {
        return this.sharedIndex;
    }
    internal void SetSharedIndex(int value)
    {
        this.sharedIndex = value;
    }
    /// <summary>
    /// Index 0 is excluded, so it acts as "no sibling"; the upper bound keeps the list access in
    /// range.
    /// </summary>
    public Cell2 GetSibling()
    {
        if (this.sharedIndex > 0 && this.sharedIndex < this.sheet.GetLinks().Count)
        {
            return this.Sheet().GetLinks()[this.sharedIndex];
        }
        return null;
    }
    /// <summary>
    /// Copies the format at index in the sheet's links; an out-of-range index falls back to entry
    /// 15, which must exist.
    /// </summary>
    internal void LinkToWorksheet(SheetCollection sheets, int index)
    {
        Cell2 source = null;
        source = ((index >= 0 && index < sheets.GetLinks().Count) ? sheets.GetLinks()[index] : sheets.GetLinks()[15]);
        this.CopyFrom(source);
    }
    internal byte GetStyleFlags()
    {
        return this.styleFlags;
    }
    internal void SetStyleFlags(byte value)
    {
        this.styleFlags = value;
    }
    /// <summary>
    /// Each flag pair below owns one styleFlags bit, and each clear mask (251, 247, 239, 223, 191,
    /// 127) is the byte complement of that bit.
    /// </summary>
    internal bool IsLocked()
    {
        return (this.styleFlags & 4) != 0;
    }
    /// <summary>
    /// SetFormatCode and SetFormula also set this bit.
    /// </summary>
    internal void SetLocked(bool value)
    {
        if (value)
        {
            this.styleFlags |= 4;
        }
        else
        {
            this.styleFlags &= 251;
        }
    }
    internal bool IsHidden()
    {
        return (this.styleFlags & 8) != 0;
    }
    internal void SetHidden(bool value)
    {
        if (value)
        {
            this.styleFlags |= 8;
        }
        else
        {
            this.styleFlags &= 247;
        }
    }
    internal bool IsModified()
    {
        return (this.styleFlags & 0x10) != 0;
    }
    internal void SetModified(bool value)
    {
        if (value)
        {
            this.styleFlags |= 16;
        }
        else
        {
            this.styleFlags &= 239;
        }
    }
    internal bool IsEnabled()
    {
        return (this.styleFlags & 0x20) != 0;
    }
    internal void SetEnabled(bool value)
    {
        if (value)
        {
            this.styleFlags |= 32;
        }
        else
        {
            this.styleFlags &= 223;
        }
    }
    internal bool IsVisible()
    {
        return (this.styleFlags & 0x40) != 0;
    }
    internal void SetVisible(bool value)
    {
        if (value)
        {
            this.styleFlags |= 64;
        }
        else
        {
            this.styleFlags &= 191;
        }
    }
    internal bool IsInvalidated()
    {
        return (this.styleFlags & 0x80) != 0;
    }
    internal void SetInvalidated(bool value)
    {
        if (value)
        {
            this.styleFlags |= 128;
        }
        else
        {
            this.styleFlags &= 127;
        }
    }
    /// <summary>
    /// Compares formatting fields one by one and returns false at the first difference; the name
    /// and shared index are ignored. Colors, styles and borders are compared through each record's
    /// own workbook, so both records need a sheet.
    /// </summary>
    internal bool EqualsByContent(Cell2 cell)
    {
        if (this.styleFlags != cell.styleFlags)
        {
            return false;
        }
        if (this.optionFlags != cell.optionFlags)
        {
            return false;
        }
        if (this.alignmentBits != cell.alignmentBits)
        {
            return false;
        }
        if (this.level != cell.level)
        {
            return false;
        }
        if (this.rotation != cell.rotation)
        {
            return false;
        }
        if (this.kind != cell.kind)
        {
            return false;
        }
        if (this.layoutBits != cell.layoutBits)
        {
            return false;
        }
        // With the custom layout bit set, both colors are compared whatever the fill kind.
        if (this.HasCustomLayout())
        {
            if (this.SecondaryColor.DiffersDeep(cell.SecondaryColor, this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
            {
                return false;
            }
            if (this.PrimaryColor.DiffersDeep(cell.PrimaryColor, this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
            {
                return false;
            }
        }
        // None compares no colors, Solid compares only the background, and patterned fills compare
        // both.
        switch (this.kind)
        {
            case CellKind.None:
                break;
            case CellKind.Solid:
                if (this.SecondaryColor.DiffersDeep(cell.SecondaryColor, this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
                {
                    return false;
                }
                break;
            default:
                if (this.SecondaryColor.DiffersDeep(cell.SecondaryColor, this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
                {
                    return false;
                }
                if (this.PrimaryColor.DiffersDeep(cell.PrimaryColor, this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
                {
                    return false;
                }
                break;
        }
        // When only one record has a style, the style the sheet returns from GetSelectedItem
        // stands in for the missing one, so a missing style equals any style that matches it.
        if (this.style == null)
        {
            if (cell.style != null && !cell.style.MatchesStyleWithColors(this.sheet.GetSelectedItem(), cell.sheet.GetWorkbook(), this.sheet.GetWorkbook()))
            {
                return false;
            }
        }
        else if (cell.style == null)
        {
            if (!this.style.MatchesStyleWithColors(this.sheet.GetSelectedItem(), this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
            {
                return false;
            }
        }
        else if (!this.style.MatchesStyleWithColors(cell.style, this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
        {
            return false;
        }
        // Null and empty formulas count as the same; a non-empty formula must match exactly.
        if (this.formula == null || this.formula == string.Empty)
        {
            if (cell.formula != null && cell.formula != string.Empty)
            {
                return false;
            }
        }
        else if (cell.formula == null || this.formula != cell.formula)
        {
            return false;
        }
        // Built-in codes are compared only when neither side has a format string, and every code
        // of 0 or below counts as one value: for example -1 and 0 compare equal, while 14 and -1
        // do not.
        if ((this.formula == null || this.formula == string.Empty) && (cell.formula == null || cell.formula == string.Empty))
        {
            if (this.formatCode > 0)
            {
                if (this.formatCode != cell.formatCode)
                {
                    return false;
                }
            }
            else if (cell.formatCode > 0)
            {
                return false;
            }
        }
        // A missing border set equals one with no edges; two existing sets are compared with
        // IsSameAs.
        if (cell.borders == null)
        {
            if (this.HasValidation())
            {
                return false;
            }
        }
        else if (this.borders == null)
        {
            if (cell.HasValidation())
            {
                return false;
            }
        }
        else if (!this.borders.IsSameAs(cell.borders, this.sheet.GetWorkbook(), cell.sheet.GetWorkbook()))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Runs the same checks as EqualsByContent, except that styleFlags are not compared and the
    /// custom layout bit does not force both colors to be compared.
    /// </summary>
    internal bool ContentEquals(Cell2 c, byte flags)
    {
        if (this.optionFlags != c.optionFlags)
        {
            return false;
        }
        if (this.alignmentBits != c.alignmentBits)
        {
            return false;
        }
        if (this.level != c.level)
        {
            return false;
        }
        if (this.rotation != c.rotation)
        {
            return false;
        }
        if (this.kind != c.kind)
        {
            return false;
        }
        if (this.layoutBits != c.layoutBits)
        {
            return false;
        }
        switch (this.kind)
        {
            case CellKind.None:
                break;
            case CellKind.Solid:
                if (this.SecondaryColor.DiffersDeep(c.SecondaryColor, this.sheet.GetWorkbook(), c.sheet.GetWorkbook()))
                {
                    return false;
                }
                break;
            default:
                if (this.SecondaryColor.DiffersDeep(c.SecondaryColor, this.sheet.GetWorkbook(), c.sheet.GetWorkbook()))
                {
                    return false;
                }
                if (this.PrimaryColor.DiffersDeep(c.PrimaryColor, this.sheet.GetWorkbook(), c.sheet.GetWorkbook()))
                {
                    return false;
                }
                break;
        }
        if (this.style == null)
        {
            if (c.style != null && !c.style.MatchesStyleWithColors(this.sheet.GetSelectedItem(), c.sheet.GetWorkbook(), this.sheet.GetWorkbook()))
            {
                return false;
            }
        }
        else if (c.style == null)
        {
            if (!this.style.MatchesStyleWithColors(this.sheet.GetSelectedItem(), this.sheet.GetWorkbook(), c.sheet.GetWorkbook()))
            {
                return false;
            }
        }
        else if (!this.style.MatchesStyleWithColors(c.style, this.sheet.GetWorkbook(), c.sheet.GetWorkbook()))
        {
            return false;
        }
        if (this.formula == null || this.formula == string.Empty)
        {
            if (c.formula != null && c.formula != string.Empty)
            {
                return false;
            }
        }
        else if (c.formula == null || this.formula != c.formula)
        {
            return false;
        }
        if ((this.formula == null || this.formula == string.Empty) && (c.formula == null || c.formula == string.Empty))
        {
            if (this.formatCode > 0)
            {
                if (this.formatCode != c.formatCode)
                {
                    return false;
                }
            }
            else if (c.formatCode > 0)
            {
                return false;
            }
        }
        if (c.borders == null)
        {
            if (this.HasValidation())
            {
                return false;
            }
        }
        else if (this.borders == null)
        {
            if (c.HasValidation())
            {
                return false;
            }
        }
        else if (!this.borders.IsSameAs(c.borders, this.sheet.GetWorkbook(), c.sheet.GetWorkbook()))
        {
            return false;
        }
        return true;
    }
    internal uint GetChangeMask()
    {
        return this.changeMask;
    }
    /// <summary>
    /// Replaces the whole mask rather than merging bits into it.
    /// </summary>
    internal void SetChangeMask(uint value)
    {
        this.changeMask = value;
    }
    /// <summary>
    /// Font-related kinds are answered by the style and return false while no style exists. Every
    /// other kind tests its bits in changeMask, and group kinds such as Alignment, Shading,
    /// Diagonals and Borders return true when any bit of the group is set.
    /// </summary>
    public bool HasProperty(ChangeKind cellAttr)
    {
        switch (cellAttr)
        {
            case ChangeKind.All:
                return this.changeMask != 0;
            case ChangeKind.NumberFormat:
                return (this.changeMask & 1u) != 0;
            case ChangeKind.Font:
            case ChangeKind.FontSize:
            case ChangeKind.FontName:
            case ChangeKind.FontColor:
            case ChangeKind.FontWeight:
            case ChangeKind.FontItalic:
            case ChangeKind.FontUnderline:
            case ChangeKind.FontStrikeout:
            case ChangeKind.FontSuperscript:
            case ChangeKind.FontSubscript:
            case ChangeKind.FontFamily:
            case ChangeKind.FontCharset:
            case ChangeKind.FontScheme:
                if (this.style == null)
                {
                    return false;
                }
                return this.style.HasChanged(cellAttr);
            case ChangeKind.Alignment:
                // 0xF4C000 covers the PatternType, Indent, ShrinkToFit, Rotation, Italic,
                // IndentMode and HorizontalAlignment bits.
                return (this.changeMask & 0xF4C000) != 0;
            case ChangeKind.PatternType:
                return (this.changeMask & 0x4000) != 0;
            case ChangeKind.Indent:
                return (this.changeMask & 0x8000) != 0;
            case ChangeKind.ShrinkToFit:
                return (this.changeMask & 0x40000) != 0;
            case ChangeKind.Rotation:
                return (this.changeMask & 0x100000) != 0;
            case ChangeKind.Italic:
                return (this.changeMask & 0x200000) != 0;
            case ChangeKind.IndentMode:
                return (this.changeMask & 0x400000) != 0;
            case ChangeKind.HorizontalAlignment:
                return (this.changeMask & 0x800000) != 0;
            case ChangeKind.Shading:
                // 0x83000 combines the ForegroundColor, BackgroundColor and FillKind bits.
                return (this.changeMask & 0x83000) != 0;
            case ChangeKind.ForegroundColor:
                return (this.changeMask & 0x1000) != 0;
            case ChangeKind.BackgroundColor:
                return (this.changeMask & 0x2000) != 0;
            case ChangeKind.FillKind:
                return (this.changeMask & 0x80000) != 0;
            case ChangeKind.Borders:
                return (this.changeMask & 0xFF000000u) != 0;
            case ChangeKind.LeftBorder:
                return (this.changeMask & 0x1000000) != 0;
            case ChangeKind.RightBorder:
                return (this.changeMask & 0x2000000) != 0;
            case ChangeKind.TopBorder:
                return (this.changeMask & 0x4000000) != 0;
            case ChangeKind.BottomBorder:
                return (this.changeMask & 0x8000000) != 0;
            case ChangeKind.Diagonals:
                return (this.changeMask & 0x60000000) != 0;
            case ChangeKind.InsideHorizontalBorder:
                return (this.changeMask & 0x10000000) != 0;
            case ChangeKind.DiagonalDown:
                return (this.changeMask & 0x20000000) != 0;
            case ChangeKind.DiagonalUp:
                return (this.changeMask & 0x40000000) != 0;
            case ChangeKind.InsideVerticalBorder:
                return (this.changeMask & 0x80000000u) != 0;
            case ChangeKind.Underlined:
                return (this.changeMask & 0x10000u) != 0;
            case ChangeKind.Wrapped:
                return (this.changeMask & 0x20000u) != 0;
            default:
                return false;
        }
    }
    /// <summary>
    /// Sets the bit or bits that HasProperty tests for the same kind. Font kinds go to the style,
    /// which Annotations creates if needed. Kinds without a case, such as Alignment, change
    /// nothing.
    /// </summary>
    internal void MarkProperty(ChangeKind cellAttr)
    {
        switch (cellAttr)
        {
            case ChangeKind.All:
                // All replaces the mask with 0x7FFFFFFF, which sets every bit except bit 31.
                this.changeMask = 2147483647u;
                break;
            case ChangeKind.NumberFormat:
                this.changeMask |= 1u;
                break;
            case ChangeKind.Font:
            case ChangeKind.FontSize:
            case ChangeKind.FontName:
            case ChangeKind.FontColor:
            case ChangeKind.FontWeight:
            case ChangeKind.FontItalic:
            case ChangeKind.FontUnderline:
            case ChangeKind.FontStrikeout:
            case ChangeKind.FontSuperscript:
            case ChangeKind.FontSubscript:
            case ChangeKind.FontFamily:
            case ChangeKind.FontCharset:
            case ChangeKind.FontScheme:
                this.Annotations().MarkChanged(cellAttr);
                break;
            case ChangeKind.PatternType:
                this.changeMask |= 16384u;
                break;
            case ChangeKind.Indent:
                this.changeMask |= 32768u;
                break;
            case ChangeKind.ShrinkToFit:
                this.changeMask |= 262144u;
                break;
            case ChangeKind.Rotation:
                this.changeMask |= 1048576u;
                break;
            case ChangeKind.Italic:
                this.changeMask |= 2097152u;
                break;
            case ChangeKind.IndentMode:
                this.changeMask |= 4194304u;
                break;
            case ChangeKind.HorizontalAlignment:
                this.changeMask |= 8388608u;
                break;
            case ChangeKind.Shading:
                // 536576 is 0x83000: the foreground, background and fill kind bits.
                this.changeMask |= 536576u;
                break;
            case ChangeKind.ForegroundColor:
                this.changeMask |= 4096u;
                break;
            case ChangeKind.BackgroundColor:
                this.changeMask |= 8192u;
                break;
            case ChangeKind.FillKind:
                this.changeMask |= 524288u;
                break;
            case ChangeKind.Borders:
                // 2130706432 is 0x7F000000, bits 24 to 30.
                this.changeMask |= 2130706432u;
                break;
            case ChangeKind.LeftBorder:
                this.changeMask |= 16777216u;
                break;
            case ChangeKind.RightBorder:
                this.changeMask |= 33554432u;
                break;
            case ChangeKind.TopBorder:
                this.changeMask |= 67108864u;
                break;
            case ChangeKind.BottomBorder:
                this.changeMask |= 134217728u;
                break;
            case ChangeKind.Diagonals:
                // 1610612736 is 0x60000000, the DiagonalDown and DiagonalUp bits.
                this.changeMask |= 1610612736u;
                break;
            case ChangeKind.DiagonalDown:
                this.changeMask |= 536870912u;
                break;
            case ChangeKind.DiagonalUp:
                this.changeMask |= 1073741824u;
                break;
            case ChangeKind.InsideHorizontalBorder:
                this.changeMask |= 268435456u;
                break;
            case ChangeKind.InsideVerticalBorder:
                this.changeMask |= 2147483648u;
                break;
            case ChangeKind.Underlined:
                this.changeMask |= 65536u;
                break;
            case ChangeKind.Wrapped:
                this.changeMask |= 131072u;
                break;
        }
    }
    /// <summary>
    /// Requires the exact same runtime type before comparing content.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null || base.GetType() != obj.GetType())
        {
            return false;
        }
        return this.EqualsByContent((Cell2)obj);
    }
    /// <summary>
    /// Hashes a string built from the fields; the shared index, which Equals ignores, is left out,
    /// and all built-in codes of zero or below hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(this.PrimaryColor.ToString());
        if (this.RawValidation() != null)
        {
            this.AppendBorders(stringBuilder);
        }
        stringBuilder.Append(this.level.ToString());
        if (this.style != null)
        {
            this.style.AppendTo(stringBuilder);
        }
        stringBuilder.Append(this.SecondaryColor.ToString());
        stringBuilder.Append(this.alignmentBits.ToString());
        stringBuilder.Append(this.level.ToString());
        stringBuilder.Append((this.formatCode > 0 ? this.formatCode : 0).ToString());
        stringBuilder.Append(EnumLabels.ToLabel(this.kind));
        stringBuilder.Append(this.rotation.ToString());
        stringBuilder.Append(this.optionFlags.ToString());
        return stringBuilder.ToString().GetHashCode();
    }
    /// <summary>
    /// Appends the six border entries in a fixed order, so equal borders always produce the same
    /// text.
    /// </summary>
    private void AppendBorders(StringBuilder sBuilder)
    {
        BorderFormat borderFormat = this.Validation()[BorderIndex.Bottom];
        this.AppendBorder(borderFormat, sBuilder);
        borderFormat = this.Validation()[BorderIndex.DiagonalDown];
        this.AppendBorder(borderFormat, sBuilder);
        borderFormat = this.Validation()[BorderIndex.DiagonalUp];
        this.AppendBorder(borderFormat, sBuilder);
        borderFormat = this.Validation()[BorderIndex.Left];
        this.AppendBorder(borderFormat, sBuilder);
        borderFormat = this.Validation()[BorderIndex.Right];
        this.AppendBorder(borderFormat, sBuilder);
        borderFormat = this.Validation()[BorderIndex.Top];
        this.AppendBorder(borderFormat, sBuilder);
    }
    /// <summary>
    /// Each border contributes its edge label, its color text and its line style label.
    /// </summary>
    private void AppendBorder(BorderFormat border, StringBuilder sBuilder)
    {
        sBuilder.Append(EnumLabels.ToLabel(border.Edges()));
        sBuilder.Append(border.Color().ToString());
        sBuilder.Append(EnumLabels.ToLabel(border.LineStyle()));
    }
    /// <summary>
    /// level is a byte, so the result is always 0 to 255.
    /// </summary>
    public int GetLevel()
    {
        return this.level & 0xFF;
    }
    /// <summary>
    /// Accepts 0 to 250. A pattern type other than Right, Left or Distributed is first switched to
    /// Left, which also sets the PatternType change bit; then the level, the modified flag and the
    /// Indent bit (0x8000) are set. Any other value throws ArgumentException.
    /// </summary>
    public void SetLevel(int value)
    {
        if (value >= 0 && value <= 250)
        {
            if (this.GetPatternType() != DataKind.Right && this.GetPatternType() != DataKind.Left && this.GetPatternType() != DataKind.Distributed)
            {
                this.SetPatternType(DataKind.Left);
            }
            this.level = (byte)value;
            if (!this.IsModified())
            {
                this.SetModified(true);
            }
            this.changeMask |= 32768u;
            return;
        }
        throw new ArgumentException(StringTable2.GetString(1901499070));
    }
    /// <summary>
    /// Skips the range check and the pattern type switch; the byte cast keeps only the low 8 bits,
    /// so 300 is stored as 44.
    /// </summary>
    internal void SetLevelRaw(int value)
    {
        this.level = (byte)value;
        if (!this.IsModified())
        {
            this.SetModified(true);
        }
        this.changeMask |= 32768u;
    }
    internal CellStyle RawAnnotations()
    {
        return this.style;
    }
    /// <summary>
    /// Creates the style on first use. If the sheet has more than 15 linked entries, the new style
    /// copies the sheet's GetSelectedItem style and then clears its change bits, so the copied
    /// values are not reported as changes.
    /// </summary>
    public CellStyle Annotations()
    {
        if (this.style == null)
        {
            if (this.sheet == null)
            {
                this.style = new CellStyle(this.sheet, this, false);
                return this.style;
            }
            this.style = new CellStyle(this.sheet, this, false);
            if (this.sheet.GetLinks().Count > 15)
            {
                this.style.CopyFrom(this.sheet.GetSelectedItem());
                this.style.ResetChangeBits();
            }
        }
        return this.style;
    }
    /// <summary>
    /// Looks up a color by index in the sheet's style table.
    /// </summary>
    internal Color GetThemeColor(int index)
    {
        return this.sheet.GetStyles().GetColor(index);
    }
    public int GetRotation()
    {
        return this.rotation;
    }
    /// <summary>
    /// Values outside -90 to 90, other than 255, are ignored without setting any flag or change
    /// bit.
    /// </summary>
    public void SetRotation(int value)
    {
        if ((value >= -90 && value <= 90) || value == 255)
        {
            this.rotation = value;
            if (!this.IsModified())
            {
                this.SetModified(true);
            }
            this.changeMask |= 1048576u;
        }
    }
    /// <summary>
    /// Reads bits 3-5; the values 5 to 7 fall back to Center.
    /// </summary>
    public DataKind GetHorizontalAlign()
    {
        return ((this.alignmentBits & 0x38) >> 3) switch
        {
            0 => DataKind.Top,
            1 => DataKind.Center,
            2 => DataKind.Bottom,
            3 => DataKind.Justify,
            4 => DataKind.Distributed,
            _ => DataKind.Center,
        };
    }
    /// <summary>
    /// Left and Right return without any change; other values go into bits 3-5. For example,
    /// Justify gives 3; starting from 8, 8 &amp; 199 = 0, then 0 | (3 &lt;&lt; 3) = 24, which
    /// GetHorizontalAlign reads back as Justify. A value with no case keeps the default 1 (Center).
    /// </summary>
    public void SetHorizontalAlign(DataKind value)
    {
        byte b = 1;
        DataKind dataKind = value;
        switch (dataKind)
        {
            case DataKind.Left:
            case DataKind.Right:
                return;
            case DataKind.Top:
                b = 0;
                break;
            case DataKind.Center:
                b = 1;
                break;
            case DataKind.Bottom:
                b = 2;
                break;
            case DataKind.Justify:
                b = 3;
                break;
            case DataKind.Distributed:
                b = 4;
                break;
        }
        this.alignmentBits &= 199;
        this.alignmentBits |= (byte)(b << 3);
        if (!this.IsModified())
        {
            this.SetModified(true);
        }
        this.changeMask |= 8388608u;
    }
    /// <summary>
    /// Reads bits 0-2; each value from 0 to 7 has its own case.
    /// </summary>
    public DataKind GetPatternType()
    {
        return (this.alignmentBits & 7) switch
        {
            0 => DataKind.General,
            1 => DataKind.Left,
            2 => DataKind.Center,
            3 => DataKind.Right,
            4 => DataKind.Fill,
            5 => DataKind.Justify,
            6 => DataKind.CenterAcross,
            7 => DataKind.Distributed,
            _ => DataKind.General,
        };
    }
    /// <summary>
    /// Top and Bottom return without change. General, Center, Fill, Justify and CenterAcross also
    /// reset the indent level to 0, while Left, Right and Distributed keep it. The mask 248 clears
    /// bits 0-2 before the new code is ORed in.
    /// </summary>
    public void SetPatternType(DataKind value)
    {
        byte b = 0;
        DataKind dataKind = value;
        switch (dataKind)
        {
            case DataKind.Bottom:
            case DataKind.Top:
                return;
            case DataKind.General:
                this.level = 0;
                break;
            case DataKind.Left:
                b = 1;
                break;
            case DataKind.Center:
                this.level = 0;
                b = 2;
                break;
            case DataKind.Right:
                b = 3;
                break;
            case DataKind.Fill:
                this.level = 0;
                b = 4;
                break;
            case DataKind.Justify:
                this.level = 0;
                b = 5;
                break;
            case DataKind.CenterAcross:
                this.level = 0;
                b = 6;
                break;
            case DataKind.Distributed:
                b = 7;
                break;
        }
        this.alignmentBits &= 248;
        this.alignmentBits |= b;
        if (!this.IsModified())
        {
            this.SetModified(true);
        }
        this.changeMask |= 16384u;
    }
    /// <summary>
    /// Bit 2 of optionFlags; the setter also marks the record modified and sets the ShrinkToFit bit
    /// (0x40000).
    /// </summary>
    public bool IsShrinkToFit()
    {
        if ((this.optionFlags & 4) == 0)
        {
            return false;
        }
        return true;
    }
    public void SetShrinkToFit(bool value)
    {
        if (value)
        {
            this.optionFlags |= 4;
        }
        else
        {
            this.optionFlags &= 65531;
        }
        if (!this.IsModified())
        {
            this.SetModified(true);
        }
        this.changeMask |= 262144u;
    }
    /// <summary>
    /// Returns the built-in code only when it is 0 to 58; -1 and larger codes read as 0.
    /// </summary>
    public int GetFormatCode()
    {
        if (this.formatCode >= 0 && this.formatCode < 59)
        {
            return (byte)this.formatCode;
        }
        return 0;
    }
    /// <summary>
    /// A code from 0 to 58 also clears the format string; any other value is stored as it is and
    /// leaves the string in place. Both paths set the locked bit and the NumberFormat change bit.
    /// </summary>
    public void SetFormatCode(int value)
    {
        if (value < 59 && value >= 0)
        {
            this.formula = string.Empty;
            this.formatCode = value;
        }
        else
        {
            this.formatCode = value;
        }
        this.SetLocked(true);
        this.changeMask |= 1u;
    }
    /// <summary>
    /// Returns both format parts unchanged, including -1 and null.
    /// </summary>
    internal void GetFormatRaw(out int nBuiltIn, out string pCustom)
    {
        nBuiltIn = this.formatCode;
        pCustom = this.formula;
    }
    /// <summary>
    /// Stores both parts without validation or flag updates.
    /// </summary>
    internal void SetFormatRaw(int nBuiltIn, string pCustom)
    {
        this.formatCode = nBuiltIn;
        this.formula = pCustom;
    }
    internal int GetRawFormatCode()
    {
        return this.formatCode;
    }
    internal void SetRawFormatCode(int _nBuiltIn)
    {
        this.formatCode = _nBuiltIn;
    }
    /// <summary>
    /// Returns whether the border changed. Clearing to None when there is no border set, or when
    /// the edge is already None, does nothing and avoids creating the set. For other styles, an
    /// edge with the same style and a matching color, with black as the default, is left as it is.
    /// No change bits are set here.
    /// </summary>
    public bool SetStyleComponent(BorderIndex border, BorderStyle border_linestyle, Color clr)
    {
        BorderFormat borderFormat = null;
        if (border_linestyle == BorderStyle.None)
        {
            if (this.borders == null || this.borders[border].LineStyle() == BorderStyle.None)
            {
                return false;
            }
            borderFormat = this.Validation()[border];
            borderFormat.LineStyle(border_linestyle);
            borderFormat.Color(clr);
            return true;
        }
        borderFormat = this.Validation()[border];
        if (border_linestyle == borderFormat.LineStyle() && borderFormat.colorSettings.MatchesColor(clr, Color.Black, this.sheet.GetWorkbook()))
        {
            return false;
        }
        borderFormat = this.Validation()[border];
        borderFormat.LineStyle(border_linestyle);
        borderFormat.Color(clr);
        return true;
    }
    public bool IsWrapped()
    {
        if ((this.optionFlags & 2) == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Sets the invalidated flag rather than the modified flag that most setters here use.
    /// </summary>
    public void SetWrapped(bool value)
    {
        if (value)
        {
            this.optionFlags |= 2;
        }
        else
        {
            this.optionFlags &= 65533;
        }
        this.SetInvalidated(true);
        this.changeMask |= 131072u;
    }
    public string GetFormula()
    {
        return this.formula;
    }
    /// <summary>
    /// A null or empty value clears the string and bit 7, and a value over 255 characters throws.
    /// Otherwise quoted literals are stripped and the rest is matched case-insensitively against
    /// FormatConverter.DefaultLabel to set or clear bit 7, which IsDateTimeFormat reads.
    /// </summary>
    public void SetFormula(string value)
    {
        if (value == null || value == string.Empty)
        {
            this.formula = string.Empty;
            this.optionFlags &= 65407;
        }
        else
        {
            if (value.Length > 255)
            {
                throw new ProcessingException(ErrorCode.InvalidArgument, StringTable2.GetString(1901498956));
            }
            this.formula = value;
            string input = FormatConverter.StripQuotedLiterals(this.formula);
            if (Regex.IsMatch(input, FormatConverter.DefaultLabel, RegexOptions.IgnoreCase))
            {
                this.optionFlags |= 128;
            }
            else
            {
                this.optionFlags &= 65407;
            }
        }
        // The built-in code becomes -1 on every path, so only the string describes the format.
        this.formatCode = -1;
        this.SetLocked(true);
        this.changeMask |= 1u;
    }
    internal string GetFormulaRaw()
    {
        return this.formula;
    }
    public bool IsUnderlined()
    {
        if ((this.optionFlags & 1) == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Like SetWrapped, sets the invalidated flag rather than the modified flag.
    /// </summary>
    public void SetUnderlined(bool value)
    {
        if (value)
        {
            this.optionFlags |= 1;
        }
        else
        {
            this.optionFlags &= 65534;
        }
        this.SetInvalidated(true);
        this.changeMask |= 65536u;
    }
    public bool IsItalic()
    {
        if ((this.optionFlags & 8) == 0)
        {
            return false;
        }
        return true;
    }
    public void SetItalic(bool value)
    {
        if (value)
        {
            this.optionFlags |= 8;
        }
        else
        {
            this.optionFlags &= 65527;
        }
        if (!this.IsModified())
        {
            this.SetModified(true);
        }
        this.changeMask |= 2097152u;
    }
    /// <summary>
    /// Bits 6-7: 64 reads as LeftToRight, 128 as RightToLeft, and 0 or 192 as Context.
    /// </summary>
    public AlignmentKind GetIndentMode()
    {
        return (this.alignmentBits & 0xC0) switch
        {
            64 => AlignmentKind.LeftToRight, 
            128 => AlignmentKind.RightToLeft, 
            _ => AlignmentKind.Context, 
        };
    }
    /// <summary>
    /// Bits 6-7 are cleared first, so Context or any value without a case leaves them at 0.
    /// </summary>
    public void SetIndentMode(AlignmentKind value)
    {
        this.alignmentBits &= 63;
        AlignmentKind alignmentKind = value;
        switch (alignmentKind)
        {
            case AlignmentKind.LeftToRight:
                this.alignmentBits |= 64;
                break;
            case AlignmentKind.RightToLeft:
                this.alignmentBits |= 128;
                break;
        }
        this.changeMask |= 4194304u;
        if (!this.IsModified())
        {
            this.SetModified(true);
        }
    }
    /// <summary>
    /// Bit 8 of optionFlags, which is why the field needs 16 bits; the clear mask 65279 is 0xFEFF.
    /// </summary>
    internal bool IsCentered()
    {
        return (this.optionFlags & 0x100) != 0;
    }
    internal void SetCentered(bool value)
    {
        if (value)
        {
            this.optionFlags |= 256;
        }
        else
        {
            this.optionFlags &= 65279;
        }
    }
    internal bool IsProtected()
    {
        return (this.optionFlags & 0x40) != 0;
    }
    internal void SetProtected(bool value)
    {
        if (value)
        {
            this.optionFlags |= 64;
        }
        else
        {
            this.optionFlags &= 65471;
        }
    }
    /// <summary>
    /// Bit 7 of layoutBits; when set, EqualsByContent compares both colors whatever the fill kind.
    /// </summary>
    public bool HasCustomLayout()
    {
        return (this.layoutBits & 0x80) != 0;
    }
    public void SetCustomLayout(bool value)
    {
        if (value)
        {
            this.layoutBits |= 128;
        }
        else
        {
            this.layoutBits &= 127;
        }
    }
    /// <summary>
    /// Reads bits 0-3; 0 and 7 to 15 read as Default.
    /// </summary>
    internal VerticalAlignment GetVerticalAlignment()
    {
        return (this.layoutBits & 0xF) switch
        {
            1 => VerticalAlignment.Top, 
            2 => VerticalAlignment.Baseline, 
            3 => VerticalAlignment.Center, 
            4 => VerticalAlignment.Bottom, 
            5 => VerticalAlignment.Distributed, 
            6 => VerticalAlignment.Justify, 
            _ => VerticalAlignment.Default, 
        };
    }
    /// <summary>
    /// Default, or any value without a case, leaves bits 0-3 at 0.
    /// </summary>
    internal void SetVerticalAlignment(VerticalAlignment value)
    {
        this.layoutBits &= 240;
        byte b = 0;
        VerticalAlignment verticalAlignment = value;
        switch (verticalAlignment)
        {
            case VerticalAlignment.Top:
                b = 1;
                break;
            case VerticalAlignment.Baseline:
                b = 2;
                break;
            case VerticalAlignment.Center:
                b = 3;
                break;
            case VerticalAlignment.Bottom:
                b = 4;
                break;
            case VerticalAlignment.Distributed:
                b = 5;
                break;
            case VerticalAlignment.Justify:
                b = 6;
                break;
        }
        this.layoutBits |= b;
    }
    internal int GetLayoutDepth()
    {
        return (this.layoutBits & 0x70) >> 4;
    }
    /// <summary>
    /// Accepts only 0 to 4; the mask 143 clears bits 4-6, so a depth of 3 becomes 0x30 in
    /// layoutBits.
    /// </summary>
    internal void SetLayoutDepth(int value)
    {
        if (value < 0 || value > 4)
        {
            throw new ProcessingException(ErrorCode.InvalidArgument, StringTable2.GetString(1901498881));
        }
        this.layoutBits &= 143;
        this.layoutBits |= (byte)(value << 4);
    }
    /// <summary>
    /// With a format string, checks whether it contains a fixed string from the table; otherwise
    /// only built-in codes 9 and 10 count.
    /// </summary>
    public bool IsDateFormat()
    {
        string text = this.formula;
        if (text != null && !text.Equals(string.Empty))
        {
            return text.IndexOf(StringTable2.GetString(1901498916)) > -1;
        }
        return this.formatCode switch
        {
            9 => true, 
            10 => true, 
            _ => false, 
        };
    }
    /// <summary>
    /// Can only set bit 7; passing false leaves it as it was.
    /// </summary>
    internal void MarkCustomFormat(bool value)
    {
        if (value)
        {
            this.optionFlags |= 128;
        }
    }
    /// <summary>
    /// Any format string that is not empty, null included, answers with bit 7, which SetFormula or
    /// MarkCustomFormat sets. Otherwise the built-in code is checked against a fixed list, so -1
    /// gives false.
    /// </summary>
    public bool IsDateTimeFormat()
    {
        string text = this.formula;
        if (text != string.Empty)
        {
            return (this.optionFlags & 0x80) != 0;
        }
        return this.formatCode switch
        {
            14 => true, 
            15 => true, 
            16 => true, 
            17 => true, 
            18 => true, 
            19 => true, 
            20 => true, 
            21 => true, 
            22 => true, 
            27 => true, 
            28 => true, 
            29 => true, 
            30 => true, 
            31 => true, 
            32 => true, 
            33 => true, 
            34 => true, 
            35 => true, 
            36 => true, 
            45 => true, 
            46 => true, 
            47 => true, 
            50 => true, 
            51 => true, 
            52 => true, 
            53 => true, 
            54 => true, 
            55 => true, 
            56 => true, 
            57 => true, 
            58 => true, 
            _ => false, 
        };
    }
}
/// <summary>
/// Stateless helpers that write and read numbers with the invariant culture, so the text does not
/// depend on the machine's locale; labels come from StringTable2.
/// </summary>
internal sealed class InvariantFormatter
{
    public InvariantFormatter()
    {
    }
    /// <summary>
    /// A prefix, a suffix and nine labels, loaded once from the string table when the class is
    /// first used.
    /// </summary>
    internal static string LabelPrefix = StringTable2.GetString(1901591090);
    internal static string LabelSuffix = StringTable2.GetString(1901590976);
    internal static string[] LabelTable = new string[9] {
        StringTable2.GetString(1901590944),
        StringTable2.GetString(1901590868),
        StringTable2.GetString(1901590857),
        StringTable2.GetString(1901590907),
        StringTable2.GetString(1901590895),
        StringTable2.GetString(1901590788),
        StringTable2.GetString(1901590841),
        StringTable2.GetString(1901590830),
        StringTable2.GetString(1901590724)
    };
    /// <summary>
    /// Each overload uses CultureInfo.InvariantCulture, so 1.5 always prints with a dot.
    /// </summary>
    internal static string ToInvariantString(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvariantString(decimal value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvariantString(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvariantString(uint value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvariantString(float value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvariantString(short value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
    internal static string ToInvariantString(byte value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Returns one of two fixed table strings rather than bool.ToString.
    /// </summary>
    internal static string ToInvariantString(bool value)
    {
        if (value)
        {
            return StringTable2.GetString(1901590778);
        }
        return StringTable2.GetString(1901592567);
    }
    /// <summary>
    /// The parsers use the invariant culture and throw the usual format or overflow exceptions on
    /// bad input.
    /// </summary>
    internal static decimal ParseDecimal(string text)
    {
        return decimal.Parse(text, CultureInfo.InvariantCulture);
    }
    internal static double ParseDouble(string text)
    {
        return double.Parse(text, CultureInfo.InvariantCulture);
    }
    internal static int ParseInt32(string text)
    {
        return int.Parse(text, CultureInfo.InvariantCulture);
    }
    internal static uint ParseUInt32(string text)
    {
        return uint.Parse(text, CultureInfo.InvariantCulture);
    }
    internal static short ParseInt16(string text)
    {
        return short.Parse(text, CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Lowercases the text with the current culture, then checks it against six table strings, each
    /// of which returns a fixed true or false; text that matches none of them returns false. A null
    /// argument throws from ToLower.
    /// </summary>
    internal static bool ParseBoolean(string text)
    {
        text = text.ToLower();
        if (StringTable2.GetString(1901590754) == text || StringTable2.GetString(1901583149) == text)
        {
            return false;
        }
        if (StringTable2.GetString(1901590762) == text || StringTable2.GetString(1901583065) == text)
        {
            return true;
        }
        if (StringTable2.GetString(1901583466) == text)
        {
            return true;
        }
        if (StringTable2.GetString(1901582280) == text)
        {
            return false;
        }
        return false;
    }
}
