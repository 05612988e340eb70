/*
 * Static helpers that share one culture: CSS color text, floats with a fixed suffix, truncated
 * integers, and a path derived beside an input file.
 */
using System.IO;
using System.Text;
using System.Drawing;
using System.Globalization;

internal static class ColorFormatting
{
	private static readonly CultureInfo culture = new CultureInfo(StringDecoder2.GetString(1580696624));
	
	public static CultureInfo GetCulture()
	{
		return culture;
	}
	
	public static string ColorToCss(Color value)
	{
		// Opaque colors go to ColorTranslator.ToHtml. Any other alpha is scaled to 0..1 before
		// formatting, so A = 128 gives about 0.502.
		if (value.A != 255)
		{
			return string.Format(StringDecoder2.GetString(1580724981), value.R, value.G, value.B, (value.A / 255.0f).ToString(StringDecoder2.GetString(1580724890), GetCulture()));
		}
		return ColorTranslator.ToHtml(value);
	}
	
	public static string FormatFloat(float value)
	{
		return value.ToString(GetCulture()) + StringDecoder2.GetString(1580709982);
	}
	
	public static string FormatInteger(float value)
	{
		// The cast truncates toward zero, so 2.9 gives "2" and -2.9 gives "-2".
		return ((int)value).ToString();
	}
	
	internal static string GetSiblingPath(string filePath)
	{
		string directoryName = Path.GetDirectoryName(filePath);
		string name = Path.GetFileNameWithoutExtension(filePath);
		string path = Path.Combine(directoryName, name + StringDecoder2.GetString(1580722250));
		return path;
	}
	
	/// <summary>
	/// Creates the parent directory when missing and returns the path unchanged. A bare file name
	/// has no directory and skips creation.
	/// </summary>
	internal static string EnsureDirectory(string filePath)
	{
		string directoryName = Path.GetDirectoryName(filePath);
		if (!string.IsNullOrEmpty(directoryName))
		{
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
		}
		return filePath;
	}
}
