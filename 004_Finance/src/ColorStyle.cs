/*
 * Represents one colour setting as a 24-bit payload, a flags byte and an optional adjustment list,
 * and resolves it to a concrete System.Drawing.Color against a DocumentSession. The low four flag
 * bits select the kind, and bit 16 marks tinted mode. Depending on that kind, the payload is an
 * RGB value, a theme index or a palette index. Resolved colours feed palette lookup
 * (ResolveThemeIndex and ResolveNearestIndex via GetPackedIndex). The comparison methods either
 * compare stored bits (IsEquivalentTo, DiffersFrom) or fall back to resolved colours across two
 * sessions (MatchesDeep, DiffersDeep).
 */
using System;

internal sealed class ColorStyle
{
    /// <summary>
    /// Only the low 24 bits are read as the payload by GetRgbValue and the equality methods;
    /// SetKind replaces those bits but keeps the top byte.
    /// </summary>
    private uint rgbValue;

    /// <summary>
    /// Bits 0-3 hold the kind code decoded by GetKind: 0 Automatic, 1 Rgb, 2 Theme, 3 Indexed, 4
    /// AutomaticIndex, and any other code reads as Automatic. Bit 16 is the tinted flag. Each
    /// setter masks only its own bits, so the other bits survive.
    /// </summary>
    private byte flags;

    /// <summary>
    /// Optional; a null list and an empty list are treated alike by ResolveColor and
    /// HasSameAdjustments.
    /// </summary>
    private AdjustmentList adjustments;

    /// <summary>
    /// Only the tinted bit is set here; the kind code stays 0, so a new instance reads as Automatic
    /// with payload 0.
    /// </summary>
    internal ColorStyle(bool tinted)
    {
        this.SetTinted(tinted);
    }

    /// <summary>
    /// Maps this colour to a palette slot. Indexed and AutomaticIndex return their stored payload,
    /// and Automatic returns defaultIndex, all with found true. Rgb and Theme colours are resolved,
    /// byte-reversed by GetPackedIndex and matched exactly against palette entries. When nothing
    /// matches, found is false and defaultIndex is returned.
    /// </summary>
    internal int ResolveThemeIndex(SheetCollection sheets, int defaultIndex, out bool found)
    {
        found = true;
        switch (this.GetKind())
        {
            case ColorKind.AutomaticIndex:
            {
                return this.GetRgbValue();
            }
            case ColorKind.Automatic:
            {
                return defaultIndex;
            }
            case ColorKind.Indexed:
            {
                return this.GetRgbValue();
            }
        }
        // Slots 8-63 are scanned before 0-7, so a value present at both slot 2 and slot 10
        // resolves to 10.
        int packed = this.GetPackedIndex(sheets.GetWorkbook());
        ColorPalette palette = sheets.GetStyles();
        int item = 0;
        for (int i = 8; i <= 63; i++)
        {
            item = (int)palette.Table()[i];
            if (packed == item)
            {
                return i;
            }
        }
        for (int j = 0; j < 8; j++)
        {
            item = (int)palette.Table()[j];
            if (packed == item)
            {
                return j;
            }
        }
        found = false;
        return defaultIndex;
    }

    /// <summary>
    /// Uses the same lookup as ResolveThemeIndex, but a colour with no exact match goes to
    /// palette.FindNearest instead of returning defaultIndex; found is still false in that case.
    /// </summary>
    internal int ResolveNearestIndex(SheetCollection sheets, int defaultIndex, out bool found)
    {
        found = true;
        switch (this.GetKind())
        {
            case ColorKind.AutomaticIndex:
            {
                return this.GetRgbValue();
            }
            case ColorKind.Automatic:
            {
                return defaultIndex;
            }
            case ColorKind.Indexed:
            {
                return this.GetRgbValue();
            }
        }
        int packed = this.GetPackedIndex(sheets.GetWorkbook());
        int item = 0;
        ColorPalette palette = sheets.GetStyles();
        for (int i = 8; i <= 63; i++)
        {
            item = (int)palette.Table()[i];
            if (packed == item)
            {
                return i;
            }
        }
        for (int j = 0; j < 8; j++)
        {
            item = (int)palette.Table()[j];
            if (packed == item)
            {
                return j;
            }
        }
        found = false;
        return palette.FindNearest(packed);
    }

