/*
 * Wraps a color held as text and keeps three flags derived from that text: transparent, special
 * and shorthand. Construction and SetColorFromInt both route through SetColorText, where the flags
 * are computed, while SetField writes the text and each flag independently. ColorsMatch is a
 * static per-channel comparison that converts both texts to ints through a lazily created shared
 * ColorDistanceCache. GetField, SetField and InvokeMethod expose members by integer key and fall
 * back to the base class.
 */
using System;

internal sealed class ColorSpec : MemberAccessor
{
    public static int AlphaMask;
    public static int UnsetValue;
    public static string FirstSpecialText;
    public static string SecondSpecialText;
    public static string ThirdSpecialText;
    public bool IsShorthand;
    public string ColorText;
    public bool IsTransparent;
    public bool IsSpecial;

    /// <summary>
    /// The first two special texts use the same table keys that SetColorText compares against, so
    /// CreateTransparent yields IsTransparent true and CreateNamed yields IsSpecial true. The third
    /// matches neither and goes through the shorthand prefix check.
    /// </summary>
    static ColorSpec()
    {
        AlphaMask = -16777216;
        UnsetValue = -1;
        FirstSpecialText = StringTable5.Lookup(-843728498);
        SecondSpecialText = StringTable5.Lookup(-843739782);
        ThirdSpecialText = StringTable5.Lookup(-843728263);
    }

    public ColorSpec(string text, Tolerance<int> value)
    {
        InitializeColor(this, text, value);
    }

    /// <summary>
    /// A non-null text wins and the numeric value is ignored; only a null text falls back to
    /// value.Value. IsShorthand is cleared first because SetColorText can only set it to true.
    /// </summary>
    protected static void InitializeColor(ColorSpec color, string text, Tolerance<int> value)
    {
        color.IsShorthand = false;
        if (text != null)
        {
            color.ColorText = color.SetColorText(text);
            return;
        }
        color.ColorText = color.SetColorFromInt(value.Value);
    }

    public static ColorSpec CreateTransparent()
    {
        return new ColorSpec(FirstSpecialText, default(Tolerance<int>));
    }

    public static ColorSpec CreateNamed()
    {
        return new ColorSpec(SecondSpecialText, default(Tolerance<int>));
    }

    public static ColorSpec CreateEmpty()
    {
        return new ColorSpec(ThirdSpecialText, default(Tolerance<int>));
    }

    public static bool ColorsMatch(string first, string second, Tolerance<int> tolerance)
    {
        // A missing tolerance means 10. Each converted value is split into bits 16–23, 8–15 and
        // 0–7, and bits above 23 are ignored. If the values are 0x102030 and 0x1A2030, the top
        // channel differs by 26 minus 16, which is 10, so the default limit gives true and a
        // tolerance of 5 gives false.
        int limit = !tolerance.HasValue ? 10 : tolerance.Value;
        ColorDistanceCache cache;
        // Created on first use and stored in the static Instance, so later calls reuse it.
        if (ColorDistanceCache.Instance == null)
        {
            cache = new ColorDistanceCache();
            ColorDistanceCache.Instance = cache;
        }
        else
        {
            cache = ColorDistanceCache.Instance;
        }
        ComparerBase comparer = cache;
        int firstValue = (int)comparer.ConvertValue(0d, first);
        int secondValue = (int)comparer.ConvertValue(0d, second);
        int firstRed = firstValue >> 16 & 255;
        int firstGreen = firstValue >> 8 & 255;
        int firstBlue = firstValue & 255;
        int secondRed = secondValue >> 16 & 255;
        int secondGreen = secondValue >> 8 & 255;
        int secondBlue = secondValue & 255;
        int redDiff = Math.Abs(firstRed - secondRed);
        int greenDiff = Math.Abs(firstGreen - secondGreen);
        int blueDiff = Math.Abs(firstBlue - secondBlue);
        if (redDiff <= limit && (greenDiff <= limit && blueDiff <= limit))
        {
            return true;
        }
        return false;
    }

    public string GetColorText()
    {
        return ColorText;
    }

