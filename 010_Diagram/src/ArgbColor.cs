/*
 * Stores a colour as one packed 32-bit int with alpha in the top byte, then red, green and blue,
 * and exposes named constants, channel accessors, alpha blending and value equality. The
 * constructors lead to either the raw-int form or the four-channel form, which masks each channel
 * to 0–255 and shifts it into place; the accessors reverse those shifts. Equals, ==, != and
 * GetHashCode all compare only the packed int, so two instances with identical channels are
 * interchangeable, including constants that share a value. Conversion to and from
 * System.Drawing.Color is handed to ColorConverter.
 */
using System;
using System.Drawing;

/// <summary>
/// RGB values, equality, inequality, and addition operators.
/// </summary>
internal sealed class ArgbColor
{
	#region Common Colours

	/// <summary>
	/// Every constant here except TransparentWhite and Empty is fully opaque (alpha 255). Some
	/// pairs share a value, such as Aqua and Cyan or Fuchsia and Magenta, so they compare equal and
	/// hash the same.
	/// </summary>
	public static readonly ArgbColor AliceBlue = new ArgbColor(255, 240, 248, 255);
	public static readonly ArgbColor AntiqueWhite = new ArgbColor(255, 250, 235, 215);
	public static readonly ArgbColor Aqua = new ArgbColor(255, 0, 255, 255);
	public static readonly ArgbColor Aquamarine = new ArgbColor(255, 127, 255, 212);
	public static readonly ArgbColor Azure = new ArgbColor(255, 240, 255, 255);
	public static readonly ArgbColor Beige = new ArgbColor(255, 245, 245, 220);
	public static readonly ArgbColor Bisque = new ArgbColor(255, 255, 228, 196);
	public static readonly ArgbColor Black = new ArgbColor(255, 0, 0, 0);
	public static readonly ArgbColor BlanchedAlmond = new ArgbColor(255, 255, 235, 205);
	public static readonly ArgbColor Blue = new ArgbColor(255, 0, 0, 255);
	public static readonly ArgbColor BlueViolet = new ArgbColor(255, 138, 43, 226);
	public static readonly ArgbColor Brown = new ArgbColor(255, 165, 42, 42);
	public static readonly ArgbColor BurlyWood = new ArgbColor(255, 222, 184, 135);
	public static readonly ArgbColor CadetBlue = new ArgbColor(255, 95, 158, 160);
	public static readonly ArgbColor Chartreuse = new ArgbColor(255, 127, 255, 0);
	public static readonly ArgbColor Chocolate = new ArgbColor(255, 210, 105, 30);
	public static readonly ArgbColor Coral = new ArgbColor(255, 255, 127, 80);
	public static readonly ArgbColor CornflowerBlue = new ArgbColor(255, 100, 149, 237);
	public static readonly ArgbColor Cornsilk = new ArgbColor(255, 255, 248, 220);
	public static readonly ArgbColor Crimson = new ArgbColor(255, 220, 20, 60);
	public static readonly ArgbColor Cyan = new ArgbColor(255, 0, 255, 255);
	public static readonly ArgbColor DarkBlue = new ArgbColor(255, 0, 0, 139);
	public static readonly ArgbColor DarkCyan = new ArgbColor(255, 0, 139, 139);
	public static readonly ArgbColor DarkGoldenrod = new ArgbColor(255, 184, 134, 11);
	public static readonly ArgbColor DarkGray = new ArgbColor(255, 169, 169, 169);
	public static readonly ArgbColor DarkGreen = new ArgbColor(255, 0, 100, 0);
	public static readonly ArgbColor DarkKhaki = new ArgbColor(255, 189, 183, 107);
	public static readonly ArgbColor DarkMagenta = new ArgbColor(255, 139, 0, 139);
	public static readonly ArgbColor DarkOliveGreen = new ArgbColor(255, 85, 107, 47);
	public static readonly ArgbColor DarkOrange = new ArgbColor(255, 255, 140, 0);
	public static readonly ArgbColor DarkOrchid = new ArgbColor(255, 153, 50, 204);
	public static readonly ArgbColor DarkRed = new ArgbColor(255, 139, 0, 0);
	public static readonly ArgbColor DarkSalmon = new ArgbColor(255, 233, 150, 122);
	public static readonly ArgbColor DarkSeaGreen = new ArgbColor(255, 143, 188, 139);
	public static readonly ArgbColor DarkSlateBlue = new ArgbColor(255, 72, 61, 139);
	public static readonly ArgbColor DarkSlateGray = new ArgbColor(255, 47, 79, 79);
	public static readonly ArgbColor DarkTurquoise = new ArgbColor(255, 0, 206, 209);
	public static readonly ArgbColor DarkViolet = new ArgbColor(255, 148, 0, 211);
	public static readonly ArgbColor DimGray = new ArgbColor(255, 105, 105, 105);
	public static readonly ArgbColor DeepPink = new ArgbColor(255, 255, 20, 147);
	public static readonly ArgbColor DeepSkyBlue = new ArgbColor(255, 0, 191, 255);
	public static readonly ArgbColor DodgerBlue = new ArgbColor(255, 30, 144, 255);
	public static readonly ArgbColor Firebrick = new ArgbColor(255, 178, 34, 34);
	public static readonly ArgbColor FloralWhite = new ArgbColor(255, 255, 250, 240);
	public static readonly ArgbColor ForestGreen = new ArgbColor(255, 34, 139, 34);
	public static readonly ArgbColor Fuchsia = new ArgbColor(255, 255, 0, 255);
	public static readonly ArgbColor Gainsboro = new ArgbColor(255, 220, 220, 220);
	public static readonly ArgbColor GhostWhite = new ArgbColor(255, 248, 248, 255);
	public static readonly ArgbColor Gold = new ArgbColor(255, 255, 215, 0);
	public static readonly ArgbColor Goldenrod = new ArgbColor(255, 218, 165, 32);
	public static readonly ArgbColor Gray = new ArgbColor(255, 128, 128, 128);
	public static readonly ArgbColor Green = new ArgbColor(255, 0, 128, 0);
	public static readonly ArgbColor GreenYellow = new ArgbColor(255, 173, 255, 47);
	public static readonly ArgbColor Honeydew = new ArgbColor(255, 240, 255, 240);
	public static readonly ArgbColor HotPink = new ArgbColor(255, 255, 105, 180);
	public static readonly ArgbColor IndianRed = new ArgbColor(255, 205, 92, 92);
	public static readonly ArgbColor Indigo = new ArgbColor(255, 75, 0, 130);
	public static readonly ArgbColor Ivory = new ArgbColor(255, 255, 255, 240);
	public static readonly ArgbColor Khaki = new ArgbColor(255, 240, 230, 140);
	public static readonly ArgbColor Lavender = new ArgbColor(255, 230, 230, 250);
	public static readonly ArgbColor LavenderBlush = new ArgbColor(255, 255, 240, 245);
	public static readonly ArgbColor LawnGreen = new ArgbColor(255, 124, 252, 0);
	public static readonly ArgbColor LemonChiffon = new ArgbColor(255, 255, 250, 205);
	public static readonly ArgbColor LightBlue = new ArgbColor(255, 173, 216, 230);
	public static readonly ArgbColor LightCoral = new ArgbColor(255, 240, 128, 128);
	public static readonly ArgbColor LightCyan = new ArgbColor(255, 224, 255, 255);
	public static readonly ArgbColor LightGoldenrodYellow = new ArgbColor(255, 250, 250, 210);
	public static readonly ArgbColor LightGray = new ArgbColor(255, 211, 211, 211);
	public static readonly ArgbColor LightGreen = new ArgbColor(255, 144, 238, 144);
	public static readonly ArgbColor LightPink = new ArgbColor(255, 255, 182, 193);
	public static readonly ArgbColor LightSalmon = new ArgbColor(255, 255, 160, 122);
	public static readonly ArgbColor LightSeaGreen = new ArgbColor(255, 32, 178, 170);
	public static readonly ArgbColor LightSkyBlue = new ArgbColor(255, 135, 206, 250);
	public static readonly ArgbColor LightSlateGray = new ArgbColor(255, 119, 136, 153);
	public static readonly ArgbColor LightSteelBlue = new ArgbColor(255, 176, 196, 222);
	public static readonly ArgbColor LightYellow = new ArgbColor(255, 255, 255, 224);
	public static readonly ArgbColor Lime = new ArgbColor(255, 0, 255, 0);
	public static readonly ArgbColor LimeGreen = new ArgbColor(255, 50, 205, 50);
	public static readonly ArgbColor Linen = new ArgbColor(255, 250, 240, 230);
	public static readonly ArgbColor Magenta = new ArgbColor(255, 255, 0, 255);
	public static readonly ArgbColor Maroon = new ArgbColor(255, 128, 0, 0);
	public static readonly ArgbColor MediumAquamarine = new ArgbColor(255, 102, 205, 170);
	public static readonly ArgbColor MediumBlue = new ArgbColor(255, 0, 0, 205);
	public static readonly ArgbColor MediumOrchid = new ArgbColor(255, 186, 85, 211);
	public static readonly ArgbColor MediumPurple = new ArgbColor(255, 147, 112, 219);
	public static readonly ArgbColor MediumSeaGreen = new ArgbColor(255, 60, 179, 113);
	public static readonly ArgbColor MediumSlateBlue = new ArgbColor(255, 123, 104, 238);
	public static readonly ArgbColor MediumSpringGreen = new ArgbColor(255, 0, 250, 154);
	public static readonly ArgbColor MediumTurquoise = new ArgbColor(255, 72, 209, 204);
	public static readonly ArgbColor MediumVioletRed = new ArgbColor(255, 199, 21, 133);
	public static readonly ArgbColor MidnightBlue = new ArgbColor(255, 25, 25, 112);
	public static readonly ArgbColor MintCream = new ArgbColor(255, 245, 255, 250);
	public static readonly ArgbColor MistyRose = new ArgbColor(255, 255, 228, 225);
	public static readonly ArgbColor Moccasin = new ArgbColor(255, 255, 228, 181);
	public static readonly ArgbColor NavajoWhite = new ArgbColor(255, 255, 222, 173);
	public static readonly ArgbColor Navy = new ArgbColor(255, 0, 0, 128);
	public static readonly ArgbColor OldLace = new ArgbColor(255, 253, 245, 230);
	public static readonly ArgbColor Olive = new ArgbColor(255, 128, 128, 0);
	public static readonly ArgbColor OliveDrab = new ArgbColor(255, 107, 142, 35);
	public static readonly ArgbColor Orange = new ArgbColor(255, 255, 165, 0);
	public static readonly ArgbColor OrangeRed = new ArgbColor(255, 255, 69, 0);
	public static readonly ArgbColor Orchid = new ArgbColor(255, 218, 112, 214);
	public static readonly ArgbColor PaleGoldenrod = new ArgbColor(255, 238, 232, 170);
	public static readonly ArgbColor PaleGreen = new ArgbColor(255, 152, 251, 152);
	public static readonly ArgbColor PaleTurquoise = new ArgbColor(255, 175, 238, 238);
	public static readonly ArgbColor PaleVioletRed = new ArgbColor(255, 219, 112, 147);
	public static readonly ArgbColor PapayaWhip = new ArgbColor(255, 255, 239, 213);
	public static readonly ArgbColor PeachPuff = new ArgbColor(255, 255, 218, 185);
	public static readonly ArgbColor Peru = new ArgbColor(255, 205, 133, 63);
	public static readonly ArgbColor Pink = new ArgbColor(255, 255, 192, 203);
	public static readonly ArgbColor Plum = new ArgbColor(255, 221, 160, 221);
	public static readonly ArgbColor PowderBlue = new ArgbColor(255, 176, 224, 230);
	public static readonly ArgbColor Purple = new ArgbColor(255, 128, 0, 128);
	public static readonly ArgbColor Red = new ArgbColor(255, 255, 0, 0);
	public static readonly ArgbColor RosyBrown = new ArgbColor(255, 188, 143, 143);
	public static readonly ArgbColor RoyalBlue = new ArgbColor(255, 65, 105, 225);
	public static readonly ArgbColor SaddleBrown = new ArgbColor(255, 139, 69, 19);
	public static readonly ArgbColor Salmon = new ArgbColor(255, 250, 128, 114);
	public static readonly ArgbColor SandyBrown = new ArgbColor(255, 244, 164, 96);
	public static readonly ArgbColor SeaGreen = new ArgbColor(255, 46, 139, 87);
	public static readonly ArgbColor SeaShell = new ArgbColor(255, 255, 245, 238);
	public static readonly ArgbColor Sienna = new ArgbColor(255, 160, 82, 45);
	public static readonly ArgbColor Silver = new ArgbColor(255, 192, 192, 192);
	public static readonly ArgbColor SkyBlue = new ArgbColor(255, 135, 206, 235);
	public static readonly ArgbColor SlateBlue = new ArgbColor(255, 106, 90, 205);
	public static readonly ArgbColor SlateGray = new ArgbColor(255, 112, 128, 144);
	public static readonly ArgbColor Snow = new ArgbColor(255, 255, 250, 250);
	public static readonly ArgbColor SpringGreen = new ArgbColor(255, 0, 255, 127);
	public static readonly ArgbColor SteelBlue = new ArgbColor(255, 70, 130, 180);
	public static readonly ArgbColor Tan = new ArgbColor(255, 210, 180, 140);
	public static readonly ArgbColor Teal = new ArgbColor(255, 0, 128, 128);
	public static readonly ArgbColor Thistle = new ArgbColor(255, 216, 191, 216);
	public static readonly ArgbColor Tomato = new ArgbColor(255, 255, 99, 71);
	/// <summary>
	/// Alpha is 0 but the colour channels are not, so the packed value is non-zero and IsEmpty
	/// returns false for this constant even though it is fully transparent.
	/// </summary>
	public static readonly ArgbColor TransparentWhite = new ArgbColor(0, 255, 255, 255);
	public static readonly ArgbColor Turquoise = new ArgbColor(255, 64, 224, 208);
	public static readonly ArgbColor Violet = new ArgbColor(255, 238, 130, 238);
	public static readonly ArgbColor Wheat = new ArgbColor(255, 245, 222, 179);
	public static readonly ArgbColor White = new ArgbColor(255, 255, 255, 255);
	public static readonly ArgbColor WhiteSmoke = new ArgbColor(255, 245, 245, 245);
	public static readonly ArgbColor Yellow = new ArgbColor(255, 255, 255, 0);
	public static readonly ArgbColor YellowGreen = new ArgbColor(255, 154, 205, 50);
	/// <summary>
	/// All four channels are zero, so this is the packed value 0, the only value for which IsEmpty
	/// returns true.
	/// </summary>
	public static readonly ArgbColor Empty = new ArgbColor(0, 0, 0, 0);

