/*
 * Record that serializes as marker byte 123, then its code, then the constant 16568, each written
 * with BitConverter.
 */
using System;

internal sealed class ObjectHeaderBlock : RecordBase
{
	public ObjectHeaderBlock() : base(0, 4)
	{
	}

	public override string FormatText(params string[] values)
	{
		return string.Format(StringTable.GetString2(-231392000), StringTable.GetString2(-231448210));
	}

	/// <summary>
	/// Writes nine bytes, so GetLength must return at least 9.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[this.GetLength()];
		array[0] = 123;
		Array.Copy(BitConverter.GetBytes(this.GetCode()), 0, array, 1, 4);
		Array.Copy(BitConverter.GetBytes(16568), 0, array, 5, 4);
		return array;
	}
}
