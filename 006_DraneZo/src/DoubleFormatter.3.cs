/// <summary>
/// Writes the decimal digits of a double's magnitude into a buffer, returning the sign through
/// negative and the digit count through length. Zero becomes "0" with length 1. Negative zero is
/// not below zero, so it also gives "0" with negative false. Precision mode with precision 0
/// returns no digits. Shortest and precision modes try DoubleFormatter2 first; if it fails, or in
/// fixed mode (reported as not supported), the buffer is reset and FallbackFormatter fills it.
/// </summary>
internal static class DoubleFormatter
{
    public static void FormatDouble(CharBuffer buffer, double value, DigitMode mode, int precision, out bool negative, out int length)
    {
        length = 0;
        negative = false;
        buffer.Reset();
        if (value < 0d)
        {
            negative = true;
            value = -value;
        }
        if (value == 0d)
        {
            buffer[0] = '0';
            length = 1;
            return;
        }
        if (mode == DigitMode.Precision && precision == 0)
        {
            return;
        }
        bool formatted = false;
        switch (mode)
        {
            case DigitMode.Shortest:
                formatted = DoubleFormatter2.TryFormat(value, DigitMode.Shortest, 0, out length, buffer);
                break;
            case DigitMode.Fixed:
                ErrorReporter.ReportNotSupported(null);
                break;
            case DigitMode.Precision:
                formatted = DoubleFormatter2.TryFormat(value, DigitMode.Precision, precision, out length, buffer);
                break;
            default:
                ErrorReporter.ReportArgumentOutOfRange();
                return;
        }
        if (formatted)
        {
            return;
        }
        buffer.Reset();
        FallbackFormatter.Format(value, mode, precision, buffer, out length);
    }
}
