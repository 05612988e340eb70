/// <summary>
/// Extension methods on LogSinkBase, each passing a ValueTable3 entry, a fixed message and the
/// given numbers to Fatal. Three of them share Entry206 and its text-rendering-mode message,
/// differing only in the upper bound they pass as a string: 7, 1 or 2. TraceRange picks between two
/// dash-array messages and leaves the value out when it is 0. No method checks its input or returns
/// a value.
/// </summary>
internal static class TraceExtensions
{
	public static void TraceInt(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry200, "Exception real value true {0}.", value);
	}

	public static void TraceIntString(this LogSinkBase log, int value, string name)
	{
		log.Fatal(ValueTable3.Entry201B, "Real base{0} is out of allowed range for name {1}", value, name);
	}

	public static void TraceFrameIndex(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry206, "Text rendering mode ({0}) is out of range. Valid range: (0..{1})", value, "7");
	}

	public static void TraceFrameCount(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry206, "Text rendering mode ({0}) is out of range. Valid range: (0..{1})", value, "1");
	}

	public static void TraceFrameOffset(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry206, "Text rendering mode ({0}) is out of range. Valid range: (0..{1})", value, "2");
	}

	public static void TraceRange(this LogSinkBase log, int index, int value)
	{
		if (value == 0)
		{
			log.Fatal(ValueTable3.Entry202, "Dash array element of index {0} should be larger then 0.", index);
		}
		else
		{
			log.Fatal(ValueTable3.Entry202, "Dash array element #{0}({1}) should be larger then 0.", index, value);
		}
	}

	public static void TraceLineNumber(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry203, "Dash array phase ({0}) should be positive", value);
	}

	public static void TraceColumnIndex(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry204, "Number of components ({0}) in operand should match number of components in current color space.", value);
	}

	public static void TraceDepth(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry205, "Number of components expected for current color space is {0}.", value);
	}

	public static void TraceOffsetX(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry211, "Number of components expected is {0}", value);
	}

	public static void TraceOffsetY(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry212, "Number of components expected is {0}", value);
	}

	public static void TraceSpanLength(this LogSinkBase log, int value, int position)
	{
		// value fills {0} and position fills {1}.
		log.Fatal(ValueTable3.MatteRange, "One of the values in the Matte array ({0} at pos {1}) exceeds expected range [0.0, 1.0].", value, position);
	}

	public static void TraceStride(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.SamplesPerColor, "Number of samples per color ({0}) should be either 1 , 2 or 4", value);
	}

	public static void TraceWidth(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.Entry222, "Line width ({0}) should be larger then 0.", value);
	}

	public static void TraceHeight(this LogSinkBase log, int value)
	{
		log.Fatal(ValueTable3.LineCap, "Line cap value ({0}) is out of allowed range: [0,2]", value);
	}
}
