/// <summary>
/// Color table keyed by consecutive integer indices, with each value packing red in the low byte,
/// green in the next and blue in the third. The constructor can lay down 14 base entries first,
/// then adds either a built-in list of 56 or the caller's values. SetPalette overwrites or extends
/// entries, and GetColor reads them with wraparound.
/// </summary>
internal sealed class PaletteColors
{
	private System.Collections.SortedList colors;

	internal PaletteColors(System.Collections.SortedList source, bool includeBase)
	{
		colors = new System.Collections.SortedList();
		// g is the next free key, so with includeBase the entries added after the base block start
		// at key 14.
		int g = 0;
		if (includeBase)
		{
			colors[g++] = 255;
			colors[g++] = 65280;
			colors[g++] = 16711680;
			colors[g++] = 65535;
			colors[g++] = 16711935;
			colors[g++] = 16776960;
			colors[g++] = 128;
			colors[g++] = 32768;
			colors[g++] = 8388608;
			colors[g++] = 32896;
			colors[g++] = 8388736;
			colors[g++] = 8421376;
			colors[g++] = 12632256;
			colors[g++] = 8421504;
		}
		if (source == null || source.Count == 0)
		{
			colors[g++] = 16751001;
			colors[g++] = 6697881;
			colors[g++] = 13434879;
			colors[g++] = 16777164;
			colors[g++] = 6684774;
			colors[g++] = 8421631;
			colors[g++] = 13395456;
			colors[g++] = 16764108;
			colors[g++] = 8388608;
			colors[g++] = 16711935;
			colors[g++] = 65535;
			colors[g++] = 16776960;
			colors[g++] = 8388736;
			colors[g++] = 128;
			colors[g++] = 8421376;
			colors[g++] = 16711680;
			colors[g++] = 16763904;
			colors[g++] = 16777164;
			colors[g++] = 13434828;
			colors[g++] = 10092543;
			colors[g++] = 16764057;
			colors[g++] = 13408767;
			colors[g++] = 16751052;
			colors[g++] = 10079487;
			colors[g++] = 16737843;
			colors[g++] = 13421619;
			colors[g++] = 52377;
			colors[g++] = 52479;
			colors[g++] = 39423;
			colors[g++] = 26367;
			colors[g++] = 10053222;
			colors[g++] = 9868950;
			colors[g++] = 6697728;
			colors[g++] = 6723891;
			colors[g++] = 13056;
			colors[g++] = 13107;
			colors[g++] = 13209;
			colors[g++] = 6697881;
			colors[g++] = 10040115;
			colors[g++] = 3355443;
			colors[g++] = 0;
			colors[g++] = 16777215;
			colors[g++] = 255;
			colors[g++] = 65280;
			colors[g++] = 16711680;
			colors[g++] = 65535;
			colors[g++] = 16711935;
			colors[g++] = 16776960;
			colors[g++] = 128;
			colors[g++] = 32768;
			colors[g++] = 8388608;
			colors[g++] = 32896;
			colors[g++] = 8388736;
			colors[g++] = 8421376;
			colors[g++] = 12632256;
			colors[g++] = 8421504;
		}
		else
		{
			// source is read by key i rather than by position, so it is expected to be keyed from
			// 0 to Count-1.
			for (int i = 0; i < source.Count; i++)
			{
				colors[g++] = source[i];
			}
		}
	}

	internal System.Drawing.Color GetColor(int index)
	{
		// The index wraps by table size: with 70 entries, index 72 reads key 2. After construction
		// Count is at least 1, so the modulo never divides by zero.
		int num = (int)colors[index % colors.Count];
		int red = num & 0xFF;
		int green = (num & 0xFF00) >> 8;
		int blue = (num & 0xFF0000) >> 16;
		return System.Drawing.Color.FromArgb(red, green, blue);
	}

	private void SetColorValue(int value, int index)
	{
		colors[index] = value;
	}

	internal void SetPalette(System.Drawing.Color[] palette, bool skipBase)
	{
		if (palette == null || palette.Length == 0)
		{
			return;
		}
		int num = 0;
		if (skipBase)
		{
			// skipBase starts writing at key 14 and leaves keys 0 to 13 untouched. Keys past the
			// current end are added, which enlarges the table.
			num = 14;
		}
		for (int i = 0; i < palette.Length; i++)
		{
			// Same packing GetColor undoes: R 0x11, G 0x22, B 0x33 becomes 0x332211.
			int value = palette[i].R + (palette[i].G << 8) + (palette[i].B << 16);
			SetColorValue(value, num);
			num++;
		}
	}
}