    /// <summary>
    /// Treats Automatic and AutomaticIndex alike; the comparison methods use this to count the two
    /// kinds as equal whatever their payloads.
    /// </summary>
    internal bool IsAutomatic()
    {
        if (this.GetKind() == ColorKind.Automatic)
        {
            return true;
        }
        return this.GetKind() == ColorKind.AutomaticIndex;
    }

    /// <summary>
    /// Mask 240 clears only the kind bits and keeps the tinted bit. Passing false sets kind code 1
    /// (Rgb) over the existing payload; passing true leaves code 0 (Automatic).
    /// </summary>
    internal void SetAutomatic(bool automatic)
    {
        this.flags = (byte)(this.flags & 240);
        if (!automatic)
        {
            this.flags = (byte)(this.flags | 1);
        }
    }

    internal ColorKind GetKind()
    {
        switch (this.flags & 15)
        {
            case 0:
            {
                return ColorKind.Automatic;
            }
            case 1:
            {
                return ColorKind.Rgb;
            }
            case 2:
            {
                return ColorKind.Theme;
            }
            case 3:
            {
                return ColorKind.Indexed;
            }
            case 4:
            {
                return ColorKind.AutomaticIndex;
            }
        }
        return ColorKind.Automatic;
    }

    internal bool IsTinted()
    {
        return (this.flags & 16) != 0;
    }

    /// <summary>
    /// Mask 239 clears only bit 16, leaving the kind code untouched.
    /// </summary>
    internal void SetTinted(bool tinted)
    {
        this.flags = (byte)(this.flags & 239);
        if (tinted)
        {
            this.flags = (byte)(this.flags | 16);
        }
    }

    /// <summary>
    /// Drops the top byte of rgbValue; for example, a stored 0x12AABBCC gives 0xAABBCC.
    /// </summary>
    internal int GetRgbValue()
    {
        return (int)this.rgbValue & 16777215;
    }

    /// <summary>
    /// Returns -1 for kind codes 0 and 4 without resolving anything. Otherwise it resolves the
    /// 24-bit colour and reverses its three bytes: the low byte moves to bits 16-23 and the high
    /// byte to bits 0-7, so 0x112233 becomes 0x332211. This is the form compared against the
    /// palette Table entries.
    /// </summary>
    internal int GetPackedIndex(DocumentSession session)
    {
        int kindBits = this.flags & 15;
        if (kindBits == 0 || kindBits == 4)
        {
            return -1;
        }
        int argb = this.ResolveArgb(session);
        int red = argb & 255;
        int green = (argb & 65280) >> 8;
        int blue = (argb & 16711680) >> 16;
        return (red << 16) + (green << 8) + blue;
    }

    /// <summary>
    /// Automatic kinds give Color.Empty. Rgb builds a colour straight from the payload, Theme
    /// passes the index to session.preferences.dup, and Indexed reads the session's style palette.
    /// A non-empty adjustment list is then applied through ebr together with the tinted flag.
    /// </summary>
    internal System.Drawing.Color ResolveColor(DocumentSession session)
    {
        switch (this.GetKind())
        {
            case ColorKind.Automatic:
            case ColorKind.AutomaticIndex:
            {
                return System.Drawing.Color.Empty;
            }
        }
        System.Drawing.Color color = System.Drawing.Color.Empty;
        int value = (int)this.rgbValue & 16777215;
        switch (this.flags & 15)
        {
            case 0:
            case 4:
            {
                return System.Drawing.Color.Empty;
            }
            case 1:
            {
                color = System.Drawing.Color.FromArgb(value);
                break;
            }
            case 2:
            {
                color = session.preferences.dup(value);
                break;
            }
            case 3:
            {
                color = session.GetItems().GetStyles().GetColor(value);
                break;
            }
        }
        if (this.adjustments == null || this.adjustments.Count == 0)
        {
            return color;
        }
        return this.adjustments.ebr(color, this.IsTinted());
    }

    /// <summary>
    /// Masks the resolved ARGB to its low 24 bits, dropping alpha; Color.Empty yields 0.
    /// </summary>
    internal int ResolveArgb(DocumentSession session)
    {
        return this.ResolveColor(session).ToArgb() & 16777215;
    }

