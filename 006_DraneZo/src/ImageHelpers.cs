/*
 * Formatting and path helpers. Numbers are written with one culture built once from a looked-up
 * name, colors become CSS-style strings, and backup names and parent folders are derived from a
 * file path.
 */
using System.Drawing;
using System.Globalization;
using System.IO;

internal static class ImageHelpers
{
	private static readonly CultureInfo invariantCulture = new CultureInfo(StringTable5.Lookup(-844749351));

	public static CultureInfo GetInvariantCulture()
	{
		return invariantCulture;
	}

	public static string ToCssColor(Color color)
	{
		// Opaque colors use ColorTranslator.ToHtml. Other colors fill a format string with R, G, B
		// and alpha as a fraction; for example, A = 51 gives 0.2.
		if (color.A == 255)
		{
			return ColorTranslator.ToHtml(color);
		}
		string format = StringTable5.Lookup(-844737576);
		object[] array = new object[4]
		{
			color.R,
			color.G,
			color.B,
			null
		};
		float num = (float)(int)color.A / 255f;
		array[3] = num.ToString(StringTable5.Lookup(-844737543), GetInvariantCulture());
		return string.Format(format, array);
	}

	public static string ToPixelString(float value)
	{
		return value.ToString(GetInvariantCulture()) + StringTable5.Lookup(-844752525);
	}

	public static string ToIntegerString(float value)
	{
		// Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
		return ((int)value).ToString();
	}

	internal static string GetBackupFileName(string path)
	{
		string directoryName = Path.GetDirectoryName(path);
		string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
		return Path.Combine(directoryName, fileNameWithoutExtension + StringTable5.Lookup(-844740439));
	}

	internal static string EnsureDirectoryExists(string path)
	{
		string directoryName = Path.GetDirectoryName(path);
		// A bare file name has no directory part, so nothing is created; the path is returned
		// unchanged either way.
		if (!string.IsNullOrEmpty(directoryName))
		{
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
		}
		return path;
	}
}
