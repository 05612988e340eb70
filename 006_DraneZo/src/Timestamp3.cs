/*
 * Script value that holds a DateTime and accepts either a DateTime or a serial number converted by
 * DateFunction. It reports itself as Unix milliseconds and prints local time in DefaultFormat.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class Timestamp3 : ScriptValue
{
	internal static long EpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

	internal static int TicksPerMillisecond = 10000;

	private DateTime value;

	public static string DefaultFormat = StringDecoder2.GetString(1580888123);

	public static string AltFormat = StringDecoder2.GetString(1580888302);

	public static string SecondaryFormat = StringDecoder2.GetString(1580888192);

	public static string TertiaryFormat = StringDecoder2.GetString(1580888233);

	[SpecialName]
	public override object GetValue()
	{
		return value;
	}

	[SpecialName]
	public override void SetValue(object newValue)
	{
		// A value that is neither a DateTime nor a double is ignored, and the current value is
		// kept.
		if (newValue is DateTime)
		{
			value = (DateTime)newValue;
		}
		else if (newValue is double)
		{
			value = DateFunction.SerialToDateTime((double)newValue);
		}
	}

	public override double AsDouble()
	{
		return ToUnixMilliseconds(value);
	}

	public static double ToUnixMilliseconds(DateTime dateTime)
	{
		// The tick difference is divided as a long, so parts of a millisecond are cut off toward
		// zero: 10,005,000 ticks after the epoch give 1000. ToUniversalTime treats an Unspecified
		// kind as local time.
		return (dateTime.ToUniversalTime().Ticks - EpochTicks) / TicksPerMillisecond;
	}

	public static string FormatLocal(DateTime dateTime)
	{
		return dateTime.ToLocalTime().ToString(DefaultFormat, global::System.Globalization.CultureInfo.InvariantCulture);
	}

	public override string ToString()
	{
		return FormatLocal(value);
	}

	public override object GetValueObject()
	{
		return value;
	}

	[SpecialName]
	public override string GetLabel()
	{
		return StringDecoder2.GetString(1580676530);
	}

	public Timestamp3(ScriptValue parent)
		: base(parent)
	{
		// The default is the Unix epoch in UTC, so AsDouble returns 0.
		value = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	}

	public Timestamp3(DateTime dateTime, ScriptValue parent)
		: base(parent)
	{
		value = dateTime;
	}
}
