/*
 * Holds a colour as four float channels in the range 0 to 1, builds it from numbers, packed
 * integers, other colour models or text, and converts it back out. Constructors normalise byte or
 * int input by dividing by 255 and clamp every channel. The static model factories and most
 * adjusters build a model object from ColorConversion or a model class and return its
 * GetColorSpace result. Parse normalises the text, strips a model prefix, and splits the rest into
 * comma fields. If no model prefix matches, it falls back to a byte prefix, the named-colour
 * tables, or hex digits. Equality compares channels within a tolerance, so GetHashCode is
 * constant.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed class RgbaColor2
{
    /// <summary>
    /// Channel storage. The setters are private and only constructors call them, so an instance
    /// never changes after construction, and each value comes from Clamp or a constant.
    /// </summary>
    private float red;

    private float green;

    private float blue;

    private float alpha;

    /// <summary>
    /// Opaque black: all colour channels 0 and alpha 1.
    /// </summary>
    public RgbaColor2()
    {
        SetBlue(0f);
        SetGreen(0f);
        SetRed(0f);
        SetAlpha(1f);
    }

    /// <summary>
    /// Channels are clamped and alpha is forced to 1, so 1.4 becomes 1 and -0.2 becomes 0.
    /// </summary>
    public RgbaColor2(float r, float g, float b)
    {
        SetRed(Clamp(r));
        SetGreen(Clamp(g));
        SetBlue(Clamp(b));
        SetAlpha(1f);
    }

    public RgbaColor2(float r, float g, float b, float a)
    {
        SetRed(Clamp(r));
        SetGreen(Clamp(g));
        SetBlue(Clamp(b));
        SetAlpha(Clamp(a));
    }

    /// <summary>
    /// Bytes divide by 255, so 128 gives about 0.502. Clamp cannot change a byte result.
    /// </summary>
    public RgbaColor2(byte r, byte g, byte b)
    {
        SetRed(Clamp(r / 255f));
        SetGreen(Clamp(g / 255f));
        SetBlue(Clamp(b / 255f));
        SetAlpha(1f);
    }

    public RgbaColor2(byte r, byte g, byte b, byte a)
    {
        SetRed(Clamp(r / 255f));
        SetGreen(Clamp(g / 255f));
        SetBlue(Clamp(b / 255f));
        SetAlpha(Clamp(a / 255f));
    }

    /// <summary>
    /// Unlike the byte overloads, ints can fall outside 0..255: 300 gives 1.176, which is clamped
    /// to 1, and -5 is clamped to 0.
    /// </summary>
    public RgbaColor2(int r, int g, int b)
    {
        SetRed(Clamp(r / 255f));
        SetGreen(Clamp(g / 255f));
        SetBlue(Clamp(b / 255f));
        SetAlpha(1f);
    }

    public RgbaColor2(int r, int g, int b, int a)
    {
        SetRed(Clamp(r / 255f));
        SetGreen(Clamp(g / 255f));
        SetBlue(Clamp(b / 255f));
        SetAlpha(Clamp(a / 255f));
    }

    public float GetRed()
    {
        return red;
    }

    private void SetRed(float value)
    {
        red = value;
    }

    public float GetGreen()
    {
        return green;
    }

    private void SetGreen(float value)
    {
        green = value;
    }

    public float GetBlue()
    {
        return blue;
    }

    private void SetBlue(float value)
    {
        blue = value;
    }

    public float GetAlpha()
    {
        return alpha;
    }

    private void SetAlpha(float value)
    {
        alpha = value;
    }

    /// <summary>
    /// Same value on all three colour channels, through the clamping float constructor, with alpha
    /// 1.
    /// </summary>
    public static RgbaColor2 FromGray(float value)
    {
        return new RgbaColor2(value, value, value);
    }

    /// <summary>
    /// Alpha is the top byte, then red, green, and blue in the lowest byte. For example, 0x80FF8000
    /// gives a=128, r=255, g=128, b=0.
    /// </summary>
    public static RgbaColor2 FromArgb(uint argb)
    {
        byte r = (byte)((argb & 0xFF0000u) >> 16);
        byte g = (byte)((argb & 0xFF00u) >> 8);
        byte b = (byte)argb;
        byte a = (byte)((argb & 0xFF000000u) >> 24);
        return FromRgba(r, g, b, a);
    }

    public static RgbaColor2 FromArgb(int argb)
    {
        byte r = (byte)((argb & 0xFF0000) >> 16);
        byte g = (byte)((argb & 0xFF00) >> 8);
        byte b = (byte)argb;
        // The mask is a long literal, so the int is widened with sign extension and the AND keeps
        // only bits 24 to 31. A negative argb such as -1 still yields a=255.
        byte a = (byte)((argb & 0xFF000000L) >> 24);
        return FromRgba(r, g, b, a);
    }

    /// <summary>
    /// These factories divide by 255 and go through the four-float constructor, so the int versions
    /// clamp out-of-range values the same way.
    /// </summary>
    public static RgbaColor2 FromRgb(byte r, byte g, byte b)
    {
        return new RgbaColor2(r / 255f, g / 255f, b / 255f, 1f);
    }

    public static RgbaColor2 FromRgba(byte r, byte g, byte b, byte a)
    {
        return new RgbaColor2(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public static RgbaColor2 FromRgb(int r, int g, int b)
    {
        return new RgbaColor2(r / 255f, g / 255f, b / 255f, 1f);
    }

    public static RgbaColor2 FromRgba(int r, int g, int b, int a)
    {
        return new RgbaColor2(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public static RgbaColor2 FromRgb(float r, float g, float b)
    {
        return FromRgba(r, g, b, 1f);
    }

    public static RgbaColor2 FromRgba(float r, float g, float b, float a)
    {
        return new RgbaColor2(r, g, b, a);
    }

    /// <summary>
    /// Returns null when a branch rejects the fields; otherwise the colour described by the text.
    /// </summary>
    public static RgbaColor2 Parse(string value)
    {
        string text = value;
        string model = string.Empty;
        float[] components = new float[0];
        // The text is lowercased first, so every later comparison, including the named-colour
        // lookup, is case-insensitive.
        text = ColorConversion.StripPattern(text.ToLower());
        string first = ColorConversion.SafeSubstring(text, 0, 1).ToUpper();
        string rest = ColorConversion.SafeSubstring(text, 1);
        float alphaValue = 1f;
        // If the first letter is one of seven encoded letters and the remainder is not numeric,
        // the text is wrapped in an encoded prefix and suffix. This happens when the text is not
        // exactly six characters long, or when it contains a certain encoded fragment.
        if (first == StringDecoder2.GetString(1580666656) || first == StringDecoder2.GetString(1580565922) || first == StringDecoder2.GetString(1580565818) || first == StringDecoder2.GetString(1580565778) || first == StringDecoder2.GetString(1580727562) || first == StringDecoder2.GetString(1580565970) || first == StringDecoder2.GetString(1580565906))
        {
            if (!ColorConversion.IsNumeric(rest))
            {
                if (text.Length != 6 || text.IndexOf(StringDecoder2.GetString(1580709144)) != -1)
                {
                    text = StringDecoder2.GetString(1580338577) + text + StringDecoder2.GetString(1580704161);
                }
            }
        }
        // Text of length 3 or 6 is left as is here so it can reach the hex path at the end. Other
        // non-numeric text is wrapped the same way.
        if (text.Length != 3 && text.Length != 6 && !ColorConversion.IsNumeric(text))
        {
            text = StringDecoder2.GetString(1580338577) + text + StringDecoder2.GetString(1580704161);
        }
        // Text that holds the fragment after position 0 but lacks a second encoded delimiter is
        // wrapped too.
        if (text.IndexOf(StringDecoder2.GetString(1580709144)) > 0 && text.IndexOf(StringDecoder2.GetString(1580704169)) == -1)
        {
            text = StringDecoder2.GetString(1580338577) + text + StringDecoder2.GetString(1580704161);
        }
        // TryStripModel records the model name and cuts its prefix from text. When it returns
        // false, parsing drops to the byte-prefix, named-colour and hex fallbacks below.
        if (TryStripModel())
        {
            // count is the number of comma fields the model branches read; hasAlpha says whether
            // one of them is alpha.
            int count = 3;
            bool hasAlpha = false;
            // A leading encoded character after the model name marks an extra alpha field. It is
            // removed and one more field is expected.
            if (ColorConversion.SafeSubstring(text, 0, 1).ToLower() == StringDecoder2.GetString(1580565531))
            {
                count = 4;
                hasAlpha = true;
                text = ColorConversion.SafeSubstring(text, 1);
            }
            else if (model == StringDecoder2.GetString(1580338656))
            {
                count = 4;
                if (text.Split(new char[] { ',' }).Length == 5)
                {
                    count = 5;
                    hasAlpha = true;
                }
            }
            // Both encoded delimiters are removed before splitting. Apart from the first branch,
            // fields past count are ignored.
            text = text.Replace(StringDecoder2.GetString(1580704169), string.Empty);
            text = text.Replace(StringDecoder2.GetString(1580704161), string.Empty);
            string[] parts = text.Split(new char[] { ',' });
            components = new float[count];
            if (model == StringDecoder2.GetString(1580382020))
            {
                // This branch demands the exact field count: two fields when three are expected
                // returns null.
                if (parts.Length != count)
                {
                    return null;
                }
                for (int i = 0; i < count; i++)
                {
                    // Empty fields and an encoded placeholder are replaced by an encoded default
                    // before parsing.
                    if (parts[i] == string.Empty || parts[i] == StringDecoder2.GetString(1580706615))
                    {
                        parts[i] = StringDecoder2.GetString(1580706923);
                    }
                    if (i < 3)
                    {
                        // A field carrying the encoded marker is read as a fraction of 100 and
                        // scaled to 0..255. For example, 50 gives 0.5, then 127.5, which
                        // Math.Round rounds to even, giving 128.
                        if (parts[i].IndexOf(StringDecoder2.GetString(1580711229)) > -1)
                        {
                            parts[i] = parts[i].Replace(StringDecoder2.GetString(1580711229), string.Empty);
                            components[i] = ColorConversion.ParseFloatInvariant(parts[i]) / 100f;
                            components[i] = (int)Math.Round(components[i] * 255f);
                        }
                        else
                        {
                            // Unmarked fields are capped at 255 and rounded, so 300 gives 255 and
                            // 12.6 gives 13.
                            components[i] = ColorConversion.ParseFloatInvariant(parts[i]) > 255f ? 255 : (int)Math.Round(ColorConversion.ParseFloatInvariant(parts[i]));
                        }
                    }
                    // The fourth field stays a fraction and is capped at 1.
                    if (i == 3)
                    {
                        components[i] = ColorConversion.ParseFloatInvariant(parts[i]);
                        if (components[i] > 1f)
                        {
                            components[i] = 1f;
                        }
                    }
                }
                if (hasAlpha)
                {
                    alphaValue = components[3];
                }
                // The byte casts truncate, so alpha 0.5 gives 127.5 and becomes 127. Without an
                // alpha field alphaValue is still 1, giving 255.
                return new RgbaColor2((byte)components[0], (byte)components[1], (byte)components[2], (byte)(alphaValue * 255f));
            }
            if (model == StringDecoder2.GetString(1580338645) || model == StringDecoder2.GetString(1580338569) || model == StringDecoder2.GetString(1580338627) || model == StringDecoder2.GetString(1580338589))
            {
                // Missing fields are padded with the encoded default, so two fields with count 3
                // gain a third.
                if (parts.Length < count)
                {
                    string[] padded = new string[count];
                    for (int n = 0; n < count; n++)
                    {
                        padded[n] = n < parts.Length ? parts[n] : StringDecoder2.GetString(1580706923);
                    }
                    parts = padded;
                }
                for (int f = 0; f < count; f++)
                {
                    // The marker scales the field by a factor that depends on the model and the
                    // field index. For example, with the second model, 50 at index 0 becomes 0.5
                    // and at index 1 becomes 0.2. With the first model, 40 at index 1 becomes 50.
                    if (parts[f].IndexOf(StringDecoder2.GetString(1580711229)) > -1)
                    {
                        parts[f] = parts[f].Replace(StringDecoder2.GetString(1580711229), string.Empty);
                        if (ColorConversion.IsNumeric(parts[f]))
                        {
                            return null;
                        }
                        components[f] = ColorConversion.ParseFloatInvariant(parts[f]);
                        if (model == StringDecoder2.GetString(1580338645))
                        {
                            components[f] *= f == 0 ? 1f : 1.25f;
                        }
                        else if (model == StringDecoder2.GetString(1580338627))
                        {
                            if (f == 1)
                            {
                                components[f] *= 1.5f;
                            }
                        }
                        else if (model == StringDecoder2.GetString(1580338569))
                        {
                            components[f] *= f == 0 ? 0.01f : 0.004f;
                        }
                        else if (model == StringDecoder2.GetString(1580338589))
                        {
                            if (f == 0)
                            {
                                components[f] *= 0.01f;
                            }
                            else if (f == 1)
                            {
                                components[f] *= 0.004f;
                            }
                        }
                    }
                    else
                    {
                        // Unmarked fields are passed through exactly as parsed, with no clamping
                        // in this branch.
                        components[f] = ColorConversion.ParseFloatInvariant(parts[f]);
                    }
                }
                // Each model name dispatches to its own class, whose GetColorSpace converts the
                // three components back to this type.
                if (model == StringDecoder2.GetString(1580338645))
                {
                    return new LabColorSpace(components[0], components[1], components[2], alphaValue).GetColorSpace();
                }
                if (model == StringDecoder2.GetString(1580338569))
                {
                    return new CubicCurve(components[0], components[1], components[2], alphaValue).GetColorSpace();
                }
                if (model == StringDecoder2.GetString(1580338627))
                {
                    return new PolarVector(components[0], components[1], components[2], alphaValue).GetColorSpace();
                }
                if (model == StringDecoder2.GetString(1580338589))
                {
                    return new LchColorSpace(components[0], components[1], components[2], alphaValue).GetColorSpace();
                }
            }
            // Hue-based models: field 0 is a hue, and the remaining fields are fractions.
            if (model == StringDecoder2.GetString(1580382035) || model == StringDecoder2.GetString(1580338633) || model == StringDecoder2.GetString(1580338671) || model == StringDecoder2.GetString(1580338487))
            {
                if (parts.Length < count)
                {
                    string[] padded = new string[count];
                    for (int p = 0; p < count; p++)
                    {
                        padded[p] = p < parts.Length ? parts[p] : StringDecoder2.GetString(1580706923);
                    }
                    parts = padded;
                }
                if (model == StringDecoder2.GetString(1580382035) || model == StringDecoder2.GetString(1580338633) || model == StringDecoder2.GetString(1580338487))
                {
                    if (ColorConversion.ParseFloatInvariant(parts[0]) >= 360f)
                    {
                        components[0] = 0f;
                    }
                }
                // The loop starts at 1, so the hue is neither scaled nor clamped. The constructors
                // below reparse it straight from parts[0].
                for (int h = 1; h < count; h++)
                {
                    if (parts[h].IndexOf(StringDecoder2.GetString(1580711229)) > -1)
                    {
                        parts[h] = parts[h].Replace(StringDecoder2.GetString(1580711229), string.Empty);
                        if (ColorConversion.IsNumeric(parts[h]))
                        {
                            return null;
                        }
                        components[h] = ColorConversion.ParseFloatInvariant(parts[h]);
                        // With the marker, 40 becomes 0.4.
                        components[h] = components[h] / 100f;
                    }
                    else
                    {
                        components[h] = ColorConversion.ParseFloatInvariant(parts[h]);
                    }
                    // Fractions are clamped to 0..1, so an unmarked 2 becomes 1 and -0.3 becomes
                    // 0.
                    if (components[h] > 1f)
                    {
                        components[h] = 1f;
                    }
                    if (components[h] < 0f)
                    {
                        components[h] = 0f;
                    }
                }
                // Alpha is read from the fourth field only when the alpha flag was set. Otherwise
                // it stays 1.
                if (hasAlpha)
                {
                    alphaValue = components[3];
                }
                if (model == StringDecoder2.GetString(1580382035))
                {
                    return new HslColor(ColorConversion.ParseFloatInvariant(parts[0]), components[1], components[2], alphaValue).GetColorSpace();
                }
                if (model == StringDecoder2.GetString(1580338487))
                {
                    return new HsvColorModel(ColorConversion.ParseFloatInvariant(parts[0]), components[1], components[2], alphaValue).GetColorSpace();
                }
                if (model == StringDecoder2.GetString(1580338633))
                {
                    return new HwbColor(ColorConversion.ParseFloatInvariant(parts[0]), components[1], components[2], alphaValue).GetColorSpace();
                }
                // This model passes the hue text and two fractions through ParseCoordinate and
                // feeds its three results to HwbColor.
                if (model == StringDecoder2.GetString(1580338671))
                {
                    float[] coordinates = ColorConversion.ParseCoordinate(parts[0], components[1], components[2]);
                    return new HwbColor(coordinates[0], coordinates[1], coordinates[2], alphaValue).GetColorSpace();
                }
            }
            // Four-component model: fields 0 to 3 get the same marker and clamp handling, and an
            // optional alpha sits at index 4.
            if (model == StringDecoder2.GetString(1580338656))
            {
                if (parts.Length < count)
                {
                    string[] padded = new string[count];
                    for (int q = 0; q < count; q++)
                    {
                        padded[q] = q < parts.Length ? parts[q] : StringDecoder2.GetString(1580706923);
                    }
                    parts = padded;
                }
                for (int c = 0; c < count; c++)
                {
                    if (parts[c].IndexOf(StringDecoder2.GetString(1580711229)) > -1)
                    {
                        parts[c] = parts[c].Replace(StringDecoder2.GetString(1580711229), string.Empty);
                        components[c] = ColorConversion.ParseFloatInvariant(parts[c]);
                        if (ColorConversion.IsNumeric(parts[c]))
                        {
                            return null;
                        }
                        components[c] = components[c] / 100f;
                    }
                    else
                    {
                        components[c] = ColorConversion.ParseFloatInvariant(parts[c]);
                    }
                    if (components[c] > 1f)
                    {
                        components[c] = 1f;
                    }
                    if (components[c] < 0f)
                    {
                        components[c] = 0f;
                    }
                }
                if (hasAlpha)
                {
                    alphaValue = components[4];
                }
                return new CmykColor(components[0], components[1], components[2], components[3], alphaValue).GetColorSpace();
            }
        }
        byte[] bytes = new byte[0];
        // Text with a certain three-character encoded prefix goes to ParseColorBytes. Only the
        // first three bytes are used, and alpha is forced to 255.
        if (ColorConversion.SafeSubstring(text, 0, 3) == StringDecoder2.GetString(1580338597))
        {
            bytes = ColorConversion.ParseColorBytes(text);
            return new RgbaColor2(bytes[0], bytes[1], bytes[2], byte.MaxValue);
        }
        // The names table and the hex table are parallel by index. The matched entry's hex string
        // is read as three two-digit pairs.
        string[] names = ColorConversion.GetColorNames(StringDecoder2.GetString(1580338623));
        for (int m = 0; m < names.Length; m++)
        {
            if (text.ToLower() == names[m].ToLower())
            {
                string[] hexValues = ColorConversion.GetColorNames(StringDecoder2.GetString(1580338611));
                bytes = new byte[]
                {
                    (byte)int.Parse(ColorConversion.SafeSubstring(hexValues[m], 0, 2), NumberStyles.HexNumber),
                    (byte)int.Parse(ColorConversion.SafeSubstring(hexValues[m], 2, 2), NumberStyles.HexNumber),
                    (byte)int.Parse(ColorConversion.SafeSubstring(hexValues[m], 4, 2), NumberStyles.HexNumber)
                };
                return new RgbaColor2(bytes[0], bytes[1], bytes[2], byte.MaxValue);
            }
        }
        // A leading '#' is optional.
        if (text[0] == '#')
        {
            text = ColorConversion.SafeSubstring(text, 1);
        }
        // Every remaining character must pass ContainsText, or the result is null.
        for (int s = 0; s < text.Length; s++)
        {
            if (!ColorConversion.ContainsText(ColorConversion.SafeSubstring(text, s, 1)))
            {
                return null;
            }
        }
        return FromHex(text);

        // Local function that captures text and model and overwrites both. It tries
        // three-character prefixes, then four, then five; the first match wins.
        bool TryStripModel()
        {
            string prefix = ColorConversion.SafeSubstring(text, 0, 3);
            if (prefix == StringDecoder2.GetString(1580382020) || prefix == StringDecoder2.GetString(1580382035) || prefix == StringDecoder2.GetString(1580338487) || prefix == StringDecoder2.GetString(1580338633) || prefix == StringDecoder2.GetString(1580338627) || prefix == StringDecoder2.GetString(1580338645))
            {
                model = ColorConversion.SafeSubstring(text, 0, 3);
                text = ColorConversion.SafeSubstring(text, 3);
                return true;
            }
            prefix = ColorConversion.SafeSubstring(text, 0, 4);
            if (prefix == StringDecoder2.GetString(1580338671))
            {
                // With four comma fields and no second encoded name in the text, every occurrence
                // of the matched name is replaced by that other name. Then the model is recorded
                // and the first four characters are cut.
                if (text.Split(new char[] { ',' }).Length == 4 && text.IndexOf(StringDecoder2.GetString(1580338677)) == -1)
                {
                    text = text.Replace(StringDecoder2.GetString(1580338671), StringDecoder2.GetString(1580338677));
                }
                model = StringDecoder2.GetString(1580338671);
                text = ColorConversion.SafeSubstring(text, 4);
                return true;
            }
            if (prefix == StringDecoder2.GetString(1580338656))
            {
                model = StringDecoder2.GetString(1580338656);
                text = ColorConversion.SafeSubstring(text, 4);
                return true;
            }
            prefix = ColorConversion.SafeSubstring(text, 0, 5);
            if (prefix == StringDecoder2.GetString(1580338569) || prefix == StringDecoder2.GetString(1580338589))
            {
                model = ColorConversion.SafeSubstring(text, 0, 5);
                text = ColorConversion.SafeSubstring(text, 5);
                return true;
            }
            // No prefix matched, so text and model are left untouched.
            return false;
        }
    }

    /// <summary>
    /// The model factories default alpha to 1, pass their inputs unchecked to the model class, and
    /// return its GetColorSpace result.
    /// </summary>
    public static RgbaColor2 FromHsl(float h, float s, float l)
    {
        return new HslColor(h, s, l, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromHsl(float h, float s, float l, float a)
    {
        return new HslColor(h, s, l, a).GetColorSpace();
    }

    public static RgbaColor2 FromHsv(float h, float s, float v)
    {
        return new HsvColorModel(h, s, v, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromHsv(float h, float s, float v, float a)
    {
        return new HsvColorModel(h, s, v, a).GetColorSpace();
    }

    public static RgbaColor2 FromHwb(float h, float w, float b)
    {
        return new HwbColor(h, w, b, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromHwb(float h, float w, float b, float a)
    {
        return new HwbColor(h, w, b, a).GetColorSpace();
    }

    public static RgbaColor2 FromCmyk(float c, float m, float y, float k)
    {
        return new CmykColor(c, m, y, k, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromCmyk(float c, float m, float y, float k, float a)
    {
        return new CmykColor(c, m, y, k, a).GetColorSpace();
    }

    public static RgbaColor2 FromLab(float l, float a, float b)
    {
        return new LabColorSpace(l, a, b, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromLab(float l, float a, float b, float alphaValue)
    {
        return new LabColorSpace(l, a, b, alphaValue).GetColorSpace();
    }

    /// <summary>
    /// FromXyz, FromLch and FromLuv use CubicCurve, PolarVector and LchColorSpace, the same classes
    /// ConvertTo returns for Xyz, Lch and Luv.
    /// </summary>
    public static RgbaColor2 FromXyz(float x, float y, float z)
    {
        return new CubicCurve(x, y, z, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromXyz(float x, float y, float z, float a)
    {
        return new CubicCurve(x, y, z, a).GetColorSpace();
    }

    public static RgbaColor2 FromLch(float l, float c, float h)
    {
        return new PolarVector(l, c, h, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromLch(float l, float c, float h, float a)
    {
        return new PolarVector(l, c, h, a).GetColorSpace();
    }

    public static RgbaColor2 FromLuv(float l, float u, float v)
    {
        return new LchColorSpace(l, u, v, 1f).GetColorSpace();
    }

    public static RgbaColor2 FromLuv(float l, float u, float v, float a)
    {
        return new LchColorSpace(l, u, v, a).GetColorSpace();
    }

    /// <summary>
    /// An encoded prefix followed by two characters per colour channel. Alpha is not included.
    /// </summary>
    public string ToHexRgb()
    {
        return StringDecoder2.GetString(1580711850) + ToHexByte(GetRed()) + ToHexByte(GetGreen()) + ToHexByte(GetBlue());
    }

    /// <summary>
    /// The hue comes from HslColor. The two percentages are the second and third components of an
    /// HwbColor built with that hue, times 100 and rounded to decimals, so 0.25 becomes 25.
    /// Formatting uses Resources2.Culture.
    /// </summary>
    public string ToHslString(int decimals)
    {
        HslColor hsl = new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha());
        HwbColor hwb = new HwbColor(new float[] { GetRed(), GetGreen(), GetBlue() }, hsl.GetHue(), GetAlpha());
        string hueText = DescribeHue(hsl.GetHue(), decimals);
        return string.Format(Resources2.Culture, StringDecoder2.GetString(1580338244), hueText, Math.Round(hwb.GetComponents()[1] * 100f, decimals), Math.Round(hwb.GetComponents()[2] * 100f, decimals));
    }

    /// <summary>
    /// Channels are rounded to bytes and compared with each hex table entry. The first exact match
    /// returns the name at the same index; no match gives an empty string.
    /// </summary>
    public string ToNamedColor()
    {
        byte r = (byte)Math.Round(GetRed() * 255f);
        byte g = (byte)Math.Round(GetGreen() * 255f);
        byte b = (byte)Math.Round(GetBlue() * 255f);
        string[] hexValues = ColorConversion.GetColorNames(StringDecoder2.GetString(1580338611));
        for (int i = 0; i < hexValues.Length; i++)
        {
            if (r == (byte)int.Parse(ColorConversion.SafeSubstring(hexValues[i], 0, 2), NumberStyles.HexNumber) && g == (byte)int.Parse(ColorConversion.SafeSubstring(hexValues[i], 2, 2), NumberStyles.HexNumber) && b == (byte)int.Parse(ColorConversion.SafeSubstring(hexValues[i], 4, 2), NumberStyles.HexNumber))
            {
                return ColorConversion.GetColorNames(StringDecoder2.GetString(1580338623))[i];
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Conversions are built in a chain, and each request stops at the first step that yields its
    /// space. HSL is computed before the Hsv and Hwb checks because Hwb needs its hue.
    /// </summary>
    public IColorProfile2 ConvertTo(ColorSpace2 space)
    {
        if (space == ColorSpace2.Rgb)
        {
            return new RgbModel(GetRed(), GetGreen(), GetBlue(), GetAlpha());
        }
        float[] rgb = new float[] { GetRed(), GetGreen(), GetBlue() };
        if (space == ColorSpace2.Cmyk)
        {
            return new CmykColor(rgb, GetAlpha());
        }
        HslColor hsl = new HslColor(rgb, GetAlpha());
        if (space == ColorSpace2.Hsl)
        {
            return hsl;
        }
        if (space == ColorSpace2.Hsv)
        {
            return new HsvColorModel(rgb, GetAlpha());
        }
        if (space == ColorSpace2.Hwb)
        {
            return new HwbColor(rgb, hsl.GetHue(), GetAlpha());
        }
        // XYZ comes from DecodeSrgbArray then LinearToXyz, and it feeds both Luv and, through
        // XyzToLab, Lab and Lch.
        double[] xyzValues = ColorConversion.LinearToXyz(ColorConversion.DecodeSrgbArray(rgb));
        CubicCurve xyz = new CubicCurve(xyzValues, GetAlpha());
        if (space == ColorSpace2.Xyz)
        {
            return xyz;
        }
        if (space == ColorSpace2.Luv)
        {
            return new LchColorSpace(xyz.GetComponents(), GetAlpha());
        }
        LabColorSpace lab = new LabColorSpace(ColorConversion.XyzToLab(xyzValues), GetAlpha());
        if (space == ColorSpace2.Lab)
        {
            return lab;
        }
        // Any other enum value returns null.
        if (space != ColorSpace2.Lch)
        {
            return null;
        }
        return new PolarVector(lab.GetComponents(), GetAlpha());
    }

    /// <summary>
    /// No format provider is passed, so the numbers follow the current culture.
    /// </summary>
    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1580338258), GetRed(), GetGreen(), GetBlue(), GetAlpha());
    }

    /// <summary>
    /// ToCssString and ToCssStringAlpha differ only in the first flag passed to
    /// RgbModel.ToCssString.
    /// </summary>
    public string ToCssString()
    {
        return new RgbModel(GetRed(), GetGreen(), GetBlue(), GetAlpha()).ToCssString(false, true, 0);
    }

    /// <summary>
    /// Alpha is appended after blue, giving four pairs.
    /// </summary>
    public string ToHexArgb()
    {
        return StringDecoder2.GetString(1580711850) + ToHexByte(GetRed()) + ToHexByte(GetGreen()) + ToHexByte(GetBlue()) + ToHexByte(GetAlpha());
    }

    public string ToCssStringAlpha()
    {
        return new RgbModel(GetRed(), GetGreen(), GetBlue(), GetAlpha()).ToCssString(true, true, 0);
    }

    /// <summary>
    /// Equals uses a tolerance, so colours it treats as equal must share a hash; every colour
    /// returns the same value.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }

    /// <summary>
    /// Each channel must differ by strictly less than 0.01. For example, 0.5 and 0.505 are equal,
    /// but 0.5 and 0.52 are not. Because of the tolerance, equality is not transitive.
    /// </summary>
    public override bool Equals(object obj)
    {
        RgbaColor2 other = obj as RgbaColor2;
        float tolerance = 0.01f;
        if (other == null)
        {
            // A null argument or another type falls back to object reference equality, which
            // cannot match this instance.
            return base.Equals(obj);
        }
        return NearlyEqual(GetRed(), other.GetRed(), tolerance) && NearlyEqual(GetGreen(), other.GetGreen(), tolerance) && NearlyEqual(GetBlue(), other.GetBlue(), tolerance) && NearlyEqual(GetAlpha(), other.GetAlpha(), tolerance);
    }

    /// <summary>
    /// Each channel is rounded to a byte and packed as alpha, red, green, blue. For example, r=1,
    /// g=0.5, b=0, a=1 gives 0xFFFF8000, because 127.5 rounds to even 128. Alpha 255 sets the sign
    /// bit, so the int is negative.
    /// </summary>
    public int ToArgb()
    {
        return (byte)Math.Round(GetAlpha() * 255f) << 24 | (byte)Math.Round(GetRed() * 255f) << 16 | (byte)Math.Round(GetGreen() * 255f) << 8 | (byte)Math.Round(GetBlue() * 255f);
    }

    /// <summary>
    /// Reinterprets the same bits, so the negative int above becomes 0xFFFF8000.
    /// </summary>
    public uint ToUInt()
    {
        return (uint)ToArgb();
    }

    /// <summary>
    /// Computes (max + min) / 2 directly, without HslColor. For example, r=1, g=0.5, b=0 gives 0.5.
    /// The check keeps the result from going below 0.
    /// </summary>
    public float GetLightness()
    {
        float max = Math.Max(GetRed(), GetGreen());
        max = Math.Max(max, GetBlue());
        float lightness = (Math.Min(Math.Min(GetRed(), GetGreen()), GetBlue()) + max) / 2f;
        if (lightness <= 0d)
        {
            return 0f;
        }
        return lightness;
    }

    /// <summary>
    /// Adds amount to the HSL lightness and clamps it: 0.8 + 0.3 gives 1.1, then 1, which is white.
    /// </summary>
    public RgbaColor2 Lighten(float amount)
    {
        HslColor hsl = new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha());
        float lightness = hsl.GetComponents()[2];
        lightness += amount;
        lightness = Clamp(lightness);
        return new HslColor(hsl.GetComponents()[0], hsl.GetComponents()[1], lightness, GetAlpha()).GetColorSpace();
    }

    /// <summary>
    /// Unlike Lighten, the new lightness is passed to HslColor unclamped.
    /// </summary>
    public RgbaColor2 WithLightness(float lightness)
    {
        HslColor hsl = new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha());
        return new HslColor(hsl.GetComponents()[0], hsl.GetComponents()[1], lightness, GetAlpha()).GetColorSpace();
    }

    /// <summary>
    /// Goes through the clamping float constructor, so 1.5 becomes 1.
    /// </summary>
    public RgbaColor2 WithAlpha(float alphaValue)
    {
        return new RgbaColor2(GetRed(), GetGreen(), GetBlue(), alphaValue);
    }

    public float GetSaturation()
    {
        HslColor hsl = new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha());
        return hsl.GetComponents()[1];
    }

    /// <summary>
    /// WithSaturation and WithHue replace one HSL component, keep the others, and convert back
    /// through GetColorSpace.
    /// </summary>
    public RgbaColor2 WithSaturation(float saturation)
    {
        HslColor hsl = new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha());
        return new HslColor(hsl.GetComponents()[0], saturation, hsl.GetComponents()[2], GetAlpha()).GetColorSpace();
    }

    public float GetHue()
    {
        return new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha()).GetHue();
    }

    public RgbaColor2 WithHue(float hue)
    {
        HslColor hsl = new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha());
        return new HslColor(hue, hsl.GetComponents()[1], hsl.GetComponents()[2], GetAlpha()).GetColorSpace();
    }

    public RgbaColor2 Complement()
    {
        HslColor hsl = new HslColor(new float[] { GetRed(), GetGreen(), GetBlue() }, GetAlpha());
        // Adds half a turn to the hue and wraps it. For example, 90 becomes 270 and 270
        // becomes 90.
        return new HslColor((hsl.GetHue() + 180f) % 360f, hsl.GetComponents()[1], hsl.GetComponents()[2], GetAlpha()).GetColorSpace();
    }

    /// <summary>
    /// Rounds 255 × value: 0.04 gives 10.2, then 10. A one-character result is prefixed with the
    /// encoded default to keep two characters.
    /// </summary>
    private static string ToHexByte(float value)
    {
        int number = (int)Math.Round(255f * value);
        string hex = number.ToString(StringDecoder2.GetString(1580565930));
        if (hex.Length == 1)
        {
            return StringDecoder2.GetString(1580706923) + hex;
        }
        return hex;
    }

    /// <summary>
    /// Math.Max and Math.Min return NaN when either input is NaN, so NaN passes through unclamped.
    /// </summary>
    private static float Clamp(float value)
    {
        return Math.Min(1f, Math.Max(value, 0f));
    }

    /// <summary>
    /// Strict comparison: a difference exactly equal to the tolerance counts as unequal.
    /// </summary>
    private static bool NearlyEqual(float first, float second, float tolerance)
    {
        return Math.Abs(first - second) < tolerance;
    }

    /// <summary>
    /// Splits the hue circle into six 60-degree bands. Each band has its own format, and the
    /// position within the band is 0 to 100, computed as offset / 0.6. For example, 150 falls in
    /// the 120 band and gives 50.
    /// </summary>
    private static string DescribeHue(float hue, int decimals)
    {
        // Subtracts whole turns, so 725 becomes 365 and then 5. A negative hue is left as is and
        // lands in the first band.
        for (; hue >= 360f; hue -= 360f)
        {
        }
        if (hue < 60f)
        {
            return string.Format(Resources2.Culture, StringDecoder2.GetString(1580338203), Math.Round(hue / 0.6, decimals));
        }
        if (hue < 120f)
        {
            return string.Format(Resources2.Culture, StringDecoder2.GetString(1580338220), Math.Round((hue - 60f) / 0.6, decimals));
        }
        if (hue < 180f)
        {
            return string.Format(Resources2.Culture, StringDecoder2.GetString(1580338209), Math.Round((hue - 120f) / 0.6, decimals));
        }
        if (hue < 240f)
        {
            return string.Format(Resources2.Culture, StringDecoder2.GetString(1580338234), Math.Round((hue - 180f) / 0.6, decimals));
        }
        if (hue < 300f)
        {
            return string.Format(Resources2.Culture, StringDecoder2.GetString(1580338383), Math.Round((hue - 240f) / 0.6, decimals));
        }
        if (hue < 360f)
        {
            return string.Format(Resources2.Culture, StringDecoder2.GetString(1580338368), Math.Round((hue - 300f) / 0.6, decimals));
        }
        // Only reached by NaN, which fails every comparison above, so NaN gives an empty string.
        return string.Empty;
    }

    /// <summary>
    /// Handles 6, 3, 4 and 8 characters. Alpha defaults to 255.
    /// </summary>
    private static RgbaColor2 FromHex(string hex)
    {
        int r = 0;
        int g = 0;
        int b = 0;
        int a = 255;
        if (!string.IsNullOrEmpty(hex))
        {
            if (hex.Length == 6)
            {
                r = int.Parse(ColorConversion.SafeSubstring(hex, 0, 2), NumberStyles.HexNumber);
                g = int.Parse(ColorConversion.SafeSubstring(hex, 2, 2), NumberStyles.HexNumber);
                b = int.Parse(ColorConversion.SafeSubstring(hex, 4, 2), NumberStyles.HexNumber);
            }
            else if (hex.Length == 3)
            {
                // Short forms read one digit per channel without doubling it, so "f00" gives r=15,
                // which is about 0.059.
                r = int.Parse(hex[0].ToString(), NumberStyles.HexNumber);
                g = int.Parse(hex[1].ToString(), NumberStyles.HexNumber);
                b = int.Parse(hex[2].ToString(), NumberStyles.HexNumber);
            }
            else if (hex.Length == 4)
            {
                r = int.Parse(hex[0].ToString(), NumberStyles.HexNumber);
                g = int.Parse(hex[1].ToString(), NumberStyles.HexNumber);
                b = int.Parse(hex[2].ToString(), NumberStyles.HexNumber);
                a = int.Parse(hex[3].ToString(), NumberStyles.HexNumber);
            }
            else if (hex.Length == 8)
            {
                r = int.Parse(ColorConversion.SafeSubstring(hex, 0, 2), NumberStyles.HexNumber);
                g = int.Parse(ColorConversion.SafeSubstring(hex, 2, 2), NumberStyles.HexNumber);
                b = int.Parse(ColorConversion.SafeSubstring(hex, 4, 2), NumberStyles.HexNumber);
                a = int.Parse(ColorConversion.SafeSubstring(hex, 6, 2), NumberStyles.HexNumber);
            }
        }
        // Null, empty or any other length falls through with the initial values, giving opaque
        // black.
        return FromRgba(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