	#endregion Common Colours

	/// <summary>
	/// Packed channels. Any alpha of 128 or more sets bit 31, so this int is negative for such
	/// colours. It is readonly, so an instance never changes after construction and its hash stays
	/// stable.
	/// </summary>
	private readonly int argb;

	/// <summary>
	/// Takes an already packed value as is, with no masking; the accessors still split it into
	/// bytes.
	/// </summary>
	public ArgbColor(int value)
	{
		argb = value;
	}

	/// <summary>
	/// Construct an ArgbColor
	/// </summary>
	public ArgbColor(int alpha, int red, int green, int blue)
	{
		// Each channel is masked to its low 8 bits before shifting, so out-of-range input wraps
		// instead of spilling into a neighbouring byte: red 300 becomes 300 & 0xFF = 44, and -1
		// becomes 255.
		alpha = (alpha & 0xFF) << 24;
		red = (red & 0xFF) << 16;
		green = (green & 0xFF) << 8;
		blue = (blue & 0xFF);

		// OR-ing works because the masked, shifted channels occupy disjoint bytes. Example: (255,
		// 240, 248, 255) packs to 0xFFF0F8FF, which is negative as an int.
		argb = alpha | red | green | blue;
	}

	/// <summary>
	/// Construct an ArgbColor from another
	/// </summary>
	public ArgbColor(int alpha, ArgbColor color)
		: this(alpha, color.Red2(), color.Green2(), color.Blue2()) { }

