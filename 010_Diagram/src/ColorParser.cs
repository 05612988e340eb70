/*
 * Turns colour text into a System.Drawing.Color. ParseColor trims and lower-cases the input, then
 * routes it by prefix. Strings starting with '#' go by length to one of four hex helpers. Strings
 * starting with 'rgb(' or 'hsl(' have their numbers pulled out by ExtractNumbers, and anything
 * else goes to Color.FromName. ClampByte keeps channel values in 0..255, HslToColor and HueToRgb
 * convert HSL fractions to RGB, and any exception thrown while parsing is caught and turned into
 * Black.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

sealed class ColorParser
{
	public static System.Drawing.Color ParseColor(string value)
	{
		// Null, blank and 'transparent' input return Transparent before any parsing; the
		// 'transparent' test compares the untrimmed text.
		if(value == null || value.Trim() == string.Empty || value.ToLower() == "transparent") {
			return System.Drawing.Color.Transparent;
		}
		string text = value.Trim().ToLower();
		try {
			System.Collections.Generic.List<string> rgbParts;
			System.Collections.Generic.List<string> hslParts;
			if(text.StartsWith("#")) {
				System.Drawing.Color color;
				// The length counts the '#': 4 is '#rgb', 5 is '#rgba', 7 is '#rrggbb' and 9 is
				// '#rrggbbaa'. Other lengths, such as '#12345', give Black without throwing, while
				// a bad hex digit makes int.Parse throw and the catch below returns Black.
				switch(text.Length) {
					case 4:
						color = ParseShortHex(text);
						break;
					case 5:
						color = ParseShortHexWithAlpha(text);
						break;
					case 7:
						color = ParseHex(text);
						break;
					case 9:
						color = ParseHexWithAlpha(text);
						break;
					default:
						color = System.Drawing.Color.Black;
						break;
				}
				return color;
			}
			float alpha;
			if(text.StartsWith("rgb(")) {
				rgbParts = ExtractNumbers(text);
				// With fewer than three numbers the text falls through to the hsl test and then to
				// Color.FromName.
				if(rgbParts.Count >= 3) {
					int alphaByte;
					int red = ValueFormatter.ParseIntStrict(rgbParts[0]);
					int green = ValueFormatter.ParseIntStrict(rgbParts[1]);
					int blue = ValueFormatter.ParseIntStrict(rgbParts[2]);
					alphaByte = 255;
					if(rgbParts.Count >= 4) {
						// A fourth number is read as an opacity fraction: '0.5' gives 0.5 * 255 =
						// 127.5, truncated to 127.
						float opacity = (float)ValueFormatter.ParseDoubleOrZero(rgbParts[3]);
						alphaByte = (int)(opacity * 255f);
					}
					// Every channel is clamped, so rgb(300, 0, 0) gives red 255.
					return System.Drawing.Color.FromArgb(ClampByte(alphaByte), ClampByte(red), ClampByte(green), ClampByte(blue));
				}
			}
			{
				if(text.StartsWith("hsl(")) {
					hslParts = ExtractNumbers(text);
					if(hslParts.Count >= 3) {
						// Hue is taken in degrees and saturation and lightness in percent, all
						// scaled to 0..1: hsl(120, 100%, 50%) gives 0.333, 1 and 0.5.
						float hue = (float)ValueFormatter.ParseDoubleOrZero(hslParts[0]) / 360f;
						float saturation = (float)ValueFormatter.ParseDoubleOrZero(hslParts[1].Replace("%", string.Empty)) / 100f;
						float lightness = (float)ValueFormatter.ParseDoubleOrZero(hslParts[2].Replace("%", string.Empty)) / 100f;
						// Alpha stays fully opaque when no fourth number is given.
						alpha = 1f;
						if(hslParts.Count >= 4) {
							alpha = (float)ValueFormatter.ParseDoubleOrZero(hslParts[3]);
						}
						System.Drawing.Color rgb = HslToColor(hue, saturation, lightness);
						return System.Drawing.Color.FromArgb((int)(alpha * 255f), (int)rgb.R, (int)rgb.G, (int)rgb.B);
					}
				}
				return System.Drawing.Color.FromName(text);
			}
		}
		catch {
			// Any exception raised above, for example from int.Parse on a non-hex digit, yields
			// Black instead of propagating.
			return System.Drawing.Color.Black;
		}
	}

	private static System.Drawing.Color ParseShortHex(string hex) {
		int red, green, blue;
		// Each short-form digit is doubled: '#f80' becomes ff, 88, 00, that is (255, 136, 0) with
		// alpha 255.
		red = ClampByte(int.Parse(hex[1].ToString() + hex[1], System.Globalization.NumberStyles.HexNumber));
		green = ClampByte(int.Parse(hex[2].ToString() + hex[2], System.Globalization.NumberStyles.HexNumber));
		blue = ClampByte(int.Parse(hex[3].ToString() + hex[3], System.Globalization.NumberStyles.HexNumber));
		return System.Drawing.Color.FromArgb(255, red, green, blue);
	}

	private static System.Drawing.Color ParseShortHexWithAlpha(string hex) {
		int alpha, red, green, blue;
		// The fourth digit is alpha, doubled the same way: '#f808' gives alpha 0x88 = 136.
		alpha = ClampByte(int.Parse(hex[4].ToString() + hex[4], System.Globalization.NumberStyles.HexNumber));
		red = ClampByte(int.Parse(hex[1].ToString() + hex[1], System.Globalization.NumberStyles.HexNumber));
		green = ClampByte(int.Parse(hex[2].ToString() + hex[2], System.Globalization.NumberStyles.HexNumber));
		blue = ClampByte(int.Parse(hex[3].ToString() + hex[3], System.Globalization.NumberStyles.HexNumber));
		return System.Drawing.Color.FromArgb(alpha, red, green, blue);
	}

	private static System.Drawing.Color ParseHex(string hex) {
		// Two hex digits per channel follow the '#': '#1e90ff' gives (30, 144, 255).
		int red = ClampByte(int.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber));
		int green = ClampByte(int.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber));
		int blue = ClampByte(int.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber));
		return System.Drawing.Color.FromArgb(255, red, green, blue);
	}

	private static System.Drawing.Color ParseHexWithAlpha(string hex) {
		int red = ClampByte(int.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber));
		int green = ClampByte(int.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber));
		int blue = ClampByte(int.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber));
		// Alpha is the last pair, so '#1e90ff80' gives alpha 128.
		int alpha = ClampByte(int.Parse(hex.Substring(7, 2), System.Globalization.NumberStyles.HexNumber));
		return System.Drawing.Color.FromArgb(alpha, red, green, blue);
	}

	private static System.Collections.Generic.List<string> ExtractNumbers(string text) {
		System.Collections.Generic.List<string> numbers = new System.Collections.Generic.List<string>();
		// Matches unsigned integers or decimals that start with a digit, dropping signs, percent
		// signs and separators, so 'hsl(210, 50%, 40%)' yields '210', '50' and '40'.
		MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(text, @"(\d+)(\.\d+)?", RegexOptions.None);
		foreach(Match match in matches) {
			numbers.Add(match.Value);
		}
		return numbers;
	}

	/// <summary>
	/// Values below 0 become 0 and values above 255 become 255; everything between passes through.
	/// </summary>
	private static int ClampByte(int value) {
		if(value < 0) {
			return 0;
		}
		if(value > 255) {
			return 255;
		}
		return value;
	}

	private static System.Drawing.Color HslToColor(float hue, float saturation, float lightness) {
		float q, p, red, green, blue;
		if(saturation == 0f) {
			float gray = lightness;
			blue = gray;
			green = gray;
			red = gray;
		} else {
			// q and p bound the channel range. For hsl(120, 100%, 50%) the lightness is not below
			// 0.5, so q = 0.5 + 1 - 0.5 = 1 and p = 2 * 0.5 - 1 = 0.
			q = (lightness < 0.5f) ? (lightness * (1f + saturation)) : (lightness + saturation - lightness * saturation);
			p = 2f * lightness - q;
			// Red and blue are sampled a third of a turn either side of the hue. In the example
			// red uses t = 0.6666667, which is not below the last threshold, so it gets p = 0;
			// green gets q = 1; blue at t = 0 gets 0; the result is (0, 255, 0).
			red = HueToRgb(p, q, hue + 0.33333334f);
			green = HueToRgb(p, q, hue);
			blue = HueToRgb(p, q, hue - 0.33333334f);
		}
		// Three-argument FromArgb gives an opaque colour; each fraction is scaled to 0..255 and
		// clamped.
		return System.Drawing.Color.FromArgb(ClampByte((int)(red * 255f)), ClampByte((int)(green * 255f)), ClampByte((int)(blue * 255f)));
	}

	/// <summary>
	/// Wraps t back into 0..1 once, then evaluates a piecewise ramp: rising from p to q below 1/6,
	/// flat at q up to 1/2, falling back to p up to 2/3, and p beyond that.
	/// </summary>
	private static float HueToRgb(float p, float q, float t) {
		if(t < 0f) {
			t += 1f;
		}
		if(t > 1f) {
			t -= 1f;
		}
		if(t < 0.16666667f) {
			return p + (q - p) * 6f * t;
		}
		if(t < 0.5f) {
			return q;
		}
		if(t < 0.6666667f) {
			return p + (q - p) * (0.6666667f - t) * 6f;
		}
		return p;
	}
}
