/*
 * Holds one cell font style: font name, width stored in twentieths, weight, colour, indent,
 * charset and a packed flags short. Most setters record what they touched in a second short,
 * changeBits, through MarkChanged. HasChanged reads those bits back, and MergeFrom uses them to
 * copy only the properties another style marked as set, while CopyFrom copies everything. Styles
 * take their default name and width from a SheetCollection's first item or workbook context, can
 * be filled from a binary record by LoadFromBytes, and are compared by several match methods that
 * differ in whether changeBits or a deep colour check take part. Every MarkChanged call also hides
 * an owning Cell2 that is not hidden yet.
 */
using System;
using System.Text;
using System.Drawing;

internal sealed class CellStyle
{
    /// <summary>
    /// Maps the two underline bits to text: kinds 1 and 2 each return their own table string, and
    /// kind 0 returns null, so having no underline has no text.
    /// </summary>
    internal string GetUnderlineText()
    {
        switch (GetUnderline())
        {
            case (UnderlineKind)1:
                return StringTable2.fmp(1901536165);

            case (UnderlineKind)2:
                return StringTable2.fmp(1901536081);

            default:
                return null;
        }
    }

    internal void SetUnderlineText(string value)
    {
        // Null or empty input clears the underline; otherwise the lowered text must equal one of
        // three table strings, and any other text returns without changing or marking anything.
        if (value == null || value == string.Empty)
        {
            SetUnderline((UnderlineKind)0);
            return;
        }
        string text = value.ToLower();
        if (text != null)
        {
            if (text == StringTable2.fmp(1901536165))
            {
                SetUnderline((UnderlineKind)1);
            }
            else if (text == StringTable2.fmp(1901536081))
            {
                SetUnderline((UnderlineKind)2);
            }
            else if (text == StringTable2.fmp(1901556961))
            {
                SetUnderline((UnderlineKind)0);
            }
        }
    }

    internal byte GetCharset()
    {
        return charset;
    }

    /// <summary>
    /// Marks charset change 15, unlike the font-name setters, which recompute charset without
    /// marking it.
    /// </summary>
    internal void SetCharset(byte value)
    {
        charset = value;
        MarkChanged((ChangeKind)15);
    }

    /// <summary>
    /// Returns 32767 for an automatic colour and otherwise asks ColorInfo to resolve a theme index
    /// against Sheet, passing 32767 as well; the out flag is discarded.
    /// </summary>
    internal int GetThemeColorIndex()
    {
        if (ColorInfo.IsAutomatic())
        {
            return 32767;
        }
        bool flag = false;
        return ColorInfo.ResolveThemeIndex(Sheet, 32767, out flag);
    }

    /// <summary>
    /// Bit 2 (value 4) of flags holds strikethrough.
    /// </summary>
    public bool IsStrikethrough()
    {
        return (int)(flags & 4) != 0;
    }

    public void SetStrikethrough(bool value)
    {
        if (value)
        {
            flags |= 4;
        }
        else
        {
            // -5 is ~4, so only the strikethrough bit is cleared.
            flags &= -5;
        }
        MarkChanged((ChangeKind)18);
    }

    /// <summary>
    /// Any weight of 700 or more counts as bold, so 800 or 900 set through SetWeight also reads as
    /// bold.
    /// </summary>
    public bool IsBold()
    {
        return weight >= 700;
    }

    /// <summary>
    /// Bold is not a flag bit: this writes weight 700 or 400 and records change kind 17, the same
    /// kind SetWeight uses.
    /// </summary>
    public void SetBold(bool value)
    {
        if (value)
        {
            weight = 700;
        }
        else
        {
            weight = 400;
        }
        MarkChanged((ChangeKind)17);
    }

    public bool IsShadow()
    {
        // Bit 3 (value 8) of flags holds shadow.
        return (int)(flags & 8) != 0;
    }

