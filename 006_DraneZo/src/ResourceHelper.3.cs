/*
 * Static helpers that find archive entries by name, load fonts from the archive or the font
 * repository, resolve font names through fallbacks, parse space-separated number lists in
 * invariant culture and map coordinates through an affine matrix. LoadFont combines GetStyles and
 * FindEntry, and every number parser ends in ParseDouble.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Text;

internal sealed class ResourceHelper
{
	/// <summary>
	/// The name with leading slashes removed is tried first as an exact match. Only if that fails
	/// and folders is non-empty is a single fallback name built; an empty folders array returns
	/// null.
	/// </summary>
	public static ArchiveEntry FindEntry(EntryArchive archive, string path, string[] folders)
	{
		string trimmed = path.TrimStart(new char[] { '/' });
		ArchiveEntry entry = FindByName(archive, trimmed);
		if (entry != null)
		{
			return entry;
		}
		if (folders.Length == 0)
		{
			return null;
		}
		StringBuilder builder = new StringBuilder();
		// Every folder adds its directory part plus '/', and the parts are joined into one prefix
		// rather than tried one by one. For example, {"docs/page.xml"} with "/fonts/a.ttf" gives
		// "docs/fonts/a.ttf". Backslashes are then turned into '/'.
		foreach (string folder in folders)
		{
			builder.Append(Path.GetDirectoryName(folder));
			builder.Append('/');
		}
		builder.Append(trimmed);
		string combined = builder.ToString().Replace('\\', '/');
		return FindByName(archive, combined);
	}

	/// <summary>
	/// Linear scan that returns the first case-insensitive match, or null.
	/// </summary>
	private static ArchiveEntry FindByName(EntryArchive archive, string name)
	{
		foreach (ArchiveEntry entry in archive.GetEntries())
		{
			if (entry.GetName().Equals(name, StringComparison.InvariantCultureIgnoreCase))
			{
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Example: value 25.4 with factor 72 gives about 72.0.
	/// </summary>
	internal static double ConvertUnits(double value, double factor)
	{
		return value * factor / 25.399999618530273;
	}

	/// <summary>
	/// Precedence: primary node, then fallback node, then the source's default node, and a
	/// string-table name only if none has a name source.
	/// </summary>
	internal static FontName ResolveFontName(FontSource2 source, FontNode primary, FontNode fallback)
	{
		if (primary != null && primary.GetNameSource() != null)
		{
			return ResolveName(primary.GetNameSource());
		}
		if (fallback != null && fallback.GetNameSource() != null)
		{
			return ResolveName(fallback.GetNameSource());
		}
		if (source.GetDefaultNode() != null && source.GetDefaultNode().GetNameSource() != null)
		{
			return ResolveName(source.GetDefaultNode().GetNameSource());
		}
		return FontName.FromString(StringTable.Get(1814263158));
	}

	/// <summary>
	/// Takes the first non-null of primary, secondary and fallback names; if all are null, null
	/// goes to FontName.FromString.
	/// </summary>
	internal static FontName ResolveName(FontNameSource source)
	{
		string name = source.GetPrimaryName();
		if (name == null)
		{
			name = source.GetSecondaryName();
		}
		if (name == null)
		{
			name = source.GetFallbackName();
		}
		return FontName.FromString(name);
	}

	private static FontStyles GetStyles(FontStyleInfo info)
	{
		FontStyles styles = FontStyles.Regular;
		if (info.IsBold())
		{
			styles |= FontStyles.Bold;
		}
		if (info.IsItalic())
		{
			styles |= FontStyles.Italic;
		}
		return styles;
	}

	/// <summary>
	/// Without a file path, the font is looked up by family with the bold and italic flags.
	/// Otherwise the file is searched under the base path and a string-table folder, copied into
	/// memory, opened as TrueType and marked embedded.
	/// </summary>
	internal static Font LoadFont(EntryArchive archive, FontOptions options, FontStyleInfo info, string fallbackName)
	{
		Font font;
		FontStyles styles = GetStyles(info);
		try
		{
			if (string.IsNullOrEmpty(info.GetFilePath()))
			{
				font = FontRepository.FindFont(info.GetFamilyName(), styles);
			}
			else
			{
				ArchiveEntry entry = FindEntry(archive, info.GetFilePath(), new string[] { options.GetBasePath(), StringTable.Get(1814263108) });
				MemoryStream buffer = new MemoryStream();
				using (EntryStream2 stream = entry.Open())
				{
					stream.CopyTo(buffer);
					// CopyTo leaves the buffer at its end, so it is rewound before OpenFont reads
					// it.
					buffer.Position = 0L;
				}
				Font opened = FontRepository.OpenFont(buffer, FontTypes.TTF);
				opened.IsEmbedded = true;
				font = opened;
			}
		}
		catch
		{
			// Any failure in either branch lands here, including a missing entry that leaves entry
			// null; the font is then looked up by fallbackName without the requested styles.
			font = FontRepository.FindFont(fallbackName);
		}
		return font;
	}

	/// <summary>
	/// Fills exactly count slots. A token equal to the string-table keyword is followed by a repeat
	/// count and a value; values past count are dropped, and any shortfall is padded with the last
	/// value. Example with count 4: "1 2" gives {1,2,2,2}. At least one value must be parsed, since
	/// padding reads values[index - 1].
	/// </summary>
	private static double[] ParseRepeated(string text, int count)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		double[] values = new double[count];
		string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int index = 0;
		for (int i = 0; i < parts.Length; i++)
		{
			string part = parts[i].Trim();
			if (part.Equals(StringTable.Get(1815082242), StringComparison.OrdinalIgnoreCase))
			{
				int repeat = int.Parse(parts[i + 1]);
				double value = ParseDouble(parts[i + 2]);
				for (int j = 0; j < repeat && index < count; j++)
				{
					values[index] = value;
					index++;
				}
				// Skips the count and value tokens the repeat consumed.
				i += 2;
			}
			else if (index < count)
			{
				values[index] = ParseDouble(part);
				index++;
			}
		}
		double last = values[index - 1];
		for (int k = index; k < count; k++)
		{
			values[k] = last;
		}
		return values;
	}

	/// <summary>
	/// Each value maps through TransformX with y = 0, i.e. x*A + E; with A = 2 and E = 10, 3
	/// becomes 16.
	/// </summary>
	internal static double[] ParseScaledValues(string text, int count, TransformMatrix matrix)
	{
		double[] values = ParseRepeated(text, count);
		if (matrix != null && values != null)
		{
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = TransformX(values[i], 0d, matrix);
			}
		}
		return values;
	}

	internal static double[] ParseValues(string text, int count, TransformMatrix matrix)
	{
		return ParseRepeated(text, count);
	}

	/// <summary>
	/// TransformX and TransformY compute A·x + C·y + E and B·x + D·y + F; a null matrix returns the
	/// coordinate unchanged.
	/// </summary>
	internal static double TransformX(double x, double y, TransformMatrix matrix)
	{
		if (matrix == null)
		{
			return x;
		}
		return x * matrix.GetA() + y * matrix.GetC() + matrix.GetE();
	}

	internal static double TransformY(double x, double y, TransformMatrix matrix)
	{
		if (matrix == null)
		{
			return y;
		}
		return x * matrix.GetB() + y * matrix.GetD() + matrix.GetF();
	}

	internal static double[] ParseValueList(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		double[] values = new double[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = ParseDouble(parts[i]);
		}
		return values;
	}

	/// <summary>
	/// Allows only a leading sign and a decimal point, in invariant culture: "-0.5" parses, while
	/// "1e3" or "1,000" throw FormatException.
	/// </summary>
	internal static double ParseDouble(string text)
	{
		return double.Parse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
	}

	internal static XmlNodeEntry[] ReadEntries(XmlNodeList nodes)
	{
		XmlNodeEntry[] entries = new XmlNodeEntry[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			entries[i] = XmlNodeEntry.FromNode(nodes[i]);
		}
		return entries;
	}

	internal static XmlNodeItem[] ReadItems(XmlNodeList nodes)
	{
		XmlNodeItem[] items = new XmlNodeItem[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			items[i] = XmlNodeItem.FromNode(nodes[i]);
		}
		return items;
	}
}
