/// <summary>
/// Writes the digits of a double's magnitude into a CharBuffer and reports its sign and length,
/// trying FixedPointFormatter.eovo for Shortest and Precision and falling back to
/// ExponentialFormatter.gezc on a fresh buffer when that attempt reports failure.
/// </summary>
internal static class DoubleFormatter
{
    public static void FormatNumber(ref CharBuffer buffer, double value, NumberFormat2 format, int digits, out bool isNegative, out int length)
    {
        length = 0;
        isNegative = false;
        buffer.Reset();
        // Only magnitudes reach the formatters; -0d is not less than zero, so negative zero leaves
        // isNegative false.
        if (value < 0d)
        {
            isNegative = true;
            value = -value;
        }
        if (value == 0d)
        {
            buffer[0] = '0';
            length = 1;
            return;
        }
        // Precision with zero digits returns an empty buffer with length 0.
        if (format == NumberFormat2.Precision && digits == 0)
        {
            return;
        }
        bool formatted = false;
        switch (format)
        {
            case NumberFormat2.Shortest:
                formatted = FixedPointFormatter.eovo(value, NumberFormat2.Shortest, 0, out length, ref buffer);
                break;
            case NumberFormat2.Fixed:
                // formatted stays false here, so if this call returns, control reaches the
                // exponential fallback.
                Diagnostics2.dxgg(null);
                break;
            case NumberFormat2.Precision:
                formatted = FixedPointFormatter.eovo(value, NumberFormat2.Precision, digits, out length, ref buffer);
                break;
            default:
                Diagnostics2.dxgh();
                return;
        }
        if (formatted)
        {
            return;
        }
        // Discards partial output from the failed attempt before the fallback writes.
        buffer.Reset();
        ExponentialFormatter.gezc(value, format, digits, ref buffer, out length);
    }
}
