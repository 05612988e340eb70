/*
 * Keeps only the characters of a string that a font's CharacterMap can resolve, and carries an
 * order number, a prefix and a suffix for the caller. The map is built once, from the font and its
 * dirty flag, and serves both filtering and stream output.
 */
using Aspose.Cells;
using System.IO;
using System.Text;

internal sealed class FilteredText
{
	private int order;

	private string prefix;

	private string suffix;

	private FontMetrics font;

	private CharacterMap charMap;

	internal FilteredText(int order, string prefix, string suffix, FontMetrics font)
	{
		this.order = order;
		this.prefix = prefix;
		this.suffix = suffix;
		this.font = font;
		charMap = new CharacterMap(font, testVerticalName: false, font.GetIsDirty());
	}

	internal string FilterText(string text)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (CharInfo item in CharUtility.asbg().asbg(text))
		{
			// A negative result from baak marks a character the map does not cover, so that
			// character is dropped; empty text gives an empty string.
			if (charMap.baak(item) >= 0)
			{
				string value = CharUtility.asbg().asbg(item);
				stringBuilder.Append(value);
			}
		}
		return stringBuilder.ToString();
	}

	internal int GetOrder()
	{
		return order;
	}

	internal string GetPrefix()
	{
		return prefix;
	}

	internal string GetSuffix()
	{
		return suffix;
	}

	internal string GetSourceText()
	{
		return font.GetFontName();
	}

	public void WriteFiltered(Stream stream)
	{
		charMap.baak(stream, addEscape: true, testName: false);
	}
}
