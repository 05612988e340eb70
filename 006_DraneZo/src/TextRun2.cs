/*
 * Carries the font values of a run of text (size, ascent, descent, leading, advance and style
 * flags) along with anchor, origin, rotation, alignment and selection state. A run is built either
 * from a TextFont or from a BufferBase2 whose __ndd61fe3152aa5b5e8e2a4dd6() descriptor supplies
 * raw values scaled by its Section kind; only source-backed Packet runs respond to Rescale. Clone
 * rebuilds a run from whichever of the two it came from, and Negate flips the signs of the main
 * values. MeasureWidth passes the run to a measurer shared by all instances. Equals and
 * GetHashCode agree on the same sixteen fields, with floats compared by bit pattern.
 */
using DraneZo.Drawing;
using DraneZo.Text;
using System;
using System.Text;

internal sealed class TextRun2
{
    private TextFont font;

    /// <summary>
    /// Set only by the BufferBase2 constructor and by SetTextSourceNode; Clone and Rescale use it
    /// only when fromSource is also true.
    /// </summary>
    private BufferBase2 textSource;

    private string name;

    private float fontSize;

    /// <summary>
    /// Equals fontSize after the None or Tile constructor path and size times 2048 over the
    /// threshold after Rescale; it is not part of Equals or GetHashCode.
    /// </summary>
    private float scaledSize;

    private float ascent;

    private float descent;

    private float leading;

    /// <summary>
    /// IsSpecialKind tests bit 0 and HasMultipleParts tests bit 1, as long as the value stays
    /// within 0 to 3.
    /// </summary>
    private int styleFlags;

    private ItemSettings fontStyle;

    private bool altMetrics;

    private float altAscent;

    /// <summary>
    /// Stays 10 unless the None or Tile constructor path or Rescale overwrites it.
    /// </summary>
    private float cachedSize = 10f;

    private float advance;

    private bool selected;

    private bool fromSource;

    private ColorValue8 anchor;

    private ColorValue8 origin;

    private float rotation;

    private FillStrokeKind alignment;

    /// <summary>
    /// One measurer, created by the static constructor, serves every instance.
    /// </summary>
    private static TextMeasurer4 measurer;

    static TextRun2()
    {
        measurer = new TextMeasurer4();
    }

    public TextRun2(TextFont spriteFontMap)
    {
        Initialize();
        // The other values are read from the font's getters; the scaled size, alternate ascent and
        // cached size keep their defaults.
        this.font = spriteFontMap;
        this.name = spriteFontMap.GetFontName();
        this.fontSize = spriteFontMap.GetSize();
        this.ascent = spriteFontMap.GetLineGap();
        this.descent = spriteFontMap.GetAscent();
        this.leading = spriteFontMap.GetDescent();
        this.styleFlags = (int)spriteFontMap.GetStyle();
        // The advance is the width of a space, widened by the factor 1.04894 for sizes of 4 or
        // less, so a width of 2 becomes 2.09788.
        this.advance = spriteFontMap.GetCharWidth(' ');
        if (fontSize <= 4f)
        {
            advance *= 1.04894f;
        }

        // The alternate-metrics flag is set when the name contains any one of three fixed
        // substrings.
        if (name.IndexOf(StringDecoder2.GetString(1580498014)) != -1 || (name.IndexOf(StringDecoder2.GetString(1581188369)) != -1) || name.IndexOf(StringDecoder2.GetString(1581188413)) != -1)
        {
            this.altMetrics = true;
        }
    }

