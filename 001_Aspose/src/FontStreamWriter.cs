/*
 * Collects the characters a font must cover into a CharacterMap built from that font's metrics,
 * then writes the resulting font data to an HTML writer as a base64 block. Characters must be
 * added through AddFilePath before WriteEmbeddedFont, because the map is written out at that
 * point.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class FontStreamWriter
{
	private CharacterMap charMap;

	private FontMetrics font;

	internal FontStreamWriter(FontMetrics metrics)
	{
		font = metrics;
		charMap = new CharacterMap(metrics, false, true);
	}

	internal void AddFilePath(string text)
	{
		// The text is split into CharInfo entries and each one is added to the map, so every call
		// adds more entries.
		CharInfo[] array = CharUtility.asbg().asbg(text);
		for (int i = 0; i < array.Length; i++)
		{
			charMap.baak(array[i]);
		}
	}

	internal void AddStream(Stream stream)
	{
		charMap.baak(stream, true, false);
	}

	internal void WriteEmbeddedFont(HtmlDocumentWriter writer)
	{
		using (MemoryStream memoryStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream())
		{
			using (MemoryStream memoryStream2 = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream())
			{
				AddStream(memoryStream);
				// Rewinding lets StreamCopier2.bunl read the map data from its start rather than
				// from the end position left by AddStream.
				memoryStream.Position = 0L;
				StreamCopier2.bunl(memoryStream, memoryStream2);
				string value = Convert.ToBase64String(memoryStream2.ToArray());
				writer.WriteLine(aze.xjd(-301264239));
				writer.WriteLine(aze.xjd(-301264250));
				writer.Write(font.GetFontName());
				writer.Write(aze.xjd(-301351693));
				writer.WriteLine(aze.xjd(-301264151));
				writer.Write(value);
				writer.Write(aze.xjd(-301264322));
				writer.WriteLine(aze.xjd(-301264346));
				// When its style flag is absent, the bold slot and the italic slot write the same
				// fallback string.
				writer.Write(((font.GetStyleFlags() & FontStyle.Bold) != 0) ? aze.xjd(-301264261) : aze.xjd(-301264375));
				writer.WriteLine(aze.xjd(-301264265));
				writer.Write(((font.GetStyleFlags() & FontStyle.Italic) != 0) ? aze.xjd(-301264293) : aze.xjd(-301264375));
				writer.WriteLine(aze.xjd(-301353898));
			}
		}
	}
}
