/*
 * An abstract script step with two integer stamps. ResetValues reads CreatedAt and then
 * LastUpdated from BinaryReader2, and ToString appends both after labels from StringDecoder2.
 */
using System;

internal abstract class TimestampedRecord : ScriptStep
{
	public int LastUpdated;
	public int CreatedAt;

	public virtual void ResetValues()
	{
		// The read order must match the stream: CreatedAt comes first.
		CreatedAt = BinaryReader2.ReadInt32();
		LastUpdated = BinaryReader2.ReadInt32();
	}

	public override string ToString()
	{
        String text = base.ToString() + StringDecoder2.GetString(1580210551) + CreatedAt + StringDecoder2.GetString(1580704052) + LastUpdated;
		return text;
	}
}
