/// <summary>
/// Writes the decimal digits of a double's magnitude into a caller's buffer, reporting the sign and
/// digit count separately. A fast generator is tried first, and the general formatter runs only
/// when it declines.
/// </summary>
static class DoubleFormatter
{
	public static void FormatDigits(ref CharBuffer buffer, double value, FormatMode mode, int precision, out bool negative, out int length)
	{
		length = 0;
		negative = false;
		buffer.Clear();
		if (value < 0)
		{
			negative = true;
			value = -value;
		}
		// -0.0 does not compare below zero, so it gives '0' without the negative flag.
		if (value == 0)
		{
			buffer[0] = '0';
			length = 1;
			return;
		}
		// G with zero precision leaves the buffer empty and the length at 0.
		if (mode == FormatMode.G && precision == 0)
		{
			return;
		}
		bool handled = false;
		switch (mode)
		{
			default:
			{
				ThrowHelper2.ThrowOutOfRangeDefault();
				return;
			}
			case FormatMode.E:
			{
				handled = DigitGenerator.haga(value, FormatMode.E, 0, out length, ref buffer);
				break;
			}
			case FormatMode.R:
			{
				ThrowHelper2.ThrowNotImplemented(null);
				break;
			}
			case FormatMode.G:
			{
				handled = DigitGenerator.haga(value, FormatMode.G, precision, out length, ref buffer);
				break;
			}
		}
		if (handled)
		{
			return;
		}
		// The fallback starts from a cleared buffer because the failed attempt may have written
		// digits.
		buffer.Clear();
		DoubleFormatter2.FormatDouble(value, mode, precision, ref buffer, out length);
	}
}
