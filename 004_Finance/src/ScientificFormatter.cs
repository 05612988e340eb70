/*
 * Formats numbers in scientific notation from a parsed pattern. ReadToken records where '.' and
 * 'E' occur, and ProcessChars derives the digits before the exponent and an optional
 * fixed-notation pattern. ScaleValue rounds the mantissa to the significant-digit count, and
 * WriteScaled picks between the fixed and scientific patterns and inserts the decimal separator
 * when it is required. The culture and separator come from settings at construction and are
 * refreshed by Release.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class ScientificFormatter : ScaledFormatter
{
    private CultureInfo culture;
    private string pattern;
    private bool forceDecimalSeparator;
    private int integerDigits;
    private int significantDigits;
    private char decimalSeparator;
    private string fixedPattern;

    internal ScientificFormatter(ColorParser parser, string format) : base(parser, format)
    {
        ApplySettings(ContextProvider.msh());
    }

    protected override void ProcessChars(char[] chars, int start, int end)
    {
        // -1 means neither '.' nor 'E' has been seen yet. ReadToken stores the length before '.'
        // as -(length+2) and decodes it at 'E'.
        integerDigits = -1;
        StringBuilder builder = new StringBuilder(end - start + 1);
        ParseState2 state = FormatWithScale(chars, start, end, builder);
        pattern = builder.ToString();
        forceDecimalSeparator = state.edg() > -1;
        significantDigits = state.edf();
        // A fixed pattern exists only when more than one character preceded the exponent.
        if (integerDigits > 1)
        {
            if (forceDecimalSeparator)
            {
                fixedPattern = StringTable2.fmp(1901582761) + pattern.Substring(pattern.IndexOf('.'));
                return;
            }
            fixedPattern = StringTable2.fmp(1901582761) + pattern.Substring(pattern.IndexOf('E'));
        }
    }

    protected override int ReadToken(char[] chars, int index, int end, StringBuilder builder)
    {
        switch (chars[index])
        {
            case '.':
                if (integerDigits == -1)
                {
                    // Encoded as negative so it stays distinct from -1 and from the final count; a
                    // builder length of 3 becomes -5.
                    integerDigits = -builder.Length - 2;
                }
                index = base.ReadToken(chars, index, end, builder);
                break;
            case 'E':
            case 'e':
                // Only the first E is taken as the exponent; later ones go to the base.
                if (integerDigits < 0)
                {
                    if (integerDigits == -1)
                    {
                        integerDigits = builder.Length;
                    }
                    else
                    {
                        // Decodes the length recorded at '.', so -5 becomes 3.
                        integerDigits = -integerDigits - 2;
                    }
                    builder.Append('E');
                    index++;
                }
                else
                {
                    index = base.ReadToken(chars, index, end, builder);
                }
                break;
            default:
                index = base.ReadToken(chars, index, end, builder);
                break;
        }
        return index;
    }

    protected override double ScaleValue(double value)
    {
        // Zero returns early because Log10(0) is negative infinity.
        if (value == 0d)
        {
            return 0d;
        }
        // The scale is the power of ten at or below |value|: 12345 gives 10000 and a mantissa of
        // 1.2345, which is rounded using significantDigits and then multiplied back.
        double scale = Math.Pow(10d, Math.Floor(Math.Log10(Math.Abs(value))));
        return DoubleMath.RoundAwayFromZero(value / scale, significantDigits) * scale;
    }

    internal override void WriteScaled(SectionMarkerSettings settings, double value, FormatResult result)
    {
        string text = null;
        if (integerDigits > 1 && value != 0d)
        {
            // The exponent is truncated toward zero. With integerDigits 3, the value 4500 gives 3
            // and uses the fixed pattern, 45000 gives 4 and uses the scientific pattern, and 0.002
            // gives -2 and uses the fixed pattern.
            int exponent = (int)Math.Log10(Math.Abs(value));
            if (Math.Abs(exponent) <= integerDigits)
            {
                text = value.ToString(fixedPattern, culture);
            }
        }
        if (text == null)
        {
            text = value.ToString(pattern, culture);
        }
        // When a separator is required but missing, it goes just before 'E' if an exponent was
        // parsed, otherwise at the end; for example, "1E+03" becomes "1.E+03".
        if (forceDecimalSeparator && text.IndexOf(decimalSeparator) < 0)
        {
            if (integerDigits > -1)
            {
                int position = text.IndexOf('E');
                text = text.Substring(0, position) + decimalSeparator + text.Substring(position);
            }
            else
            {
                text = text + decimalSeparator;
            }
        }
        // The result is always labeled with the Number category.
        result.bxl(CellFormatCategory.Number, text);
    }

    private void ApplySettings(FormatSettings settings)
    {
        culture = settings.GetCulture();
        // The separator comes from the settings' format info, so it follows the active culture.
        decimalSeparator = settings.GetFormatInfo().ncu();
    }

    public override void Release(FormatSettings settings)
    {
        ApplySettings(settings);
    }
}
