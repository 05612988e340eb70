/*
 * Record holding a Guid, either read from a byte buffer or given directly. Its text form is the
 * Guid between two fixed strings.
 */
using System;

internal sealed class GuidValue : RecordBase
{
	private Guid value;

    /// <summary>
    /// The Guid is read starting one byte past offset, which skips the leading type byte.
    /// </summary>
    public GuidValue(byte[] data, int offset)
        : base(0x11)
    {
        value = new Guid(BinaryConverter.ReadGuid(data, offset + 1));
    }

	public GuidValue(Guid g) : base(0x11)
	{
		value = g;
	}

	public override string FormatText(params string[] prefixes)
	{
		return StringTable.GetString2(-231468006) + value.ToString() + StringTable.GetString2(-231468014);
	}

	/// <summary>
	/// GetLength must be at least 17, one type byte plus the 16 Guid bytes, or Array.Copy throws.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		// Type, GUID(16)
		byte[] data = new byte[GetLength()];
		data[0] = 0x5f;

		byte[] guid = value.ToByteArray();
		Array.Copy(guid, 0, data, 1, guid.Length);

		return data;
	}
}
