/*
 * Wraps a type-2 record whose payload stores a DateTime as a 32-bit unsigned count of whole
 * seconds.
 */
using System;

internal sealed class DateTimeField : EncodedBlock
{
	public DateTimeField(bool flag, bool option, byte[] data) : base((RecordType)2, flag, option, data)
	{
	}

	public DateTimeField(bool flag, DateTime value) : base((RecordType)2, flag, false, EncodeTimestamp(value))
	{
	}

	protected static byte[] EncodeTimestamp(DateTime value)
	{
		// Dividing the millisecond value by 1000 drops any sub-second part, so it does not survive
		// a round trip.
		return BinaryCodec.EncodeUInt32((uint)(UnixTime.UnixMilliseconds(value) / 1000L));
	}

	public DateTime GetTimestamp()
	{
		return UnixTime.UnixMilliseconds((long)BinaryCodec.DecodeUInt32(GetPayload()) * 1000L);
	}
}