	/// <summary>
	/// Construct a Colour with ALPHA = 255
	/// </summary>
	public ArgbColor(int red, int green, int blue)
		: this(255, red, green, blue) { }

	/// <summary>
	/// Convert RGB values to a System.Drawing.Color
	/// </summary>
	/// <returns>a Color with the same values as this RGB</returns>
	public Color ToColor()
	{
		return ColorConverter.ToSystemColor(this);
	}

	/// <summary>
	/// Convert a System.Drawing.Color to an RGB
	/// </summary>
	/// <param name="color">the Color to convert</param>
	/// <returns>an RGB with the same values as the given colour</returns>
	public static ArgbColor FromColor(Color color)
	{
		return ColorConverter.ToStoredColor(color);
	}

	/// <summary>
	/// Construct an RGB with ALPHA = 255
	/// </summary>
	public static ArgbColor FromRgb(int red, int green, int blue)
	{
		// Goes through the three-argument constructor, which fixes alpha at 255; the channels are
		// masked as in the four-channel constructor.
		return new ArgbColor(red, green, blue);
	}

	/// <summary>
	/// Construct an ArgbColor
	/// </summary>
	public static ArgbColor FromArgb(int alpha, int red, int green, int blue)
	{
		return new ArgbColor(alpha, red, green, blue);
	}

