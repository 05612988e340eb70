/*
 * Holds a color given either as a name or as a numeric index turned into hex text, and keeps
 * black, white and auto flags derived from that text. ColorsMatch compares two color strings
 * channel by channel within a tolerance. The other overrides expose fields and methods to a
 * dynamic member layer by numeric id: SetMember writes fields, GetFlags reads them or returns
 * bindings for the six callable methods, and Invoke runs those methods.
 */
using System;

internal sealed class ColorMatchOption : DynamicMemberBase
{
    public static int AutoColorValue;
    public static int NoColorValue;
    public static string AutoName;
    public static string BlackName;
    public static string WhiteName;
    public bool _isAuto;
    public string _name;
    public bool _isBlack;
    public bool _isWhite;

    /// <summary>
    /// Fills the shared values once, before first use; the three names are the inputs of the
    /// CreateAuto, CreateBlack and CreateWhite factories.
    /// </summary>
    static ColorMatchOption()
    {
        AutoColorValue = -16777216;
        NoColorValue = -1;
        AutoName = StringDecoder2.GetString(1579437366);
        BlackName = StringDecoder2.GetString(1579423394);
        WhiteName = StringDecoder2.GetString(1579437501);
    }

    public ColorMatchOption(string name, OptionalValue<int> colorIndex)
    {
        Initialize(this, name, colorIndex);
    }

    /// <summary>
    /// A non-null name takes precedence and colorIndex is then ignored; otherwise the index goes
    /// through SetColorIndex. _isAuto is cleared first because SetName only ever sets it to true.
    /// </summary>
    protected static void Initialize(ColorMatchOption option, string name, OptionalValue<int> colorIndex)
    {
        option._isAuto = false;
        if (name != null)
        {
            option._name = option.SetName(name);
            return;
        }
        option._name = option.SetColorIndex(colorIndex.Value);
    }

    public static ColorMatchOption CreateAuto()
    {
        return new ColorMatchOption(AutoName, default(OptionalValue<int>));
    }

    public static ColorMatchOption CreateBlack()
    {
        return new ColorMatchOption(BlackName, default(OptionalValue<int>));
    }

    public static ColorMatchOption CreateWhite()
    {
        return new ColorMatchOption(WhiteName, default(OptionalValue<int>));
    }

    /// <summary>
    /// Converts both strings to integers through the shared ShorthandColorParser and compares red
    /// (bits 16-23), green (8-15) and blue (0-7) separately; the colors match only if every channel
    /// differs by at most the limit. With the default 10, 0x102030 and 0x1A2030 differ by 10 in red
    /// and match, while 0x1B2030 differs by 11 and does not. A negative tolerance makes every pair
    /// fail.
    /// </summary>
    public static bool ColorsMatch(string first, string second, OptionalValue<int> tolerance)
    {
        int limit = !tolerance.HasValue ? 10 : tolerance.Value;
        ShorthandColorParser parser;
        // The parser is created on first use and kept in the static Instance so later calls reuse
        // it.
        if (ShorthandColorParser.Instance == null)
        {
            parser = new ShorthandColorParser();
            ShorthandColorParser.Instance = parser;
        }
        else
        {
            parser = ShorthandColorParser.Instance;
        }
        int firstColor = (int)parser.CallOneDouble(0d, first);
        int secondColor = (int)parser.CallOneDouble(0d, second);
        int firstRed = firstColor >> 16 & 255;
        int firstGreen = firstColor >> 8 & 255;
        int firstBlue = firstColor & 255;
        int secondRed = secondColor >> 16 & 255;
        int secondGreen = secondColor >> 8 & 255;
        int secondBlue = secondColor & 255;
        int redDifference = Math.Abs(firstRed - secondRed);
        int greenDifference = Math.Abs(firstGreen - secondGreen);
        int blueDifference = Math.Abs(firstBlue - secondBlue);
        if (redDifference > limit || greenDifference > limit || blueDifference > limit)
        {
            return false;
        }
        return true;
    }