    public string GetConvertedText()
    {
        // Starts at offset 2, past the two-character span that SetColorText compares for the
        // shorthand check, with no length passed.
        return TextHelper.Substring(ColorText, 2, default(Tolerance<int>));
    }

    public bool CheckTransparent()
    {
        return IsTransparent;
    }

    public bool CheckSpecial()
    {
        return IsSpecial;
    }

    /// <summary>
    /// IsTransparent is set on every call. IsSpecial is left unchanged when the text is the
    /// transparent one, and IsShorthand is only ever set to true here, never back to false.
    /// </summary>
    public string SetColorText(string text)
    {
        ColorText = text;
        if (ColorText == StringTable5.Lookup(-843728498))
        {
            IsTransparent = true;
        }
        else
        {
            IsTransparent = false;
            if (ColorText == StringTable5.Lookup(-843739782))
            {
                IsSpecial = true;
            }
            else
            {
                if (TextHelper.Substring(ColorText, 0, new Tolerance<int>(2, true)) == StringTable5.Lookup(-844737086))
                {
                    IsShorthand = true;
                }
                IsSpecial = false;
            }
        }
        return text;
    }

    public string SetColorFromInt(int value)
    {
        // Formats the int with a width argument of 8 and runs the result through SetColorText, so
        // the flags are recomputed from the new text.
        ColorText = SetColorText(DoubleComparer.ToHexString(value, new Tolerance<int>(8, true)));
        return ColorText;
    }

    /// <summary>
    /// Writes each member on its own: setting the text by key does not recompute IsTransparent,
    /// IsSpecial or IsShorthand, unlike SetColorText.
    /// </summary>
    public override object SetField(string name, int key, object value, bool strict)
    {
        switch (key)
        {
            case 466203695:
                ColorText = ValueConverter2.ToText(value);
                return value;
            case 1366784373:
                IsTransparent = ValueConverter2.ToBool(value);
                return value;
            case 1715662431:
                IsSpecial = ValueConverter2.ToBool(value);
                return value;
            case 1942932328:
                IsShorthand = ValueConverter2.ToBool(value);
                return value;
            default:
                return base.SetField(name, key, value, strict);
        }
    }

    public override object GetField(string name, int key, bool strict, bool forWrite, bool quiet)
    {
        // The keys that return a PropertyAccessor are the six that InvokeMethod handles; the other
        // keys return the stored or checked value directly.
        switch (key)
        {
            case 466203695:
                return ColorText;
            case 516464981:
                return CheckTransparent();
            case 616759660:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728315), 616759660);
            case 625494867:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728189), 625494867);
            case 865343039:
                return CheckSpecial();
            case 965637718:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728360), 965637718);
            case 977853710:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728374), 977853710);
            case 1485888097:
                return new PropertyAccessor(this, StringTable5.Lookup(-844927295), 1485888097);
            case 1512194120:
                return new PropertyAccessor(this, StringTable5.Lookup(-843728330), 1512194120);
            case 1715662431:
                return IsSpecial;
            case 1366784373:
                return IsTransparent;
            case 1942932328:
                return IsShorthand;
            default:
                return base.GetField(name, key, strict, forWrite, quiet);
        }
    }

    public override object InvokeMethod(string name, int key, object[] args)
    {
        switch (key)
        {
            case 616759660:
                return CheckTransparent();
            case 625494867:
                return GetColorText();
            case 965637718:
                return CheckSpecial();
            case 977853710:
                // Setter keys read args[0], so they need at least one argument.
                return SetColorFromInt(ValueConverter2.ToInt(args[0]));
            case 1485888097:
                return SetColorText(ValueConverter2.ToText(args[0]));
            case 1512194120:
                return GetConvertedText();
            default:
                return base.InvokeMethod(name, key, args);
        }
    }

    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843728161));
        names.Add(StringTable5.Lookup(-843728159));
        names.Add(StringTable5.Lookup(-843728141));
        names.Add(StringTable5.Lookup(-843728253));
        names.Add(StringTable5.Lookup(-843728225));
        names.Add(StringTable5.Lookup(-843728265));
        base.ListProperties(names);
    }
}
