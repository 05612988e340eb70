/// <summary>
/// Writes an int in a positional system whose digit symbols are the source's bynx() list, so the
/// radix is its count. Zero gives the first symbol. A negative number gets a decoded prefix, and a
/// non-empty byny() is added after the digits when suffix is true and before them otherwise.
/// </summary>
internal sealed class AlphabetNumberFormatter2 : RenderBase2
{
	public override string GetMessage(int value, bool suffix)
	{
		if (value == 0)
		{
			return this.GetSource().bynx()[0];
		}
		bool negative = false;
		// Widened to long so that negating int.MinValue does not overflow.
		long number = value;
		if (number < 0L)
		{
			negative = true;
			number *= -1L;
		}
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		int radix = this.GetSource().bynx().Count;
		while (number != 0L)
		{
			// With 26 symbols, 27 gives digit 1, then 1 again, so the output is symbol[1] twice.
			int digit = (int)(number % radix);
			builder.Insert(0, this.GetSource().bynx()[digit]);
			number = (int)(number / radix);
		}
		if (negative)
		{
			builder.Insert(0, StringDecoder2.GetString(1580698598));
		}
		if (!string.IsNullOrEmpty(this.GetSource().byny()))
		{
			if (suffix)
			{
				builder.Append(this.GetSource().byny());
			}
			else
			{
				builder.Insert(0, this.GetSource().byny());
			}
		}
		return builder.ToString();
	}
}