    /// <summary>
    /// Values come from the source's __ndd61fe3152aa5b5e8e2a4dd6() descriptor; for a Section other
    /// than None, Tile or Packet only the name is set and every other value keeps its default.
    /// </summary>
    internal TextRun2(BufferBase2 textElement)
    {
        Initialize();
        this.fromSource = true;
        this.textSource = textElement;
        this.name = textElement.__ndd61fe3152aa5b5e8e2a4dd6().Label();
        if (this.name == null)
        {
            this.name = textElement.fjbk();
        }

        if (textElement.__ndd61fe3152aa5b5e8e2a4dd6().Section() == MarkerKind.None || textElement.__ndd61fe3152aa5b5e8e2a4dd6().Section() == MarkerKind.Tile)
        {
            // The scale num starts at 1 and drops to 0.24 when Top exceeds Depth; for Tile it is
            // replaced outright by the tile-width result, whatever Top and Depth are.
            float num = 1f;
            if (textElement.__ndd61fe3152aa5b5e8e2a4dd6().Top() > textElement.__ndd61fe3152aa5b5e8e2a4dd6().Depth())
            {
                num = 0.24f;
            }

            if (textElement.__ndd61fe3152aa5b5e8e2a4dd6().Section() == MarkerKind.Tile)
            {
                num = PageGeometry.SeventyTwoOverCount(((TileDescriptor)(object)textElement.__ndd61fe3152aa5b5e8e2a4dd6()).GetTileWidth());
            }

            // Each value below is the raw value times num, divided by 4; with num 1 and Top 40 the
            // font size is 10.
            this.fontSize = num * textElement.__ndd61fe3152aa5b5e8e2a4dd6().Top() / 4f;
            this.scaledSize = this.fontSize;
            this.ascent = num * textElement.__ndd61fe3152aa5b5e8e2a4dd6().Padding() / 4f;
            this.descent = num * textElement.__ndd61fe3152aa5b5e8e2a4dd6().__nccb6ad819133caff5a04e398() / 4f;
            this.leading = num * (textElement.__ndd61fe3152aa5b5e8e2a4dd6().Depth() - textElement.__ndd61fe3152aa5b5e8e2a4dd6().__nccb6ad819133caff5a04e398()) / 4f;
            // The flags start at 0 here, so a Style of 10 or more sets only bit 0.
            if ((int)textElement.__ndd61fe3152aa5b5e8e2a4dd6().Style() != 0)
            {
                this.styleFlags |= (((int)textElement.__ndd61fe3152aa5b5e8e2a4dd6().Style() >= 10) ? 1 : 0);
            }

            this.altMetrics = textElement.__ndd61fe3152aa5b5e8e2a4dd6().IsLocked();
            this.altAscent = num * textElement.__ndd61fe3152aa5b5e8e2a4dd6().Height() / 4f;
            this.cachedSize = num * textElement.__ndd61fe3152aa5b5e8e2a4dd6().Left() / 4f;
            this.advance = this.cachedSize;
            // With alternate metrics the advance is the alternate ascent instead of the cached
            // size, and a zero font size is estimated as 1.72 times the cached size, so 10 gives
            // 17.2.
            if (this.altMetrics)
            {
                this.advance = this.altAscent;
                if (this.fontSize == 0f)
                {
                    this.fontSize = this.cachedSize * 1.72f;
                }
            }
        }
        else if (textElement.__ndd61fe3152aa5b5e8e2a4dd6().Section() == MarkerKind.Packet)
        {
            // Packet sources set only the style flags and the alternate-metrics flag here; size,
            // ascent, descent, leading and advance stay zero until Rescale fills them.
            if ((int)textElement.__ndd61fe3152aa5b5e8e2a4dd6().Cursor() != 0)
            {
                // A Cursor of Right or Left gives bit 1 (value 2) and any other nonzero cursor
                // gives 0; a Style above 7 then adds bit 0.
                this.styleFlags = ((textElement.__ndd61fe3152aa5b5e8e2a4dd6().Cursor() == FillMode2.Right || textElement.__ndd61fe3152aa5b5e8e2a4dd6().Cursor() == FillMode2.Left) ? 2 : 0);
            }

            if ((int)textElement.__ndd61fe3152aa5b5e8e2a4dd6().Style() != 0)
            {
                this.styleFlags |= (((int)textElement.__ndd61fe3152aa5b5e8e2a4dd6().Style() > 7) ? 1 : 0);
            }

            this.altMetrics = textElement.__ndd61fe3152aa5b5e8e2a4dd6().IsLocked();
        }
    }