    /// <summary>
    /// After this, HasSameAdjustments treats the colour as unadjusted, and GetTintAmount returns 0.
    /// </summary>
    internal void ClearAdjustments()
    {
        this.adjustments = null;
    }

    /// <summary>
    /// Clears the kind bits and the low 24 bits of rgbValue, then ORs in the new value and kind
    /// code. The tinted bit, the adjustments and the top byte are kept. A kind outside the five
    /// cases leaves the colour Automatic with an empty payload.
    /// </summary>
    internal void SetKind(ColorKind kind, int value)
    {
        this.flags = (byte)(this.flags & 240);
        this.rgbValue = this.rgbValue & 4278190080;
        switch (kind)
        {
            case ColorKind.Automatic:
            {
                this.rgbValue = this.rgbValue | (uint)value;
                return;
            }
            case ColorKind.Rgb:
            {
                this.rgbValue = this.rgbValue | (uint)value;
                this.flags = (byte)(this.flags | 1);
                return;
            }
            case ColorKind.Indexed:
            {
                this.rgbValue = this.rgbValue | (uint)value;
                this.flags = (byte)(this.flags | 3);
                return;
            }
            case ColorKind.Theme:
            {
                this.rgbValue = this.rgbValue | (uint)value;
                this.flags = (byte)(this.flags | 2);
                return;
            }
            case ColorKind.AutomaticIndex:
            {
                this.rgbValue = this.rgbValue | (uint)value;
                this.flags = (byte)(this.flags | 4);
                return;
            }
        }
    }

    /// <summary>
    /// Moves one 0-255 channel toward black for a negative tint and toward white for a positive
    /// one, truncating the result. Value 200 with tint -0.25 gives 200 * 0.75 = 150. Value 100 with
    /// tint 0.5 gives 50 + (255 - 127.5) = 177.5, which truncates to 177. A tint of 0 returns the
    /// value unchanged.
    /// </summary>
    internal static int ApplyTintToValue(int value, double tint)
    {
        if (tint < 0)
        {
            double darkened = value * (1 + tint);
            return (int)darkened;
        }
        if (tint > 0)
        {
            double lightened = value * (1 - tint) + (255 - 255 * (1 - tint));
            return (int)lightened;
        }
        return value;
    }

    /// <summary>
    /// Compares stored state only, without resolving anything. Any two automatic colours are equal.
    /// Otherwise the kinds, the low 24 payload bits and the adjustments must all match, so an Rgb
    /// colour and an Indexed colour that render the same are not equivalent here.
    /// </summary>
    internal bool IsEquivalentTo(ColorStyle other)
    {
        if (this.IsAutomatic())
        {
            return other.IsAutomatic();
        }
        if (other.IsAutomatic())
        {
            return false;
        }
        if (this.GetKind() != other.GetKind())
        {
            return false;
        }
        if ((this.rgbValue & 16777215) != (other.rgbValue & 16777215))
        {
            return false;
        }
        return this.HasSameAdjustments(other);
    }

