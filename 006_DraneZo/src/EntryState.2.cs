/*
 * Holds a timestamp and a RecordHeader3 payload, each read and replaced only through its own
 * getter and setter.
 */
using System.Runtime.CompilerServices;
internal sealed class EntryState
{
	private long timestamp;

	private RecordHeader3 payload;

	public long GetTimestamp()
	{
		return timestamp;
	}

	public void SetTimestamp(long value)
	{
		timestamp = value;
	}

	public RecordHeader3 GetPayload()
	{
		return payload;
	}

	public void SetPayload(RecordHeader3 value)
	{
		payload = value;
	}
}
