/*
 * Passes each constructor on to Asn1UtcTime and encodes the bytes from aofx(3) as a
 * ByteBlockRecord, with fixed tag class 0 and number 23.
 */
using System;

internal sealed class UtcTimeValue : Asn1UtcTime
{
	public UtcTimeValue(string time)
		: base(time)
	{
	}

	[Obsolete("Use `DerUtcTime(DateTime, int)' instead")]
	public UtcTimeValue(DateTime time)
		: base(time)
	{
	}

	public UtcTimeValue(DateTime time, int twoDigitYearMax)
		: base(time, twoDigitYearMax)
	{
	}

	internal UtcTimeValue(byte[] contents)
		: base(contents)
	{
	}

	internal override IAppendable CreateTimeValue(int encoding)
	{
		return new ByteBlockRecord(0, 23, this.aofx(3));
	}

	/// <summary>
	/// Same bytes as CreateTimeValue, but under the caller's tag class and number; encoding is
	/// unused here.
	/// </summary>
	internal override IAppendable CreateTimeValueRange(int encoding, int tagClass, int tagNo)
	{
		return new ByteBlockRecord(tagClass, tagNo, this.aofx(3));
	}
}