    public void SetShadow(bool value)
    {
        if (value)
        {
            flags |= 8;
        }
        else
        {
            // -9 is ~8, so only the shadow bit is cleared.
            flags &= -9;
        }
        MarkChanged((ChangeKind)20);
    }

    /// <summary>
    /// The low two bits of flags hold the script mode: 0 normal, 1 superscript and 2 subscript.
    /// </summary>
    internal byte GetScriptMode()
    {
        return (byte)(flags & 3);
    }

    /// <summary>
    /// Clears the two script bits and ORs in value as given, without MarkChanged; LoadFromBytes
    /// only passes 0, 1 or 2.
    /// </summary>
    internal void SetScriptMode(byte value)
    {
        flags &= -4;
        flags |= (short)value;
    }

    public bool IsSuperscript()
    {
        return GetScriptMode() == 1;
    }

    /// <summary>
    /// Turning superscript off only resets the mode when it is currently superscript, so
    /// SetSuperscript(false) leaves a subscript intact; kind 22 is recorded in every case.
    /// </summary>
    public void SetSuperscript(bool value)
    {
        if (value)
        {
            SetScriptMode(1);
        }
        else if (IsSuperscript())
        {
            SetScriptMode(0);
        }
        MarkChanged((ChangeKind)22);
    }

    public bool IsSubscript()
    {
        return GetScriptMode() == 2;
    }

    /// <summary>
    /// Mirrors SetSuperscript: false only resets a current subscript, and kind 23 is always
    /// recorded.
    /// </summary>
    public void SetSubscript(bool value)
    {
        if (value)
        {
            SetScriptMode(2);
        }
        else if (IsSubscript())
        {
            SetScriptMode(0);
        }
        MarkChanged((ChangeKind)23);
    }

    internal int GetWeight()
    {
        return weight;
    }

    /// <summary>
    /// Values below 0 or above 900 are ignored with no change mark. 0 means the normal weight 400,
    /// and other values are rounded down to a multiple of 100, so 650 becomes 600.
    /// </summary>
    internal void SetWeight(int value)
    {
        if (value < 0 || value > 900)
        {
            return;
        }
        if (value == 0)
        {
            weight = 400;
        }
        else
        {
            weight = (short)(value / 100 * 100);
        }
        MarkChanged((ChangeKind)17);
    }

    public AccessLevel GetFamily()
    {
        // Bits 4-6 (mask 112) hold a family code mapped to AccessLevel: 0 to 3, 1 to 4, 2 to 1, 3
        // to 0 and 4 to 2; codes 5-7 also read as 3.
        switch ((int)((flags & 112) >> 4))
        {
            case 0:
                return (AccessLevel)3;

            case 1:
                return (AccessLevel)4;

            case 2:
                return (AccessLevel)1;

            case 3:
                return (AccessLevel)0;

            case 4:
                return (AccessLevel)2;

            default:
                return (AccessLevel)3;
        }
    }

    /// <summary>
    /// Inverse of GetFamily. AccessLevel 3 and any unlisted value store code 0. Example:
    /// AccessLevel 2 gives b = 4, stored as 4 &lt;&lt; 4 = 64.
    /// </summary>
    public void SetFamily(AccessLevel value)
    {
        byte b = 0;
        switch (value)
        {
            case (AccessLevel)4:
                b = 1;
                break;

            case (AccessLevel)1:
                b = 2;
                break;

            case (AccessLevel)0:
                b = 3;
                break;

            case (AccessLevel)2:
                b = 4;
                break;
        }
        // -113 is ~112, clearing the old family code before the new one is ORed in.
        flags &= -113;
        flags |= (short)((int)b << 4);
        MarkChanged((ChangeKind)19);
    }

    internal byte GetIndent()
    {
        return indent;
    }

    internal void SetIndent(byte value)
    {
        indent = value;
        MarkChanged((ChangeKind)14);
    }

    public string GetFontName()
    {
        return fontName;
    }

