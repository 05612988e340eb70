/// <summary>
/// Turns a label kind and a zero-based index into label text. The constructor fills four formatter
/// slots, each a FormattingDecorator around one of the shared static label styles: kind 1 decimal,
/// kind 2 lower alpha, kind 3 lower roman and kind 4 upper alpha. GetTextRange picks the slot by
/// kind. The Apply methods replace a slot, so later calls to GetTextRange use the new formatter.
/// </summary>
internal sealed class ColumnLabelFormatter2 : IRangeFormatter
{
    private ISerializableAsString fillFormatter;

    private ISerializableAsString strokeFormatter;

    private ISerializableAsString fontFormatter;

    private ISerializableAsString styleFormatter;

    public ColumnLabelFormatter2()
    {
        // The static style instances are shared by every formatter, and only the decorators around
        // them are created per instance.
        ApplyFill(new FormattingDecorator(DecimalStyle));
        ApplyStroke(new FormattingDecorator(LowerAlphaStyle));
        ApplyFont(new FormattingDecorator(LowerRomanStyle));
        ApplyStyle(new FormattingDecorator(UpperAlphaStyle));
    }

    public static readonly ISerializableAsString LowerAlphaStyle = new LowerAlphaLabel();
    public static readonly ISerializableAsString UpperAlphaStyle = new UpperAlphaLabel();
    public static readonly ISerializableAsString DecimalStyle = new DecimalLabel();
    public static readonly ISerializableAsString LowerRomanStyle = new LowerRomanLabel();
    public static readonly ISerializableAsString UpperRomanStyle = new UpperRomanLabel();

    [System.Runtime.CompilerServices.SpecialName]
    public void ApplyFont(ISerializableAsString value)
    {
        fontFormatter = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void ApplyStroke(ISerializableAsString value)
    {
        strokeFormatter = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void ApplyFill(ISerializableAsString value)
    {
        fillFormatter = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void ApplyStyle(ISerializableAsString value)
    {
        styleFormatter = value;
    }

    public string GetTextRange(int kind, int index)
    {
        string result;
        switch (kind)
        {
            case 1:
                result = fillFormatter.Format(index);
                break;
            case 2:
                // Alpha labels are one character made by adding the index to a letter code, so
                // index 25 is the last letter and 26 would go past it.
                if (index >= 26)
                {
                    throw new System.ArgumentException(StringTable5.Lookup(-843779293) + 26);
                }
                result = strokeFormatter.Format(index);
                break;
            case 3:
                result = fontFormatter.Format(index);
                break;
            case 4:
                if (index >= 26)
                {
                    throw new System.ArgumentException(StringTable5.Lookup(-843779293) + 26);
                }
                result = styleFormatter.Format(index);
                break;
            default:
                // Any kind outside 1 to 4 throws here and never reaches a slot.
                throw new System.ArgumentException(StringTable5.Lookup(-843791394));
        }
        return result;
    }

    internal sealed class LowerRomanLabel : ISerializableAsString
    {
        [System.Runtime.CompilerServices.SpecialName]
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.LowerRoman;
        }

        public string Format(object value)
        {
            // The cast unboxes, so the value must be a boxed int or the cast throws
            // InvalidCastException.
            int number = (int)value;
            // Converts the zero-based index to the one-based number shown, so index 3 is passed on
            // as 4.
            number++;
            return TextUtils.ToRomanNumeral(number).ToLower(new System.Globalization.CultureInfo(StringTable5.Lookup(-844749351)));
        }
    }

    private sealed class DecimalLabel : ISerializableAsString
    {
        [System.Runtime.CompilerServices.SpecialName]
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.Decimal;
        }

        public string Format(object value)
        {
            // Like the roman labels, this needs a boxed int and shifts to one-based, so index 0
            // gives "1" and index 9 gives "10".
            int number = (int)value;
            number++;
            return number.ToString();
        }
    }

    internal sealed class LowerAlphaLabel : ISerializableAsString
    {
        [System.Runtime.CompilerServices.SpecialName]
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.LowerAlpha;
        }

        public string Format(object value)
        {
            // Uses the value's string form, so any object whose text parses as an integer works.
            // There is no +1 here: index 0 gives 'a' and index 2 gives 'c', which lines up with
            // decimal index 0 giving "1".
            return ((char)(97 + int.Parse(value.ToString()))).ToString();
        }
    }

    internal sealed class UpperAlphaLabel : ISerializableAsString
    {
        [System.Runtime.CompilerServices.SpecialName]
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.UpperAlpha;
        }

        public string Format(object value)
        {
            // Offset from 'A': index 0 gives "A" and index 25 gives "Z".
            return ((char)(65 + int.Parse(value.ToString()))).ToString();
        }
    }

    internal sealed class UpperRomanLabel : ISerializableAsString
    {
        [System.Runtime.CompilerServices.SpecialName]
        public FormatKind2 NumberingKind()
        {
            return FormatKind2.UpperRoman;
        }

        public string Format(object value)
        {
            int number = (int)value;
            number++;
            return TextUtils.ToRomanNumeral(number).ToUpper(new System.Globalization.CultureInfo(StringTable5.Lookup(-844749351)));
        }
    }
}