	/// <summary>
	/// Scale two RGB values and return their sum.  Colours are scaled by the alpha value of the first colour
	/// </summary>
	/// <param name="first">the first colour</param>
	/// <param name="second">the second colour</param>
	/// <returns>the sum of first and second</returns>
	public static ArgbColor Blend(ArgbColor first, ArgbColor second)
	{
		// Only the first colour's alpha is used as the weight; the second colour's alpha is
		// ignored. Alpha 255 returns the first colour's channels, alpha 0 the second's.
		var scale = first.Alpha() / 255.0;
		var oneMinusScale = 1.0 - scale;

		// Worked example: first = (128, 255, 0, 0), second = opaque blue (0, 0, 255). scale =
		// 128/255, so red = round(255*128/255 + 0) = 128 and blue = round(0 + 255*127/255) = 127,
		// giving (255, 128, 0, 127). Math.Round sends exact .5 values to the nearest even number.
		var red = (int) Math.Round(first.Red2() * scale + second.Red2() * oneMinusScale);
		var green = (int) Math.Round(first.Green2() * scale + second.Green2() * oneMinusScale);
		var blue = (int) Math.Round(first.Blue2() * scale + second.Blue2() * oneMinusScale);

		// The result is always opaque, whatever the alpha of either input.
		return new ArgbColor(255, red, green, blue);
	}

