using System;
using System.Collections;
using System.Drawing;

/// <summary>
/// Indexed table of colors stored as RGB integers.
/// </summary>
internal sealed class ColorPalette
{
	/// <summary>
	/// Colors are stored as integers with red in the low byte, green in the middle byte and blue in
	/// the high byte; for example 255 is red and 16711680 is blue.
	/// </summary>
	private SortedList _colorTable;	// table: ColorIndex-Color
	private Color[] _sortedArray;

	internal ColorPalette()
	{
		_colorTable = new SortedList();

		//------------------------------------------------------------------
		// Assign base color: 0 ~ 7
		//------------------------------------------------------------------
		_colorTable[0] = 0;			// Black
		_colorTable[1] = 16777215;	// White
		_colorTable[2] = 255;		// Red
		_colorTable[3] = 65280;		// Green
		_colorTable[4] = 16711680;	// Blue
		_colorTable[5] = 65535;		// Yellow
		_colorTable[6] = 16711935;	// Magenta
		_colorTable[7] = 16776960;	// Cyan

		//------------------------------------------------------------------
		// Assign base color: 8 ~ 15
		//------------------------------------------------------------------
		_colorTable[8] = 0;			// Black
		_colorTable[9] = 16777215;	// White
		_colorTable[10] = 255;		// Red
		_colorTable[11] = 65280;		// Green
		_colorTable[12] = 16711680;	// Blue
		_colorTable[13] = 65535;		// Yellow
		_colorTable[14] = 16711935;	// Magenta
		_colorTable[15] = 16776960;	// Cyan

		//------------------------------------------------------------------
		// Assign colors: 16 ~ 31
		//------------------------------------------------------------------
		_colorTable[16] = 128;
		_colorTable[17] = 32768;
		_colorTable[18] = 8388608;
		_colorTable[19] = 32896;
		_colorTable[20] = 8388736;
		_colorTable[21] = 8421376;
		_colorTable[22] = 12632256;
		_colorTable[23] = 8421504;

		_colorTable[24] = 16751001;
		_colorTable[25] = 6697881;
		_colorTable[26] = 13434879;
		_colorTable[27] = 16777164;
		_colorTable[28] = 6684774;
		_colorTable[29] = 8421631;
		_colorTable[30] = 13395456;
		_colorTable[31] = 16764108;

		//------------------------------------------------------------------
		// Assign colors: 32 ~ 47
		//------------------------------------------------------------------
		_colorTable[32] = 8388608;
		_colorTable[33] = 16711935;
		_colorTable[34] = 65535;
		_colorTable[35] = 16776960;
		_colorTable[36] = 8388736;
		_colorTable[37] = 128;
		_colorTable[38] = 8421376;
		_colorTable[39] = 16711680;
		_colorTable[40] = 16763904;
		_colorTable[41] = 16777164;
		_colorTable[42] = 13434828;
		_colorTable[43] = 10092543;
		_colorTable[44] = 16764057;
		_colorTable[45] = 13408767;
		_colorTable[46] = 16751052;
		_colorTable[47] = 10079487;

		//------------------------------------------------------------------
		// Assign colors: 48 ~ 63
		//------------------------------------------------------------------
		_colorTable[48] = 16737843;
		_colorTable[49] = 13421619;
		_colorTable[50] = 52377;
		_colorTable[51] = 52479;
		_colorTable[52] = 39423;
		_colorTable[53] = 26367;
		_colorTable[54] = 10053222;
		_colorTable[55] = 9868950;
		_colorTable[56] = 6697728;
		_colorTable[57] = 6723891;
		_colorTable[58] = 13056;
		_colorTable[59] = 13107;
		_colorTable[60] = 13209;
		_colorTable[61] = 6697881;
		_colorTable[62] = 10040115;
		_colorTable[63] = 3355443;
	}

	/// <summary>
	/// Gets the original color table.
	/// </summary>
	internal SortedList Table
	{
		get { return _colorTable; }
	}

	/// <summary>
	/// Gets the color index in the table by the specified color.
	/// </summary>
	/// <param name="icolor">Specifies the color.</param>
	/// <returns>Returns the color index in the table.</returns>
	private int GetColorIndex(int icolor)
	{
		int tmp = 0;
		// Indices 63 down to 8 are searched before 0 to 7, so a color found in both ranges gives
		// its higher index; for example white gives 9 and not 1.
		for (int org = 63; org >= 8; org--)
		{
			tmp = (int)_colorTable[org];
			if (icolor == tmp)
				return org;
		}
		for (int org = 0; org < 8; org++)
		{
			tmp = (int)_colorTable[org];
			if (icolor == tmp)
				return org;
		}
		return -1;
	}

