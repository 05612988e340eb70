using System;
using System.Text;

/// <summary>
/// Holds a parsed integer count and two optional float gains, and hands them to the graphics
/// context's justification call in Accept.
/// </summary>
internal sealed class SlotData : NumberFormatterBase
{
    private int __lineWordsSpaces;
    /// <summary>
    /// Defaults to -1; ToString writes this gain only when it is above -1 or when a word-space gain
    /// follows it.
    /// </summary>
    internal float __widthGain = -1f;
    /// <summary>
    /// Starts below -32768, the threshold that Accept and ToString both treat as "no word-space
    /// gain given".
    /// </summary>
    internal float __wordsSpaceGain = -32769f;

    public SlotData()
    {
    }

    public override string GetKey() => StringDecoder2.GetString(1581196324);

    public int GetSlotIndex()
    {
        return __lineWordsSpaces;
    }

    public void SetSlotIndex(int value)
    {
        __lineWordsSpaces = value;
    }

    public float GetSlotScale()
    {
        return __widthGain;
    }

    public void SetSlotScale(float value)
    {
        __widthGain = value;
    }

    public float GetSlotAngle()
    {
        return __wordsSpaceGain;
    }

    public void SetSlotAngle(float value)
    {
        __wordsSpaceGain = value;
    }

    /// <summary>
    /// Parses the word spaces count and the optional gains.
    /// </summary>
    /// <param name="str">The string to parse.</param>
    /// <returns>Always 0.</returns>
    public override int __nffe9dc188f2578eaab895e81(string str)
    {
        // Inputs of two characters or fewer leave every field and IsEnabled unchanged; otherwise
        // the first two characters are skipped before tokenizing.
        if (str.Length > 2)
        {
            Tokenizer __tokenizer = new Tokenizer(str.Substring(2), StringDecoder2.GetString(1581196675));

            // The count is required, and Int32.Parse throws a FormatException if the token is not
            // an integer.
            this.__lineWordsSpaces = Int32.Parse(__tokenizer.NextToken());

            // Optional values are positional, so a word-space gain can only be supplied after a
            // width gain.
            if (__tokenizer.HasNext())
            {
                this.__widthGain = Single.Parse(__tokenizer.NextToken(), NumberFormatterBase.bbsu);
            }
            if (__tokenizer.HasNext())
            {
                this.__wordsSpaceGain = Single.Parse(__tokenizer.NextToken(), NumberFormatterBase.bbsu);
            }

            // IsEnabled is set only after every present token has parsed without throwing.
            IsEnabled = true;
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 __contentEditor)
    {
        // Override word spaces to none if needed.
        float __wordSpaceValue = this.__wordsSpaceGain;
        // The sentinel, or any value at or below -32768, is sent as 0 rather than passed through.
        if (this.__wordsSpaceGain <= -32768f)
            __wordSpaceValue = 0;

        // Set the justification
        __contentEditor.__na319ac8a7cbbde6d27a2be11().__n6a5b33bf307dd333000711ee(this.__lineWordsSpaces, this.__widthGain, __wordSpaceValue);
    }

    public override string ToString()
    {
        StringBuilder __result = new StringBuilder(StringDecoder2.GetString(1581196324));
        if (this.IsEnabled)
        {
            __result.Append(this.__lineWordsSpaces);
            // For example, count 3 with width gain 0.5 and no word-space gain appends 3, then a
            // comma and 0.5 as formatted by FormatNumber, then the closing semicolon.
            if (this.__widthGain > -1.0f || this.__wordsSpaceGain > -32768f)
            {
                __result.Append(',');
                __result.Append(FormatNumber(this.__widthGain, null));
            }
            // A width gain is omitted only when absent and no word-space gain follows, so the
            // values are read back in order.
            if (this.__wordsSpaceGain > -32768f)
            {
                __result.Append(',');
                __result.Append(FormatNumber(this.__wordsSpaceGain, null));
            }
        }
        __result.Append(';');
        return __result.ToString();
    }
}

/// <summary>
/// Unpacks one pixel from an int buffer that covers a rectangular block, with red in the top byte
/// and alpha in the low byte.
/// </summary>
internal sealed class PixelReader : IGlyphMetrics2
{
    public int GetFlags()
    {
        return 0;
    }

    public void ComputeBounds(int __x, int __y, int __blockX, int __blockY, int __blockWidth, int __blockHeight, int __scanline, int[] __buffer, out float __r, out float __g, out float __b, out float __a)
    {
        // __blockWidth and __blockHeight act as exclusive right and bottom coordinates, not sizes,
        // and any pixel outside the block comes back as all zeros.
        if ((__x < __blockX) || (__y < __blockY) || (__x >= __blockWidth) || (__y >= __blockHeight))
        {
            __r = 0;
            __g = 0;
            __b = 0;
            __a = 0;
            return;
        }

        // The row stride is __blockWidth - __blockX. For example, with blockX=2, blockY=0 and
        // blockWidth=6 the stride is 4, so pixel (3,1) reads index 1 + 4 = 5.
        int __color = __buffer[(__x - __blockX) + ((__y - __blockY) * (__blockWidth - __blockX))];

        // The masks keep each channel in 0..255 even when the sign bit is set, so 0xFF800080 gives
        // r=1.0 and a≈0.5.
        __r = ((__color >> 0x18) & 0xFF) / 255.0f;
        __g = ((__color >> 0x10) & 0xFF) / 255.0f;
        __b = ((__color >> 0x08) & 0xFF) / 255.0f;
        __a = ((__color) & 0xFF) / 255.0f;
    }

    public void ComputeBounds(int __x, int __y, int __blockX, int __blockY, int __blockWidth, int __blockHeight, int __scanline, int[] __buffer, out int __r, out int __g, out int __b, out int __a)
    {
        if ((__x < __blockX) || (__y < __blockY) || (__x >= __blockWidth) || (__y >= __blockHeight))
        {
            __r = 0;
            __g = 0;
            __b = 0;
            __a = 0;
            return;
        }

        // This uses the same indexing as the float overload but returns raw 0..255 channel values
        // without scaling.
        int __color = __buffer[(__x - __blockX) + ((__y - __blockY) * (__blockWidth - __blockX))];

        __r = (__color >> 0x18) & 0xFF;
        __g = (__color >> 0x10) & 0xFF;
        __b = (__color >> 0x08) & 0xFF;
        __a = (__color) & 0xFF;
    }
}

internal sealed class NamedHandler : ModelBase
{
    /// <summary>
    /// Stores the name and element in the base fields, and both overrides below do nothing.
    /// </summary>
    public NamedHandler(string __name, ReportElement __element)
    {
        eqwd = __name;
        target = __element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement __element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
