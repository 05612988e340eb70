/*
 * Reads and writes a fixed four-byte record body one byte at a time and formats those bytes as
 * text. ReadFields and WriteFields use the same byte order, so the four values written come back
 * in the same fields when read.
 */
using System.IO;

internal sealed class FontRecord2 : RecordBase
{
	private byte firstValue;

	private byte secondValue;

	private byte thirdValue;

	private byte fourthValue;

	internal byte GetFirstValue()
	{
		return firstValue;
	}

	internal void SetFirstValue(byte value)
	{
		firstValue = value;
	}

	internal byte GetSecondValue()
	{
		return secondValue;
	}

	internal void SetSecondValue(byte value)
	{
		secondValue = value;
	}

	internal byte GetThirdValue()
	{
		return thirdValue;
	}

	internal void SetThirdValue(byte value)
	{
		thirdValue = value;
	}

	internal byte GetFourthValue()
	{
		return fourthValue;
	}

	internal void SetFourthValue(byte value)
	{
		fourthValue = value;
	}

	/// <summary>
	/// Each ReadByte throws EndOfStreamException if the stream ends early, leaving the fields set
	/// before that point already changed.
	/// </summary>
	protected override void ReadFields(BinaryReader reader)
	{
		SetFirstValue(reader.ReadByte());
		SetSecondValue(reader.ReadByte());
		SetThirdValue(reader.ReadByte());
		SetFourthValue(reader.ReadByte());
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		writer.Write(GetFirstValue());
		writer.Write(GetSecondValue());
		writer.Write(GetThirdValue());
		writer.Write(GetFourthValue());
	}

	/// <summary>
	/// The short form passes only the first three values to its format string; the long form passes
	/// all four.
	/// </summary>
	internal string ToText(bool shortForm)
	{
		if (shortForm)
		{
			return string.Format(StringTable5.Lookup(-844728243), GetFirstValue(), GetSecondValue(), GetThirdValue());
		}
		return string.Format(StringTable5.Lookup(-843757722), GetFirstValue(), GetSecondValue(), GetThirdValue(), GetFourthValue());
	}
}