    /// <summary>
    /// Besides the name, this recomputes charset (134 for three table names, 0 otherwise) without
    /// marking a charset change, and resets the underline to none, which SetUnderline records no
    /// change for.
    /// </summary>
    public void SetFontName(string value)
    {
        fontName = value;
        MarkChanged((ChangeKind)13);
        string text = fontName;
        if (text != null && (text == StringTable2.fmp(1901536093) || text == StringTable2.fmp(1901536070) || text == StringTable2.fmp(1901536115)))
        {
            charset = 134;
        }
        else
        {
            charset = 0;
        }
        SetUnderline((UnderlineKind)0);
    }

    /// <summary>
    /// Same name and charset handling as SetFontName, but the underline bits are left untouched;
    /// MergeFrom uses this so a merged name keeps the target's underline.
    /// </summary>
    internal void SetFontNameQuiet(string value)
    {
        fontName = value;
        MarkChanged((ChangeKind)13);
        string text = fontName;
        if (text != null)
        {
            if (text == StringTable2.fmp(1901536093) || text == StringTable2.fmp(1901536070) || text == StringTable2.fmp(1901536115))
            {
                charset = 134;
                return;
            }
        }
        charset = 0;
    }

    /// <summary>
    /// Same as SetFontName, except the underline is set to the given kind instead of none; only a
    /// non-none kind records change 39.
    /// </summary>
    internal void SetFontNameWithUnderline(string value, UnderlineKind underline)
    {
        fontName = value;
        MarkChanged((ChangeKind)13);
        string text = fontName;
        if (text != null && (text == StringTable2.fmp(1901536093) || text == StringTable2.fmp(1901536070) || text == StringTable2.fmp(1901536115)))
        {
            charset = 134;
        }
        else
        {
            charset = 0;
        }
        SetUnderline(underline);
    }

    /// <summary>
    /// width is kept in twentieths, so a stored 230 reads as 11.5.
    /// </summary>
    public double GetWidth()
    {
        return (double)width / 20.0;
    }

    /// <summary>
    /// Accepts 1 to 409 inclusive and throws ProcessingException code 6 outside that range. The
    /// product with 20 is truncated, so 11.53 stores 230.
    /// </summary>
    public void SetWidth(double value)
    {
        if (value >= 1.0 && value <= 409.0)
        {
            width = (ushort)(value * 20.0);
            MarkChanged((ChangeKind)12);
            return;
        }
        throw new ProcessingException((ErrorCode)6, StringTable2.fmp(1901536124));
    }

    /// <summary>
    /// Integer division drops the fraction, so a stored 230 returns 11.
    /// </summary>
    public int GetWidthChars()
    {
        return (int)((short)((int)width / 20));
    }

    /// <summary>
    /// Whole-number form of SetWidth with the same 1-409 range and exception; 11 stores 220.
    /// </summary>
    public void SetWidthChars(int value)
    {
        if (value >= 1 && value <= 409)
        {
            width = (ushort)(value * 20);
            MarkChanged((ChangeKind)12);
            return;
        }
        throw new ProcessingException((ErrorCode)6, StringTable2.fmp(1901536124));
    }

    /// <summary>
    /// No range check and no change mark, so HasChanged(12) and MergeFrom do not see a width set
    /// this way, unlike SetWidthStored.
    /// </summary>
    internal void SetWidthRaw(double value)
    {
        width = (ushort)(value * 20.0);
    }

    /// <summary>
    /// Returns the stored twentieths, not a width in GetWidth's units.
    /// </summary>
    internal int GetWidthRaw()
    {
        return (int)width;
    }

    /// <summary>
    /// Takes a value already in twentieths, as GetWidthRaw returns it, keeps its low 16 bits and
    /// marks kind 12.
    /// </summary>
    internal void SetWidthStored(int value)
    {
        width = (ushort)value;
        MarkChanged((ChangeKind)12);
    }

    /// <summary>
    /// An automatic colour always reads as black; otherwise the colour is resolved through the
    /// workbook of Sheet.
    /// </summary>
    public Color GetColor()
    {
        if (ColorInfo.IsAutomatic())
        {
            return Color.Black;
        }
        return ColorInfo.ResolveColor(Sheet.GetWorkbook());
    }

