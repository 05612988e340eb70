/*
 * Turns a numbering type code from 1 to 4 and a zero-based position into a list label. The
 * constructor fills the four slots with KindFormatter wrappers around the decimal, lower-letter,
 * lower-roman and upper-letter formatters. The public setters can replace any slot. The
 * UpperNumber formatter is defined but is not placed in any default slot.
 */
using System;
using System.Globalization;

internal sealed class NumberingFormatter2 : IEventDispatcher
{
    /// <summary>
    /// Slots for numbering types 1 to 4 in order; ConvertListNumbering passes the zero-based
    /// position to the matching slot.
    /// </summary>
    private IStringFormatter firstFormatter;
    private IStringFormatter secondFormatter;
    private IStringFormatter thirdFormatter;
    private IStringFormatter fourthFormatter;
    public NumberingFormatter2()
    {
        SetFirstProvider(new KindFormatter(Decimal));
        SetSecondProvider(new KindFormatter(LowerLetter));
        SetThirdProvider(new KindFormatter(LowerNumber));
        SetFourthProvider(new KindFormatter(UpperLetter));
    }
    /// <summary>
    /// Shared, stateless formatter instances.
    /// </summary>
    public static readonly IStringFormatter LowerLetter = new LowerLetterFormatter();
    public static readonly IStringFormatter UpperLetter = new UpperLetterFormatter();
    public static readonly IStringFormatter Decimal = new DecimalFormatter();
    public static readonly IStringFormatter LowerNumber = new LowerNumberFormatter();
    public static readonly IStringFormatter UpperNumber = new UpperNumberFormatter();
    [System.Runtime.CompilerServices.SpecialName]
    public void SetThirdProvider(IStringFormatter A_0) => this.thirdFormatter = A_0;
    [System.Runtime.CompilerServices.SpecialName]
    public void SetSecondProvider(IStringFormatter A_0) => this.secondFormatter = A_0;
    [System.Runtime.CompilerServices.SpecialName]
    public void SetFirstProvider(IStringFormatter A_0) => this.firstFormatter = A_0;
    [System.Runtime.CompilerServices.SpecialName]
    public void SetFourthProvider(IStringFormatter A_0) => this.fourthFormatter = A_0;
    public string ConvertListNumbering(int _numberingType, int pos)
    {
        switch (_numberingType)
        {
            case 1:
                return this.firstFormatter.Format(pos);
            case 2:
                {
                    // A letter label is one character counted up from 'a' or 'A', so position 26
                    // would run past 'z'. Negative positions are not checked here.
                    if (pos >= 26)
                    {
                        throw new ArgumentException(StringDecoder2.GetString(1579452274) + 26);
                    }

                    return this.secondFormatter.Format(pos);
                }
            case 3:
                return this.thirdFormatter.Format(pos);
            case 4:
                {
                    if (pos >= 26)
                    {
                        throw new ArgumentException(StringDecoder2.GetString(1579452274) + 26);
                    }

                    return this.fourthFormatter.Format(pos);
                }
            // Any code other than 1 to 4 throws.
            default:
                throw new ArgumentException(StringDecoder2.GetString(1579505465));
        }
    }
    internal sealed class LowerLetterFormatter : IStringFormatter
    {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() => OperandKind3.LowerLetter;
        /// <summary>
        /// The position is parsed from its text, then added to 'a' (97), e.g. 2 gives "c".
        /// </summary>
        public string Format(object pos) => ((char)((int)(97 + System.Convert.ToInt32(pos.ToString())))).ToString();
    }
    internal sealed class UpperNumberFormatter : IStringFormatter
    {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() => OperandKind3.UpperRoman;
        /// <summary>
        /// Position 3 passes 4 to ToRomanNumeral. The result is uppercased with a fixed culture so
        /// casing does not depend on the current culture. The cast requires a boxed int.
        /// </summary>
        public string Format(object pos) => LayoutUtils.ToRomanNumeral((int)pos + 1).ToUpper(new CultureInfo(StringDecoder2.GetString(1580696624)));
    }
    private sealed class DecimalFormatter : IStringFormatter
    {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() => OperandKind3.Decimal;
        /// <summary>
        /// Zero-based to one-based, e.g. 0 gives "1". The cast requires a boxed int.
        /// </summary>
        public string Format(object pos) => ((int)pos + 1).ToString();
    }
    internal sealed class LowerNumberFormatter : IStringFormatter
    {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() => OperandKind3.LowerRoman;
        /// <summary>
        /// Same as the upper variant, but lowercased with the same fixed culture.
        /// </summary>
        public string Format(object pos) => LayoutUtils.ToRomanNumeral((int)pos + 1).ToLower(new CultureInfo(StringDecoder2.GetString(1580696624)));
    }
    internal sealed class UpperLetterFormatter : IStringFormatter
    {
        [System.Runtime.CompilerServices.SpecialName]
        public OperandKind3 GetFormatInfo() => OperandKind3.UpperLetter;
        /// <summary>
        /// Added to 'A' (65), e.g. 0 gives "A" and 25 gives "Z".
        /// </summary>
        public string Format(object pos) => ((char)((int)(65 + System.Convert.ToInt32(pos.ToString())))).ToString();
    }
}