	public override string ToString()
	{
		// Prefixes '#' to whatever ValueFormatter.FormatIntStyleSeven makes of the full packed
		// int, alpha included.
		return string.Format("#{0}", ValueFormatter.FormatIntStyleSeven(argb));
	}

	/// <summary>
	/// The Alpha value
	/// </summary>
	public int Alpha()
	{
		// The shift is arithmetic on a signed int, so for negative packed values the high bits
		// fill with ones; the & 0xFF mask discards them and leaves 0–255.
		return (argb >> 24) & 0xFF;
	}

	/// <summary>
	/// The Red value
	/// </summary>
	public int Red2()
	{
		// Red sits in bits 16–23; for 0xFFF0F8FF this gives 0xF0 = 240.
		return (argb >> 16) & 0xFF;
	}

	/// <summary>
	/// The Green value
	/// </summary>
	public int Green2()
	{
		return (argb >> 8) & 0xFF;
	}

	/// <summary>
	/// The Blue value
	/// </summary>
	public int Blue2()
	{
		// No shift is needed because blue occupies the lowest byte.
		return argb & 0xFF;
	}

	/// <summary>
	/// True if all color channels (Alpha, Red, Green, Blue) are zero
	/// </summary>
	public bool IsEmpty()
	{
		// Tests the whole packed value, so a colour with alpha 0 but non-zero RGB is not empty.
		return argb == 0;
	}

	/// <summary>
	/// The complete argb integer
	/// </summary>
	public int ToArgb()
	{
		// Returns the packed value unchanged; passing it to the raw-int constructor recreates an
		// equal colour.
		return argb;
	}

	/// <summary>
	/// A hash code based on the ARGB integer state
	/// </summary>
	public override int GetHashCode()
	{
		// Uses the packed value directly, so colours that AreEqual accepts always share a hash
		// code.
		return argb;
	}

	/// <summary>
	/// Equals for ArgbColor
	/// </summary>
	public override bool Equals(object obj)
	{
		// A null or non-ArgbColor argument yields false; anything else is decided by AreEqual.
		return obj is ArgbColor && AreEqual(this, (ArgbColor)obj);
	}

	/// <summary>
	/// Equals for ArgbColor
	/// </summary>
	public static bool AreEqual(ArgbColor first, ArgbColor second)
	{
		// The same reference, including both being null, counts as equal; this is what makes null
		// == null true through the operator.
		if (ReferenceEquals(first, second))
		{
			return true;
		}
		// Exactly one null operand is unequal; these two checks also keep the field access below
		// from reading through null.
		if (ReferenceEquals(null, first))
		{
			return false;
		}
		if (ReferenceEquals(null, second))
		{
			return false;
		}
		// Value comparison of the packed ints, so all four channels must match.
		return first.argb == second.argb;
	}

	/// <summary>
	/// == operator for ArgbColor
	/// </summary>
	public static bool operator ==(ArgbColor first, ArgbColor second)
	{
		// A static comparison, so either operand may be null without throwing.
		return AreEqual(first, second);
	}

	/// <summary>
	/// != operator for ArgbColor
	/// </summary>
	public static bool operator !=(ArgbColor first, ArgbColor second)
	{
		// The exact negation of AreEqual, so == and != never both return true.
		return !AreEqual(first, second);
	}
}