    /// <summary>
    /// Color.Empty switches to automatic; any other colour is stored as kind 2 with its ARGB value.
    /// Adjustments are cleared in both cases.
    /// </summary>
    public void SetColor(Color value)
    {
        if (value.IsEmpty)
        {
            ColorInfo.SetAutomatic(true);
        }
        else
        {
            ColorInfo.SetKind((ColorKind)2, value.ToArgb());
        }
        ColorInfo.ClearAdjustments();
        MarkChanged((ChangeKind)16);
    }

    /// <summary>
    /// Compares colour equivalence, stored width, font name, packed flags and weight. Charset,
    /// indent, index number and change bits are ignored, while underline, script, family, locked,
    /// hidden and shrink take part through flags.
    /// </summary>
    public bool IsSameAs(CellStyle other)
    {
        return ColorInfo.IsEquivalentTo(other.ColorInfo) && (int)width == (int)other.width && fontName == other.fontName && flags == other.flags && weight == other.weight;
    }

    /// <summary>
    /// Same fields and test as IsSameAs.
    /// </summary>
    internal bool MatchesStyle(CellStyle other)
    {
        return ColorInfo.IsEquivalentTo(other.ColorInfo) && (int)width == (int)other.width && fontName == other.fontName && flags == other.flags && weight == other.weight;
    }

    /// <summary>
    /// Adds changeBits to the MatchesStyle fields, so styles with equal values but a different
    /// record of set properties do not match.
    /// </summary>
    internal bool MatchesStyleWithWidth(CellStyle other)
    {
        return ColorInfo.IsEquivalentTo(other.ColorInfo) && (int)width == (int)other.width && fontName == other.fontName && flags == other.flags && changeBits == other.changeBits && weight == other.weight;
    }

    /// <summary>
    /// Like MatchesStyle, but colours are compared with MatchesDeep using the two sessions passed
    /// in.
    /// </summary>
    internal bool MatchesStyleWithColors(CellStyle other, DocumentSession first, DocumentSession second)
    {
        return ColorInfo.MatchesDeep(other.ColorInfo, first, second) && (int)width == (int)other.width && fontName == other.fontName && flags == other.flags && weight == other.weight;
    }

    /// <summary>
    /// Copies every value field, including changeBits and indexNumber, but not Sheet or owner. It
    /// calls no MarkChanged, so the owning cell is left as it is.
    /// </summary>
    internal void CopyFrom(CellStyle other)
    {
        charset = other.charset;
        // When the two styles belong to different collections, a kind-3 colour is resolved through
        // the source's workbook and stored here as a kind-2 ARGB value.
        if ((object)Sheet != (object)other.Sheet && other.ColorInfo.GetKind() == (ColorKind)3)
        {
            ColorInfo.SetKind((ColorKind)2, other.ColorInfo.ResolveArgb(other.Sheet.GetWorkbook()));
        }
        else
        {
            ColorInfo.CopyFrom(other.ColorInfo);
        }
        indent = other.indent;
        width = other.width;
        fontName = other.fontName;
        changeBits = other.changeBits;
        flags = other.flags;
        weight = other.weight;
        indexNumber = other.indexNumber;
    }

    /// <summary>
    /// -1 until SetIndexNumber is called; RangeTables writes this number into its run tables.
    /// </summary>
    internal int GetIndexNumber()
    {
        return indexNumber;
    }

    internal void SetIndexNumber(int value)
    {
        indexNumber = value;
    }

    internal UnderlineKind GetUnderline()
    {
        // Bits 7-8 (mask 384) hold the underline kind; the unused value 3 reads as none.
        switch ((flags >> 7) & 3)
        {
            case 0:
                return (UnderlineKind)0;

            case 1:
                return (UnderlineKind)1;

            case 2:
                return (UnderlineKind)2;

            default:
                return (UnderlineKind)0;
        }
    }

