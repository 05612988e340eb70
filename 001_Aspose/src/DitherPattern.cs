/*
 * Turns a hatch brush into an 8×8, 1-bit, two-colour image. The static table supplies eight row
 * bytes per hatch style, and the brush supplies background and foreground as palette entries 0 and
 * 1. A per-pixel alpha array is built only when either colour is not fully opaque.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class DitherPattern : Drawable
{
	private readonly HatchBrushWrapper brush;

	/// <summary>
	/// Loaded once for the type; InitPattern reads 8 consecutive bytes at offset style×8, so the
	/// table must cover every style it is given.
	/// </summary>
	private static readonly byte[] patternData;

	internal DitherPattern(HatchBrushWrapper c)
	{
		brush = c;
		InitPattern();
	}

	static DitherPattern()
	{
		patternData = ResourceLoader3.ReadStreamBytes();
	}

	private void InitPattern()
	{
		aero = new byte[8];
		Array.Copy(patternData, (int)brush.GetHatchStyle() * 8, aero, 0, 8);
		palette = new Color[2];
		palette[0] = brush.GetBackgroundColor();
		palette[1] = brush.GetForegroundColor();
		if (IsIndexed())
		{
			alphaData = new byte[64];
			for (int i = 0; i < 8; i = checked(i + 1))
			{
				for (int j = 0; j < 8; j = checked(j + 1))
				{
					// Bit 7 of a row byte is the leftmost pixel: a row byte of 0x80 gives
					// foreground at column 0 and background in columns 1–7.
					int colorIndex = (((aero[i] & (128 >> j)) > 0) ? 1 : 0);
					alphaData[checked(j + i * 8)] = palette[colorIndex].A;
				}
			}
		}
		else
		{
			// Fully opaque colours need no alpha plane, so an empty array is kept instead of null.
			alphaData = new byte[0];
		}
	}

	internal override Image GetImage()
	{
		return null;
	}

	internal override int GetWidth()
	{
		return 8;
	}

	internal override int GetHeight()
	{
		return 8;
	}

	internal override int BitsPerPixel => 1;

	internal override ColorSpace2 GetFormat()
	{
		return ColorSpace2.best();
	}

	internal override bool IsIndexed()
	{
		// True when either colour has alpha below 255.
		if (brush.GetBackgroundColor().A >= byte.MaxValue)
		{
			return brush.GetForegroundColor().A < byte.MaxValue;
		}
		return true;
	}

	internal override bool HasAlpha()
	{
		return !IsIndexed();
	}
}
