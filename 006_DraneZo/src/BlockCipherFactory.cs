/*
 * Builds a ContentBuilder from one of six static byte tables chosen by a quality level. The
 * builder gets height 16, depth 16, the copied table as its pixels, and an optional color.
 */
using System;

internal sealed class BlockCipherFactory
{
	public static readonly byte[] KeyTable1;

	public static readonly byte[] KeyTable2;

	public static readonly byte[] KeyTable3;

	public static readonly byte[] KeyTable4;

	public static readonly byte[] KeyTable5;

	public static readonly byte[] KeyTable6;

	public static ContentBuilder Create(int quality)
	{
		return Build(quality, null);
	}

	public static ContentBuilder Create(int quality, ColorValue8 color)
	{
		return Build(quality, color);
	}

	private static ContentBuilder Build(int quality, ColorValue8 color)
	{
		byte[] array = null;
		// Quality 1 or below picks KeyTable1, 2 to 5 pick their own table, and 6 or above all
		// reach KeyTable6.
		array = ((quality <= 1) ? KeyTable1 : ((quality == 2) ? KeyTable2 : ((quality == 3) ? KeyTable3 : ((quality == 4) ? KeyTable4 : ((quality == 5) ? KeyTable5 : ((quality < 6) ? array : KeyTable6))))));
		// The builder receives a private copy, so writes to its pixels leave the shared static
		// table unchanged.
		byte[] array2 = new byte[array.Length];
		Array.Copy(array, 0, array2, 0, array.Length);
		ContentBuilder builder = new ContentBuilder(quality);
		builder.SetHeight(16);
		builder.SetDepth(16);
		builder.SetPixels(array2);
		builder.SetStyle(color);
		return builder;
	}
}
