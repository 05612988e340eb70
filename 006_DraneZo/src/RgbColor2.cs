/// <summary>
/// Holds one RGB color as three bytes, built either from explicit components or from a palette
/// index, and exposes it as a single formatted property entry.
/// </summary>
internal sealed class RgbColor2 : IGlyphTables, INameProvider
{
	private byte red;

	private byte green;

	private byte blue;

	/// <summary>
	/// Indices 1 to 16 map to fixed colors: 9 gives (0, 0, 128) and 16 gives (192, 192, 192). Any
	/// other index matches no case, so all three bytes keep their default of 0, the same as index
	/// 1.
	/// </summary>
	internal RgbColor2(byte colorIndex)
	{
		switch (colorIndex)
		{
		case 1:
			SetComponents(0, 0, 0);
			break;
		case 2:
			SetComponents(0, 0, 255);
			break;
		case 3:
			SetComponents(0, 255, 255);
			break;
		case 4:
			SetComponents(0, 255, 0);
			break;
		case 5:
			SetComponents(255, 0, 255);
			break;
		case 6:
			SetComponents(255, 0, 0);
			break;
		case 7:
			SetComponents(255, 255, 0);
			break;
		case 8:
			SetComponents(255, 255, 255);
			break;
		case 9:
			SetComponents(0, 0, 128);
			break;
		case 10:
			SetComponents(0, 128, 128);
			break;
		case 11:
			SetComponents(0, 128, 0);
			break;
		case 12:
			SetComponents(128, 0, 128);
			break;
		case 13:
			SetComponents(128, 0, 0);
			break;
		case 14:
			SetComponents(128, 128, 0);
			break;
		case 15:
			SetComponents(128, 128, 128);
			break;
		case 16:
			SetComponents(192, 192, 192);
			break;
		}
	}

	internal RgbColor2(byte redValue, byte greenValue, byte blueValue)
	{
		SetComponents(redValue, greenValue, blueValue);
	}

	private void SetComponents(byte redValue, byte greenValue, byte blueValue)
	{
		red = redValue;
		green = greenValue;
		blue = blueValue;
	}

	internal byte GetRed()
	{
		return red;
	}

	internal void SetRed(byte value)
	{
		red = value;
	}

	internal byte GetGreen()
	{
		return green;
	}

	internal void SetGreen(byte value)
	{
		green = value;
	}

	internal byte GetBlue()
	{
		return blue;
	}

	internal void SetBlue(byte value)
	{
		blue = value;
	}

	/// <summary>
	/// Formats red, green and blue, in that order, with the decoded format string.
	/// </summary>
	public string __nb2dfcad3ec918b60dc5f01c8()
	{
		return string.Format(StringDecoder2.GetString(1580718446), GetRed(), GetGreen(), GetBlue());
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[1]
		{
			new PropertyEntry2(StringDecoder2.GetString(1580719538), __nb2dfcad3ec918b60dc5f01c8())
		};
	}

	/// <summary>
	/// Returns an empty array every time.
	/// </summary>
	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}
}