    /// <summary>
    /// Works like IsEquivalentTo, but across two sessions. An Rgb colour and an Indexed colour
    /// match when their resolved 24-bit colours, adjustments included, are equal. Theme colours
    /// match only Theme colours with the same index and adjustments.
    /// </summary>
    internal bool MatchesDeep(ColorStyle other, DocumentSession session, DocumentSession otherSession)
    {
        ColorKind kind = this.GetKind();
        ColorKind otherKind = other.GetKind();
        switch (kind)
        {
            case ColorKind.Automatic:
            case ColorKind.AutomaticIndex:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return true;
                    }
                    default:
                    {
                        return false;
                    }
                }
            }
            case ColorKind.Rgb:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return false;
                    }
                    case ColorKind.Rgb:
                    {
                        if ((this.rgbValue & 16777215) != (other.rgbValue & 16777215))
                        {
                            return false;
                        }
                        return this.HasSameAdjustments(other);
                    }
                    case ColorKind.Indexed:
                    {
                        return this.ResolveArgb(session) == other.ResolveArgb(otherSession);
                    }
                    default:
                    {
                        return false;
                    }
                }
            }
            case ColorKind.Indexed:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return false;
                    }
                    case ColorKind.Rgb:
                    {
                        return this.ResolveArgb(session) == other.ResolveArgb(otherSession);
                    }
                    case ColorKind.Indexed:
                    {
                        // In one session, equal indexes name the same palette entry, so the
                        // indexes are compared directly. Across sessions, each index is resolved
                        // through its own session's palette, so index 10 in both sessions may
                        // still differ.
                        if ((object)session == (object)otherSession)
                        {
                            return (this.rgbValue & 16777215) == (other.rgbValue & 16777215);
                        }
                        return this.ResolveArgb(session) == other.ResolveArgb(otherSession);
                    }
                    default:
                    {
                        return false;
                    }
                }
            }
            case ColorKind.Theme:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return false;
                    }
                    case ColorKind.Theme:
                    {
                        if ((this.rgbValue & 16777215) != (other.rgbValue & 16777215))
                        {
                            return false;
                        }
                        return this.HasSameAdjustments(other);
                    }
                    default:
                    {
                        return false;
                    }
                }
            }
            default:
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Null and empty lists count as equal to each other; when both lists have entries, the
    /// comparison goes to nif.
    /// </summary>
    internal bool HasSameAdjustments(ColorStyle other)
    {
        if (this.adjustments == null || this.adjustments.Count == 0)
        {
            if (other.adjustments == null)
            {
                return true;
            }
            return other.adjustments.Count == 0;
        }
        if (other.adjustments == null || other.adjustments.Count == 0)
        {
            return false;
        }
        return this.adjustments.nif(other.adjustments);
    }

    /// <summary>
    /// For an automatic colour, color matches when it is empty or fully equal to fallback, alpha
    /// included. Otherwise the resolved low 24 bits are compared with color, or with fallback when
    /// color is empty, and alpha is ignored.
    /// </summary>
    internal bool MatchesColor(System.Drawing.Color color, System.Drawing.Color fallback, DocumentSession session)
    {
        if (this.IsAutomatic())
        {
            return color.IsEmpty || color == fallback;
        }
        System.Drawing.Color resolved = this.ResolveColor(session);
        if (color.IsEmpty)
        {
            return (resolved.ToArgb() & 16777215) == (fallback.ToArgb() & 16777215);
        }
        return (resolved.ToArgb() & 16777215) == (color.ToArgb() & 16777215);
    }

    /// <summary>
    /// Returns the negation of IsEquivalentTo in every branch.
    /// </summary>
    internal bool DiffersFrom(ColorStyle other)
    {
        if (this.IsAutomatic())
        {
            return !other.IsAutomatic();
        }
        if (other.IsAutomatic())
        {
            return true;
        }
        if (this.GetKind() != other.GetKind())
        {
            return true;
        }
        if ((this.rgbValue & 16777215) != (other.rgbValue & 16777215))
        {
            return true;
        }
        return !this.HasSameAdjustments(other);
    }

    /// <summary>
    /// Returns the negation of MatchesDeep for each kind pair, including the same-session Indexed
    /// shortcut.
    /// </summary>
    internal bool DiffersDeep(ColorStyle other, DocumentSession session, DocumentSession otherSession)
    {
        ColorKind kind = this.GetKind();
        ColorKind otherKind = other.GetKind();
        switch (kind)
        {
            case ColorKind.Automatic:
            case ColorKind.AutomaticIndex:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return false;
                    }
                    default:
                    {
                        return true;
                    }
                }
            }
            case ColorKind.Rgb:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return true;
                    }
                    case ColorKind.Rgb:
                    {
                        if ((this.rgbValue & 16777215) != (other.rgbValue & 16777215))
                        {
                            return true;
                        }
                        return !this.HasSameAdjustments(other);
                    }
                    case ColorKind.Indexed:
                    {
                        return this.ResolveArgb(session) != other.ResolveArgb(otherSession);
                    }
                    default:
                    {
                        return true;
                    }
                }
            }
            case ColorKind.Indexed:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return true;
                    }
                    case ColorKind.Rgb:
                    {
                        return this.ResolveArgb(session) != other.ResolveArgb(otherSession);
                    }
                    case ColorKind.Indexed:
                    {
                        if ((object)session == (object)otherSession)
                        {
                            return (this.rgbValue & 16777215) != (other.rgbValue & 16777215);
                        }
                        return this.ResolveArgb(session) != other.ResolveArgb(otherSession);
                    }
                    default:
                    {
                        return true;
                    }
                }
            }
            case ColorKind.Theme:
            {
                switch (otherKind)
                {
                    case ColorKind.Automatic:
                    case ColorKind.AutomaticIndex:
                    {
                        return true;
                    }
                    case ColorKind.Theme:
                    {
                        if ((this.rgbValue & 16777215) != (other.rgbValue & 16777215))
                        {
                            return true;
                        }
                        return !this.HasSameAdjustments(other);
                    }
                    default:
                    {
                        return true;
                    }
                }
            }
            default:
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Returns 0 when no list exists; otherwise it divides the Tint value from ebr by 100000, so a
    /// stored 25000 reads as 0.25.
    /// </summary>
    internal double GetTintAmount()
    {
        if (this.adjustments == null)
        {
            return 0;
        }
        return this.GetOrCreateAdjustments().ebr(AdjustmentType.Tint) / 100000f;
    }

    /// <summary>
    /// In tinted mode, ApplyTint rewrites the tint as LumMod/LumOff entries. Otherwise the tint is
    /// stored under Tint through nie in hundred-thousandths, rounded half up: 0.25 becomes 25000,
    /// and -0.25 gives floor(-24999.5) = -25000.
    /// </summary>
    internal void SetTintAmount(double tint)
    {
        if (this.IsTinted())
        {
            this.ApplyTint(tint);
            return;
        }
        this.GetOrCreateAdjustments().nie(AdjustmentType.Tint, (int)System.Math.Floor(tint * 100000 + 0.5));
    }

    /// <summary>
    /// Sets the tinted bit and strips any Lum, Brightness, LumMod, LumOff, Shade or Tint entries
    /// before adding the new encoding. Tint 0.4 adds LumMod 60000 and LumOff 40000. Tint -0.25 adds
    /// only LumMod 75000. Tint 0 just leaves those entries removed. The int casts truncate
    /// fractions.
    /// </summary>
    internal void ApplyTint(double tint)
    {
        this.SetTinted(true);
        AdjustmentList list = this.GetOrCreateAdjustments();
        for (int i = 0; i < list.Count; i++)
        {
            ItemRef item = list[i];
            if (item.Target == AdjustmentType.Lum || item.Target == AdjustmentType.Brightness || item.Target == AdjustmentType.LumMod || item.Target == AdjustmentType.LumOff || item.Target == AdjustmentType.Shade || item.Target == AdjustmentType.Tint)
            {
                // Stepping i back before RemoveAt makes the loop revisit this position, which now
                // holds the following entry; without it, adjacent matching entries would be
                // skipped.
                int index = i;
                i = index - 1;
                list.RemoveAt(index);
            }
        }
        if (tint != 0)
        {
            if (tint > 0)
            {
                list.ebr(AdjustmentType.LumMod, 100000 - (int)(tint * 100000));
                list.ebr(AdjustmentType.LumOff, (int)(tint * 100000));
                return;
            }
            list.ebr(AdjustmentType.LumMod, 100000 - (int)(System.Math.Abs(tint) * 100000));
        }
    }

    internal AdjustmentList GetAdjustments()
    {
        return this.adjustments;
    }

    /// <summary>
    /// Creates the list on first use; later calls return that same instance.
    /// </summary>
    internal AdjustmentList GetOrCreateAdjustments()
    {
        if (this.adjustments == null)
        {
            this.adjustments = new AdjustmentList();
        }
        return this.adjustments;
    }

    /// <summary>
    /// Copies the payload and flags verbatim, including the tinted bit and top byte. A source list
    /// is loaded through ebr into a fresh AdjustmentList rather than sharing the source's instance.
    /// A null source list leaves this colour with null.
    /// </summary>
    internal void CopyFrom(ColorStyle source)
    {
        this.rgbValue = source.rgbValue;
        this.flags = source.flags;
        if (source.adjustments != null)
        {
            this.adjustments = new AdjustmentList();
            this.adjustments.ebr(source.adjustments);
            return;
        }
        this.adjustments = null;
    }
}
