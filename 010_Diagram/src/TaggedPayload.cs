/*
 * Record of a type byte and an int payload: SerializeBytes writes the type at offset 0 and the
 * payload's four BitConverter bytes at offsets 1 to 4.
 */
using System;
using Aspose.Diagram;

internal sealed class TaggedPayload : RecordBase
{
	// FieldOfs
	private int recordType;
	private int payload;
	
	// Constructors
	public TaggedPayload(int length) : base(5) { this.recordType = length; }
	
	// Functions
	public int GetPayload()
	{
		return payload;
	}
	
	public void SetPayload(int value)
	{
		payload = value;
	}
	
	public override string FormatText(params string[] a)
	{
		return string.Format(StringTable.GetString2(-231421945), (object[]) a);
	}
	
	public override byte[] SerializeBytes()
	{
		byte[] buffer = new byte[this.GetLength()];
		// The constructor argument becomes the type and is truncated to its low byte, so 300
		// becomes 44.
		buffer[0] = (byte) this.recordType;
		System.Array.Copy(System.BitConverter.GetBytes(payload), 0, buffer, 1, 4);
		return buffer;
	}
}