    /// <summary>
    /// Does nothing unless the run was built from a source whose Section is Packet; in that case it
    /// sets the font size to size and rescales the other values from that source's raw ones.
    /// </summary>
    public void Rescale(float size)
    {
        if (fromSource && this.textSource != null)
        {
            if (this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Section().Equals(MarkerKind.Packet))
            {
                this.fontSize = size;
                float text = PageGeometry.DivideByTwoThousandFortyEight(((PacketState)(object)this.textSource.__ndd61fe3152aa5b5e8e2a4dd6()).GetThreshold(), size);
                // num is 2048 over the threshold, so a threshold of 1024 with size 12 gives a
                // scaled size of 24; each raw value below is multiplied by both text and num.
                float num = 2048f / ((PacketState)(object)this.textSource.__ndd61fe3152aa5b5e8e2a4dd6()).GetThreshold();
                this.scaledSize = size * num;
                this.ascent = this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Padding() * text * num;
                this.descent = this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Stride() * text * num;
                this.leading = (this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Depth() - this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Stride()) * text * num;
                this.altAscent = this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Height() * text * num;
                this.cachedSize = this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Left() * text * num;
                this.advance = this.cachedSize;
                // As in the constructor, alternate metrics take the advance from altAscent.
                if (this.altMetrics)
                {
                    this.advance = this.altAscent;
                }
            }
        }
    }

    public float MeasureWidth(string textLine)
    {
        return (float)measurer.MeasureText(textLine, this).Width;
    }

    /// <summary>
    /// Source-backed runs are rebuilt from the same source and font-backed runs from the same
    /// TextFont; a run with neither throws SystemException. Values changed through setters or by
    /// Rescale are not carried over, except those copied explicitly below.
    /// </summary>
    public TextRun2 Clone()
    {
        TextRun2 copy = null;
        if (this.textSource != null && fromSource)
        {
            copy = new TextRun2(this.textSource);
            // The size is stored as its absolute value so that the Negate call below can restore a
            // negative sign in one place for both branches.
            copy.fontSize = (this.fontSize < 0f) ? (0f - this.fontSize) : this.fontSize;
            copy.scaledSize = this.scaledSize;
            if (this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Section() == MarkerKind.None || this.textSource.__ndd61fe3152aa5b5e8e2a4dd6().Section() == MarkerKind.Tile)
            {
                // For None or Tile sections the copy's style flags are copied from the original.
                copy.styleFlags = this.styleFlags;
            }
        }
        else if (font != null)
        {
            copy = new TextRun2(font);
        }
        else
        {
            throw new SystemException(StringDecoder2.GetString(1581188558));
        }

        // A negative size marks a negated run, so the copy is negated too; for a font-backed copy
        // this flips the values read from the font, not this run's values.
        if (this.fontSize < 0f)
        {
            copy.Negate();
        }

        // The copy receives ColorValue8.Clone results instead of this run's anchor and origin
        // references.
        copy.anchor = (ColorValue8)anchor.Clone();
        copy.origin = (ColorValue8)origin.Clone();
        copy.rotation = rotation;
        copy.alignment = alignment;
        copy.selected = this.selected;
        return copy;
    }

    internal BufferBase2 GetTextSourceNode()
    {
        return this.textSource;
    }

    internal void SetTextSourceNode(BufferBase2 value)
    {
        this.textSource = value;
    }

    /// <summary>
    /// Flips the sign of size, advance, descent, leading and ascent only, so calling it twice
    /// restores the run; scaledSize, altAscent and cachedSize are left unchanged.
    /// </summary>
    public void Negate()
    {
        this.fontSize = 0f - this.fontSize;
        this.advance = 0f - this.advance;
        this.descent = 0f - this.descent;
        this.leading = 0f - this.leading;
        this.ascent = 0f - this.ascent;
    }