	/// <summary>
	/// Assigns the new color to the specified index in the list.
	/// </summary>
	/// <param name="icolor">Specifies the color to be assigned.</param>
	/// <param name="index">Specifies the specified index in the old list.</param>
	internal void SetColor(int icolor, int index)
	{
		_colorTable[index] = icolor;
	}

	/// <summary>
	/// Gets a new color by the specified index in the list.
	/// </summary>
	/// <param name="index">Specifies the index to get the color.</param>
	/// <returns>Returns the color.</returns>
	internal Color GetColor(int index)
	{
		// An index with no entry gives a null value, and unboxing it throws
		// NullReferenceException.
		int icolor = (int)_colorTable[index];
		int red = icolor & 0xff;
		int green = (icolor & 0xff00) >> 8;
		int blue = (icolor & 0xff0000) >> 16;
		return Color.FromArgb(red, green, blue);
	}

	/// <summary>
	/// Gets the closest color index from the table.
	/// </summary>
	/// <param name="icolor">Specifies the specified color.</param>
	/// <returns>Returns the closest color index.</returns>
	internal int FindNearest(int icolor)
	{
		int tmpColor;
		int distan;
		int red = icolor & 0xff;
		int green = (icolor & 0xff00) >> 8;
		int blue = (icolor & 0xff0000) >> 16;
		int red1, green1, blue1;
		int result = -1;
		// Starts at int.MaxValue so the first entry always becomes the best; the result is -1 only
		// when the table is empty.
		int minValue = int.MaxValue;
		distan = 0;
		// The distance is the squared RGB distance, so no square root is needed to compare.
		// Indices 8 to 63 are checked first and the comparison is strict, so on a tie the earlier
		// match is kept; for example pure black gives 8 and not 0.
		for (int i = 8; i <= 63; i++)
		{
			tmpColor = (int)_colorTable[i];
			red1 = tmpColor & 0xff;
			green1 = (tmpColor & 0xff00) >> 8;
			blue1 = (tmpColor & 0xff0000) >> 16;
			distan = (red - red1) * (red - red1) + (blue - blue1) * (blue - blue1) + (green - green1) * (green - green1);
			if (minValue > distan)
			{
				minValue = distan;
				result = i;
			}
		}
		for (int i = 0; i < 8; i++)
		{
			tmpColor = (int)_colorTable[i];
			red1 = tmpColor & 0xff;
			green1 = (tmpColor & 0xff00) >> 8;
			blue1 = (tmpColor & 0xff0000) >> 16;
			distan = (red - red1) * (red - red1) + (blue - blue1) * (blue - blue1) + (green - green1) * (green - green1);
			if (minValue > distan)
			{
				minValue = distan;
				result = i;
			}
		}

		// Returns the closest color index
		return result;
	}

	/// <summary>
	/// Translates from user-defined color to .NET color.
	/// </summary>
	/// <param name="icolor">Specifies user-defined color.</param>
	/// <returns>Returns the user-defined color.</returns>
	private Color ToColor(int icolor)
	{
		int red = icolor & 0xff;
		int green = (icolor & 0xff00) >> 8;
		int blue = (icolor & 0xff0000) >> 16;
		return Color.FromArgb(red, green, blue);
	}

	/// <summary>
	/// Translates from system-defined color to .NET color.
	/// </summary>
	/// <param name="icolor">Specifies system-defined color.</param>
	/// <returns>Returns the system-defined color.</returns>
	internal Color ResolveColor(int icolor)
	{
		switch (icolor)
		{
			// Index 80 is a fixed light yellow outside the table; the listed special indices give
			// Color.Empty.
			case 80:
				return Color.FromArgb(255, 255, 225);
			case 64:
			case 65:
			case 67:
			case 77:
			case 78:
			case 79:
			case 81:
			case 32767:
				return Color.Empty;
		}

		// icolor equal to Count, or any index missing from the table, still reaches the lookup; a
		// negative index also gets past this check.
		if (icolor > _colorTable.Count)
			return Color.Empty;

		int color = (int)_colorTable[icolor];
		return this.ToColor(color);
	}
}
