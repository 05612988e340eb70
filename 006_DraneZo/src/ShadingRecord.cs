/*
 * Stores a single code byte, read and written as one byte. BuildPaletteMap turns the code into a
 * FontRecord2. Depending on the code, it sets the first, second and third values each to 255, 128
 * or 192, or sets only the fourth value to 255. Codes 1 and 17 to 255 match no case, so every
 * value keeps the FontRecord2 default.
 */
using System.IO;

internal sealed class ShadingRecord : RecordBase
{
	private byte value;

	internal byte GetValue()
	{
		return value;
	}

	internal void SetValue(byte value)
	{
		this.value = value;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		SetValue(reader.ReadByte());
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		writer.Write(GetValue());
	}

	internal FontRecord2 BuildPaletteMap()
	{
		FontRecord2 result = new FontRecord2();
		switch (GetValue())
		{
		// Code 0 is the only case that sets the fourth value. Codes 2 to 8 use 255, codes 9 to 15
		// use 128, and code 16 sets all three values to 192.
		case 0:
			result.SetFourthValue(byte.MaxValue);
			break;
		case 2:
			result.SetThirdValue(byte.MaxValue);
			break;
		case 3:
			result.SetThirdValue(byte.MaxValue);
			result.SetSecondValue(byte.MaxValue);
			break;
		case 4:
			result.SetSecondValue(byte.MaxValue);
			break;
		case 5:
			result.SetFirstValue(byte.MaxValue);
			result.SetThirdValue(byte.MaxValue);
			break;
		case 6:
			result.SetFirstValue(byte.MaxValue);
			break;
		case 7:
			result.SetFirstValue(byte.MaxValue);
			result.SetSecondValue(byte.MaxValue);
			break;
		case 8:
			result.SetFirstValue(byte.MaxValue);
			result.SetSecondValue(byte.MaxValue);
			result.SetThirdValue(byte.MaxValue);
			break;
		case 9:
			result.SetThirdValue(128);
			break;
		case 10:
			result.SetSecondValue(128);
			result.SetThirdValue(128);
			break;
		case 11:
			result.SetSecondValue(128);
			break;
		case 12:
			result.SetFirstValue(128);
			result.SetThirdValue(128);
			break;
		case 13:
			result.SetFirstValue(128);
			break;
		case 14:
			result.SetFirstValue(128);
			result.SetSecondValue(128);
			break;
		case 15:
			result.SetFirstValue(128);
			result.SetSecondValue(128);
			result.SetThirdValue(128);
			break;
		case 16:
			result.SetFirstValue(192);
			result.SetSecondValue(192);
			result.SetThirdValue(192);
			break;
		}
		return result;
	}
}