    /// <summary>
    /// Both constructors call this first so that anchor and origin start as non-null zero values,
    /// which Clone relies on when it clones them.
    /// </summary>
    private void Initialize()
    {
        this.anchor = new ColorValue8(0, 0, 0);
        this.origin = new ColorValue8(0, 0, 0);
        this.alignment = FillStrokeKind.None;
    }

    public TextFont GetFont()
    {
        return this.font;
    }

    /// <summary>
    /// True for flag values 2 and 3, and for any larger value set through SetStyleFlags.
    /// </summary>
    public bool HasMultipleParts()
    {
        return this.styleFlags > 1;
    }

    /// <summary>
    /// True only for exactly 1 or 3, so a value of 5 set through SetStyleFlags gives false even
    /// though bit 0 is set.
    /// </summary>
    public bool IsSpecialKind()
    {
        if (this.styleFlags == 1)
        {
            return true;
        }

        return this.styleFlags == 3;
    }

    public string GetName()
    {
        return this.name;
    }

    public float GetFontSize()
    {
        return this.fontSize;
    }

    public void SetFontSize(float value)
    {
        this.fontSize = value;
    }

    internal float GetScaledSize()
    {
        return this.scaledSize;
    }

    public float GetAscent()
    {
        return this.ascent;
    }

    public void SetAscent(float value)
    {
        this.ascent = value;
    }

    public float GetDescent()
    {
        return this.descent;
    }

    public void SetDescent(float value)
    {
        this.descent = value;
    }

    public float GetLeading()
    {
        return this.leading;
    }

    public void SetLeading(float value)
    {
        this.leading = value;
    }

    public int GetStyleFlags()
    {
        return this.styleFlags;
    }

    public void SetStyleFlags(int value)
    {
        this.styleFlags = value;
    }

    public bool IsFromSource()
    {
        return this.fromSource;
    }

    public BufferBase2 GetTextSource()
    {
        return this.textSource;
    }

    public ItemSettings GetFontStyle()
    {
        return this.fontStyle;
    }

    public void SetFontStyle(ItemSettings value)
    {
        this.fontStyle = value;
    }

    public bool HasAltMetrics()
    {
        return this.altMetrics;
    }

    public void SetAltMetrics(bool value)
    {
        this.altMetrics = value;
    }

    public float GetAltAscent()
    {
        return this.altAscent;
    }

    public void SetAltAscent(float value)
    {
        this.altAscent = value;
    }

    public float GetCachedSize()
    {
        return this.cachedSize;
    }

    public void SetCachedSize(float value)
    {
        this.cachedSize = value;
    }

    public bool IsSelected()
    {
        return this.selected;
    }

    public void SetSelected(bool value)
    {
        this.selected = value;
    }

    public float GetAdvance()
    {
        return this.advance;
    }

    public void SetAdvance(float value)
    {
        this.advance = value;
    }

    public ColorValue8 GetAnchor()
    {
        return this.anchor;
    }

    public void SetAnchor(ColorValue8 value)
    {
        this.anchor = value;
    }

    public ColorValue8 GetOrigin()
    {
        return this.origin;
    }

    public void SetOrigin(ColorValue8 value)
    {
        this.origin = value;
    }

    public float GetRotation()
    {
        return this.rotation;
    }

    public void SetRotation(float value)
    {
        this.rotation = value;
    }

    public FillStrokeKind GetAlignment()
    {
        return this.alignment;
    }

    public void SetAlignment(FillStrokeKind value)
    {
        this.alignment = value;
    }

    /// <summary>
    /// Returns the same font as GetFont.
    /// </summary>
    public TextFont GetSourceItemInternal()
    {
        return this.font;
    }