    /// <summary>
    /// Kinds other than 1 and 2 store 0. Only a non-zero kind records change 39, so clearing the
    /// underline leaves no change mark.
    /// </summary>
    internal void SetUnderline(UnderlineKind value)
    {
        short num = 0;
        switch (value)
        {
            case (UnderlineKind)2:
                num = 2;
                break;

            case (UnderlineKind)1:
                num = 1;
                break;
        }
        // -385 is ~384, clearing both underline bits first.
        this.flags &= -385;
        if (num != 0)
        {
            this.flags |= (short)((int)num << 7);
            this.MarkChanged((ChangeKind)39);
        }
    }

    /// <summary>
    /// Locked, hidden and shrink use flag bits 9, 10 and 11 (512, 1024, 2048), each with its own
    /// change kind: 40, 41 and 42.
    /// </summary>
    internal bool IsLocked()
    {
        return (int)(flags & 512) != 0;
    }

    internal void SetLocked(bool value)
    {
        if (value)
        {
            flags |= 512;
        }
        else
        {
            flags &= -513;
        }
        MarkChanged((ChangeKind)40);
    }

    internal bool IsHidden()
    {
        return (int)(flags & 1024) != 0;
    }

    internal void SetHidden(bool value)
    {
        if (value)
        {
            flags |= 1024;
        }
        else
        {
            flags &= -1025;
        }
        MarkChanged((ChangeKind)41);
    }

    internal bool IsShrink()
    {
        return (int)(flags & 2048) != 0;
    }

    internal void SetShrink(bool value)
    {
        if (value)
        {
            flags |= 2048;
        }
        else
        {
            flags &= -2049;
        }
        MarkChanged((ChangeKind)42);
    }

    /// <summary>
    /// Values stay as they are. Afterwards HasChanged returns false for every kind, and MergeFrom
    /// from this style copies nothing.
    /// </summary>
    internal void ResetChangeBits()
    {
        changeBits = 0;
    }

    internal bool HasSameChangeBits(CellStyle other)
    {
        return changeBits == other.changeBits;
    }

    /// <summary>
    /// Applies only properties that other has marked as changed, through this style's setters, so
    /// each one is marked changed here too. Underline, locked, hidden, shrink, indent and charset
    /// are never merged, though charset is recomputed from a merged font name.
    /// </summary>
    internal void MergeFrom(CellStyle other)
    {
        if (other.HasChanged((ChangeKind)13))
        {
            SetFontNameQuiet(other.fontName);
        }
        if (other.HasChanged((ChangeKind)12))
        {
            // The stored width is copied as is, so fractional widths are kept.
            SetWidthStored(other.GetWidthRaw());
        }
        if (other.HasChanged((ChangeKind)16))
        {
            // Same cross-collection colour conversion as CopyFrom. MarkChanged is called here
            // because this branch does not go through SetColor.
            if ((object)Sheet != (object)other.Sheet && other.ColorInfo.GetKind() == (ColorKind)3)
            {
                ColorInfo.SetKind((ColorKind)2, other.ColorInfo.ResolveArgb(other.Sheet.GetWorkbook()));
            }
            else
            {
                ColorInfo.CopyFrom(other.ColorInfo);
            }
            MarkChanged((ChangeKind)16);
        }
        if (other.HasChanged((ChangeKind)18))
        {
            SetStrikethrough(other.IsStrikethrough());
        }
        if (other.HasChanged((ChangeKind)20))
        {
            SetShadow(other.IsShadow());
        }
        // Subscript is applied before superscript. If other is superscript with both kinds marked,
        // SetSubscript(false) only clears a subscript here, and SetSuperscript(true) then sets
        // mode 1.
        if (other.HasChanged((ChangeKind)23))
        {
            SetSubscript(other.IsSubscript());
        }
        if (other.HasChanged((ChangeKind)22))
        {
            SetSuperscript(other.IsSuperscript());
        }
        if (other.HasChanged((ChangeKind)19))
        {
            SetFamily(other.GetFamily());
        }
        // The weight goes through SetWeight, so it is range-checked and rounded down to a multiple
        // of 100 again.
        if (other.HasChanged((ChangeKind)17))
        {
            SetWeight(other.GetWeight());
        }
    }

