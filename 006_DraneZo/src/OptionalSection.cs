/*
 * Reads and writes an optional packed record whose presence is set by a flag, not by anything in
 * the stream.
 */
using System.IO;

internal sealed class OptionalSection : RecordBase
{
	private bool hasPayload;

	private PackedRecord payload;

	internal bool HasPayload()
	{
		return hasPayload;
	}

	internal void SetHasPayload(bool value)
	{
		hasPayload = value;
	}

	internal PackedRecord GetPayload()
	{
		return payload;
	}

	internal void SetPayload(PackedRecord value)
	{
		// Keeps the flag in step with the value, so passing null clears it.
		hasPayload = value != null;
		payload = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		// The flag has to be set with SetHasPayload before reading; while it is false, nothing is
		// read and the payload stays as it was.
		if (hasPayload)
		{
			SetPayload(new PackedRecord());
			GetPayload().Read(reader);
		}
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		// While the flag is true, the payload has to be non-null here.
		if (hasPayload)
		{
			GetPayload().Write(writer);
		}
	}
}