    public string GetName()
    {
        return _name;
    }

    /// <summary>
    /// Passes start index 2 and no length, so the two-character prefix that SetName tests is left
    /// out.
    /// </summary>
    public string GetDisplayName()
    {
        return StringFunctions.SubstringOptional(_name, 2, default(OptionalValue<int>));
    }

    public bool IsBlack()
    {
        return _isBlack;
    }

    public bool IsWhite()
    {
        return _isWhite;
    }

    /// <summary>
    /// Recomputes the flags from the text. A match on the first decoded string sets _isBlack and
    /// leaves _isWhite untouched. A match on the second clears _isBlack and sets _isWhite. Any
    /// other text clears both and sets _isAuto when its first two characters equal a third decoded
    /// prefix. Returns the argument.
    /// </summary>
    public string SetName(string name)
    {
        _name = name;
        if (_name == StringDecoder2.GetString(1579437366))
        {
            _isBlack = true;
        }
        else
        {
            _isBlack = false;
            if (_name == StringDecoder2.GetString(1579423394))
            {
                _isWhite = true;
            }
            else
            {
                if (StringFunctions.SubstringOptional(_name, 0, new OptionalValue<int>(2, true)) == StringDecoder2.GetString(1580725459))
                {
                    _isAuto = true;
                }
                _isWhite = false;
            }
        }
        return name;
    }

    /// <summary>
    /// Formats the value as hex text with argument 8 and routes it through SetName, so the flags
    /// are recomputed for the new text.
    /// </summary>
    public string SetColorIndex(int color)
    {
        _name = SetName(PixelMath.ToHexString(color, new OptionalValue<int>(8, true)));
        return _name;
    }

    /// <summary>
    /// Setting the name id here writes _name directly, so unlike SetName it does not recompute the
    /// black, white or auto flags. Unknown ids go to the base class.
    /// </summary>
    public override object SetMember(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 1715662431:
                _isWhite = StringOps.ToBoolean(value);
                return value;
            case 1366784373:
                _isBlack = StringOps.ToBoolean(value);
                return value;
            case 466203695:
                _name = StringOps.AsString(value);
                return value;
            case 1942932328:
                _isAuto = StringOps.ToBoolean(value);
                return value;
            default:
                return base.SetMember(name, id, value, flag);
        }
    }

    /// <summary>
    /// Each method id yields a TargetMethodBinding carrying the same id that Invoke switches on;
    /// two different ids both return the black flag.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
            case 466203695:
                return _name;
            case 516464981:
                return IsBlack();
            case 616759660:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579437561), 616759660);
            case 625494867:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579437179), 625494867);
            case 865343039:
                return IsWhite();
            case 965637718:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579437148), 965637718);
            case 977853710:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579437490), 977853710);
            case 1366784373:
                return _isBlack;
            case 1485888097:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580387056), 1485888097);
            case 1512194120:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579437166), 1512194120);
            case 1715662431:
                return _isWhite;
            case 1942932328:
                return _isAuto;
            default:
                return base.GetFlags(name, id, first, second, third);
        }
    }

    /// <summary>
    /// Arguments are read from args[0] without a length check, so SetColorIndex and SetName need at
    /// least one argument.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 616759660:
                return IsBlack();
            case 625494867:
                return GetName();
            case 965637718:
                return IsWhite();
            case 977853710:
                return SetColorIndex(StringOps.ToInt32(args[0]));
            case 1485888097:
                return SetName(StringOps.AsString(args[0]));
            case 1512194120:
                return GetDisplayName();
            default:
                return base.Invoke(name, id, args);
        }
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1579437063));
        names.Add(StringDecoder2.GetString(1579437077));
        names.Add(StringDecoder2.GetString(1579437099));
        names.Add(StringDecoder2.GetString(1579437115));
        names.Add(StringDecoder2.GetString(1579437255));
        names.Add(StringDecoder2.GetString(1579437487));
        base.SetHandler(names);
    }
}