    /// <summary>
    /// Appends charset, resolved colour, indent, stored width, packed flags, font name and weight
    /// with no separators between them.
    /// </summary>
    internal void AppendTo(StringBuilder builder)
    {
        builder.Append(charset.ToString());
        builder.Append(GetColor().ToString());
        builder.Append(((int)indent).ToString());
        builder.Append(width.ToString());
        builder.Append(flags.ToString());
        builder.Append(fontName);
        builder.Append(weight.ToString());
    }

    /// <summary>
    /// Reads a fixed binary layout. Bytes 0-1 hold width in twentieths, and byte 2 holds bold (1),
    /// strikethrough (2) and shadow (8) bits. Bytes 4-5 hold colour and 6-7 weight, then byte 8
    /// script mode, 10 family code, 11 indent, 12 charset, 14 name length in characters and 15 name
    /// encoding, with the name from byte 16. Bytes 3, 9 and 13 are not read, and BitConverter uses
    /// the machine's byte order.
    /// </summary>
    internal void LoadFromBytes(byte[] data)
    {
        this.width = BitConverter.ToUInt16(data, 0);
        this.MarkChanged((ChangeKind)12);
        int num = (int)(data[2] & 1);
        if (num == 1)
        {
            weight = 700;
        }
        else
        {
            weight = 400;
        }
        num = (int)(data[2] & 2);
        this.SetStrikethrough(num != 0);
        num = (int)(data[2] & 8);
        this.SetShadow(num != 0);
        // Values of 64 or more mean automatic; below that, the number is stored as a kind-3
        // colour.
        int num2 = BitConverter.ToUInt16(data, 4);
        if (num2 >= 64 || num2 < 0)
        {
            this.ColorInfo.SetAutomatic(true);
        }
        else
        {
            this.ColorInfo.SetKind((ColorKind)3, num2);
        }
        // The weight field is applied after the bold bit and overrides it, except above 900, where
        // SetWeight ignores it; 0 here gives 400.
        this.SetWeight((int)BitConverter.ToUInt16(data, 6));
        byte b = data[8];
        // Script modes outside 0-2 are ignored, keeping whatever mode flags already had.
        if (b == 0 || b == 1 || b == 2)
        {
            this.SetScriptMode(data[8]);
        }
        // Family codes 1, 2, 33 and 34 map to AccessLevel 4, 1, 0 and 2; any other byte gives
        // AccessLevel 3, stored as code 0.
        byte b3 = data[10];
        if (b3 != 1)
        {
            if (b3 != 2)
            {
                if (b3 != 33)
                {
                    if (b3 != 34)
                    {
                        this.SetFamily((AccessLevel)3);
                    }
                    else
                    {
                        this.SetFamily((AccessLevel)2);
                    }
                }
                else
                {
                    this.SetFamily((AccessLevel)0);
                }
            }
            else
            {
                this.SetFamily((AccessLevel)1);
            }
        }
        else
        {
            this.SetFamily((AccessLevel)4);
        }
        this.indent = data[11];
        this.charset = data[12];
        // 0 reads data[14] bytes as ASCII, 1 reads data[14] UTF-16 code units (twice as many
        // bytes), and any other value throws ProcessingException code 6. Example: length 5 with
        // flag 1 reads bytes 16 to 25.
        switch (data[15])
        {
            case 0:
                this.fontName = Encoding.ASCII.GetString(data, 16, (int)data[14]);
                break;

            case 1:
                this.fontName = Encoding.Unicode.GetString(data, 16, (int)data[14] * 2);
                break;

            default:
                throw new ProcessingException((ErrorCode)6, StringTable2.fmp(1901536031));
        }
        // Two table names force weight 700 directly, without marking change 17, and return before
        // the strikethrough check; two other names turn strikethrough on.
        string text = this.fontName;
        if (text != null)
        {
            if (text == StringTable2.fmp(1901536051) || text == StringTable2.fmp(1901536045))
            {
                this.weight = 700;
                return;
            }
            if (text == StringTable2.fmp(1901535963) || text == StringTable2.fmp(1901535985))
            {
                this.SetStrikethrough(true);
            }
        }
    }