    /// <summary>
    /// Combines the sixteen fields that Equals compares, in the same order, starting from 1 with
    /// multiplier 31. Floats enter by bit pattern and booleans as 1231 or 1237, and overflow wraps
    /// in the default unchecked context. font, textSource, scaledSize and fontStyle are left out,
    /// matching Equals.
    /// </summary>
    public override int GetHashCode()
    {
        int num2 = 31;
        int num = 1;
        num = num2 * num + BitConverter.SingleToInt32Bits(descent);
        num = num2 * num + ((anchor == null) ? 0 : anchor.GetHashCode());
        num = num2 * num + BitConverter.SingleToInt32Bits(leading);
        num = num2 * num + BitConverter.SingleToInt32Bits(ascent);
        num = num2 * num + (altMetrics ? 1231 : 1237);
        num = num2 * num + ((name == null) ? 0 : name.GetHashCode());
        num = num2 * num + ((origin == null) ? 0 : origin.GetHashCode());
        num = num2 * num + BitConverter.SingleToInt32Bits(rotation);
        num = num2 * num + BitConverter.SingleToInt32Bits(cachedSize);
        num = num2 * num + alignment.GetHashCode();
        num = num2 * num + BitConverter.SingleToInt32Bits(fontSize);
        num = num2 * num + (fromSource ? 1231 : 1237);
        num = num2 * num + BitConverter.SingleToInt32Bits(advance);
        num = num2 * num + styleFlags;
        num = num2 * num + (selected ? 1231 : 1237);
        num = num2 * num + BitConverter.SingleToInt32Bits(altAscent);
        return num;
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        // obj must be exactly a TextRun2 before the cast below.
        if (GetType() != obj.GetType())
        {
            return false;
        }

        TextRun2 other = (TextRun2)obj;
        // Floats are compared by bit pattern, so 0 and -0 differ while two NaNs with the same bits
        // are equal, which matches how GetHashCode hashes them.
        if (BitConverter.SingleToInt32Bits(descent) != BitConverter.SingleToInt32Bits(other.descent))
        {
            return false;
        }

        if (anchor == null)
        {
            if (other.anchor != null)
            {
                return false;
            }
        }
        else if (!anchor.Equals(other.anchor))
        {
            return false;
        }

        if (BitConverter.SingleToInt32Bits(leading) != BitConverter.SingleToInt32Bits(other.leading))
        {
            return false;
        }

        if (BitConverter.SingleToInt32Bits(ascent) != BitConverter.SingleToInt32Bits(other.ascent))
        {
            return false;
        }

        if (altMetrics != other.altMetrics)
        {
            return false;
        }

        if (name == null)
        {
            if (other.name != null)
            {
                return false;
            }
        }
        else if (!name.Equals(other.name))
        {
            return false;
        }

        if (origin == null)
        {
            if (other.origin != null)
            {
                return false;
            }
        }
        else if (!origin.Equals(other.origin))
        {
            return false;
        }

        if (BitConverter.SingleToInt32Bits(rotation) != BitConverter.SingleToInt32Bits(other.rotation))
        {
            return false;
        }

        if (BitConverter.SingleToInt32Bits(cachedSize) != BitConverter.SingleToInt32Bits(other.cachedSize))
        {
            return false;
        }

        if (alignment != other.alignment)
        {
            return false;
        }

        if (BitConverter.SingleToInt32Bits(fontSize) != BitConverter.SingleToInt32Bits(other.fontSize))
        {
            return false;
        }

        if (fromSource != other.fromSource)
        {
            return false;
        }

        if (BitConverter.SingleToInt32Bits(advance) != BitConverter.SingleToInt32Bits(other.advance))
        {
            return false;
        }

        if (styleFlags != other.styleFlags)
        {
            return false;
        }

        if (selected != other.selected)
        {
            return false;
        }

        if (BitConverter.SingleToInt32Bits(altAscent) != BitConverter.SingleToInt32Bits(other.altAscent))
        {
            return false;
        }

        return true;
    }
}
