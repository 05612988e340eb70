/*
 * Builds a 256-entry byte table by applying scale·x^gamma+offset to each input level normalized to
 * 0..1. The table is rebuilt on every call to __naffaacc799fe359989af68a1.
 */
using System;

internal sealed class GammaTable : IBytesHolder
{
	public float Gamma;

	public byte[] LookupTable;

	public float Scale;

	public float Offset;

	public GammaTable(float scale, float gamma, float offset)
	{
		Scale = scale;
		Gamma = gamma;
		Offset = offset;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public byte[] __naffaacc799fe359989af68a1()
	{
		BuildTable();
		return LookupTable;
	}

	private void BuildTable()
	{
		LookupTable = new byte[256];
		for (int i = 0; i <= 255; i++)
		{
			// For example, with scale 1, gamma 2.2, offset 0 and i 128: 128/255≈0.502, raised to
			// 2.2 gives ≈0.2195, times 255 gives ≈55.98, which rounds to 56. Values outside 0..255
			// are clamped below.
			int value = (int)Math.Round(255.0 * ((double)Scale * Math.Pow((double)(i / 255f), Gamma) + (double)Offset));
			if (value > 255)
			{
				value = 255;
			}
			else if (value < 0)
			{
				value = 0;
			}
			LookupTable[i] = (byte)value;
		}
	}
}