    /// <summary>
    /// Each kind maps to one bit of changeBits: 12 width 256, 13 name 128, 14 indent 2, 15 charset
    /// 4, 16 colour 512, 17 weight 1024, 18 strikethrough 2048, 19 family 8192, 20 shadow 4096, 22
    /// superscript 1, 23 subscript 16384. Kinds 39-42 (underline, locked, hidden, shrink) use 8,
    /// 16, 32 and 64. Kind 11 asks whether any bit is set; kind 21 and unlisted kinds return false.
    /// </summary>
    internal bool HasChanged(ChangeKind kind)
    {
        switch (kind)
        {
            case (ChangeKind)11:
                return this.changeBits != 0;
            case (ChangeKind)12:
                return (this.changeBits & 256) != 0;
            case (ChangeKind)13:
                return (this.changeBits & 128) != 0;
            case (ChangeKind)14:
                return (this.changeBits & 2) != 0;
            case (ChangeKind)15:
                return (this.changeBits & 4) != 0;
            case (ChangeKind)16:
                return (this.changeBits & 512) != 0;
            case (ChangeKind)17:
                return (this.changeBits & 1024) != 0;
            case (ChangeKind)18:
                return (this.changeBits & 2048) != 0;
            case (ChangeKind)19:
                return (this.changeBits & 8192) != 0;
            case (ChangeKind)20:
                return (this.changeBits & 4096) != 0;
            case (ChangeKind)21:
                break;
            case (ChangeKind)22:
                return (this.changeBits & 1) != 0;
            case (ChangeKind)23:
                return (this.changeBits & 16384) != 0;
            default:
                switch (kind)
                {
                    case (ChangeKind)39:
                        return (this.changeBits & 8) != 0;
                    case (ChangeKind)40:
                        return (this.changeBits & 16) != 0;
                    case (ChangeKind)41:
                        return (this.changeBits & 32) != 0;
                    case (ChangeKind)42:
                        return (this.changeBits & 64) != 0;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Sets the bit that HasChanged reads for the same kind; kinds 11 and 21 set nothing. The owner
    /// step below runs for every kind, those two included.
    /// </summary>
    internal void MarkChanged(ChangeKind kind)
    {
        switch (kind)
        {
            case (ChangeKind)11:
            case (ChangeKind)21:
                break;
            case (ChangeKind)12:
                this.changeBits |= 256;
                break;
            case (ChangeKind)13:
                this.changeBits |= 128;
                break;
            case (ChangeKind)14:
                this.changeBits |= 2;
                break;
            case (ChangeKind)15:
                this.changeBits |= 4;
                break;
            case (ChangeKind)16:
                this.changeBits |= 512;
                break;
            case (ChangeKind)17:
                this.changeBits |= 1024;
                break;
            case (ChangeKind)18:
                this.changeBits |= 2048;
                break;
            case (ChangeKind)19:
                this.changeBits |= 8192;
                break;
            case (ChangeKind)20:
                this.changeBits |= 4096;
                break;
            case (ChangeKind)23:
                this.changeBits |= 16384;
                break;
            default:
                switch (kind)
                {
                    case (ChangeKind)22:
                        this.changeBits |= 1;
                        break;
                    case (ChangeKind)39:
                        this.changeBits |= 8;
                        break;
                    case (ChangeKind)40:
                        this.changeBits |= 16;
                        break;
                    case (ChangeKind)41:
                        this.changeBits |= 32;
                        break;
                    case (ChangeKind)42:
                        this.changeBits |= 64;
                        break;
                }
                break;
        }
        // An owner that is a Cell2 and not hidden is set hidden on each change; CopyFrom and
        // direct field writes skip this step.
        if (this.owner != null && this.owner is Cell2)
        {
            Cell2 cell = (Cell2)this.owner;
            if (!cell.IsHidden())
            {
                cell.SetHidden(true);
            }
        }
    }

    /// <summary>
    /// Builds a description from a fixed prefix, the name and the width in GetWidth units. It then
    /// adds bold and strikethrough markers, or one alternative text when neither is set, a family
    /// text unless the family is AccessLevel 3, the resolved colour and a closing text.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable2.fmp(1901535974));
        stringBuilder.Append(this.fontName);
        stringBuilder.Append(StringTable2.fmp(1901535875) + this.GetWidth());
        if (this.IsBold() || this.IsStrikethrough())
        {
            if (this.IsBold())
            {
                stringBuilder.Append(StringTable2.fmp(1901535882));
            }
            if (this.IsStrikethrough())
            {
                stringBuilder.Append(StringTable2.fmp(1901535929));
            }
        }
        else
        {
            stringBuilder.Append(StringTable2.fmp(1901535910));
        }
        if (this.GetFamily() != (AccessLevel)3)
        {
            switch (this.GetFamily())
            {
                case (AccessLevel)0:
                    stringBuilder.Append(StringTable2.fmp(1901535830));
                    break;

                case (AccessLevel)1:
                    stringBuilder.Append(StringTable2.fmp(1901535861));
                    break;

                case (AccessLevel)2:
                    stringBuilder.Append(StringTable2.fmp(1901535852));
                    break;

                case (AccessLevel)4:
                    stringBuilder.Append(StringTable2.fmp(1901535792));
                    break;
            }
        }
        stringBuilder.Append(StringTable2.fmp(1901535875) + this.GetColor());
        stringBuilder.Append(StringTable2.fmp(1901546415));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// With a SheetCollection, name and width come from the workbook context when the collection
    /// has no items, and otherwise from its first item, which must be a CellStyle. Without one, a
    /// fixed name and width 200 (10.0 in GetWidth) are used. Fields are written directly, so
    /// changeBits starts at 0 and the owner is not touched.
    /// </summary>
    internal CellStyle(SheetCollection sheets, object owner, bool isTheme)
    {
        if (sheets != null)
        {
            if (sheets.GetItemList().Count == 0)
            {
                this.fontName = sheets.GetWorkbook().GetContext().mrn();
                this.width = sheets.GetWorkbook().GetContext().mro();
            }
            else
            {
                CellStyle first = ((CellStyle)sheets.GetItemList()[0]);
                this.fontName = first.GetFontName();
                this.width = first.width;
            }
            this.Sheet = sheets;
        }
        else
        {
            this.fontName = StringTable2.fmp(1901536185);
            this.width = 200;
        }
        this.owner = owner;
        this.ColorInfo = new ColorStyle(isTheme);
        this.ColorInfo.SetAutomatic(true);
        this.indent = 2;
    }

    private byte charset;

    internal ColorStyle ColorInfo;

    internal SheetCollection Sheet;

    /// <summary>
    /// Any object may be stored; only a Cell2 owner is acted on, in MarkChanged.
    /// </summary>
    private object owner;

    /// <summary>
    /// Width in twentieths; 200 means 10.0.
    /// </summary>
    private ushort width;

    private byte indent;

    private string fontName;

    /// <summary>
    /// Packed bits: 0-1 script mode, 2 strikethrough, 3 shadow, 4-6 family code, 7-8 underline, 9
    /// locked, 10 hidden, 11 shrink.
    /// </summary>
    private short flags;

    /// <summary>
    /// One bit per property set since creation or ResetChangeBits; the layout is in HasChanged.
    /// </summary>
    private short changeBits;

    /// <summary>
    /// Starts at the normal weight 400; SetBold writes 700.
    /// </summary>
    private short weight = 400;

    private int indexNumber = -1;
}
