using System.IO;

internal sealed class PaddedShortRecord : RecordBase
{
	private short dictionaryLimit;

	internal short GetValue()
	{
		return dictionaryLimit;
	}

	internal void SetValue(short value)
	{
		dictionaryLimit = value;
	}

	/// <summary>
	/// The record is a 16-bit value plus six padding bytes, eight bytes in all. The write side
	/// mirrors this so the size stays fixed.
	/// </summary>
	protected override void ReadContent(BinaryReader reader)
	{
		SetValue(reader.ReadInt16());
		reader.ReadBytes(6);
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		writer.Write(GetValue());
		writer.Write(new byte[6]);
	}
}
