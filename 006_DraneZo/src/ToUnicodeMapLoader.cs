/*
 * Reads code-to-glyph range entries from a character map stream into the handler's ReferenceIndex,
 * and routes every single-mapping override to the same index, parsing string glyph codes as hex.
 */
using System;
using System.Globalization;
using System.IO;
using DraneZo;

internal sealed class ToUnicodeMapLoader : RtfParserBase
{
	protected override void ApplyTextEntry(StreamReader resourceReader, int count, string endName)
	{
		for (int i = 0; i < count; i++)
		{
			string lowText = ReadDelimited(resourceReader, '<', '>');
			string highText = ReadDelimited(resourceReader, '<', '>');
			uint first = uint.Parse(lowText, NumberStyles.HexNumber);
			uint last = uint.Parse(highText, NumberStyles.HexNumber);
			SkipWhitespace(resourceReader);
			// Peeking at the next character picks the destination form: '<' for a hex start value,
			// '[' which is rejected, and anything else read as a decimal token.
			int next = resourceReader.Peek();
			switch (next)
			{
			case 60:
			{
				// A hex start that fails to parse falls back to glyph 0.
				if (!int.TryParse(ReadDelimited(resourceReader, '<', '>'), NumberStyles.HexNumber, null, out var glyph))
				{
					glyph = 0;
				}
				// Maps codes to consecutive glyphs; e.g. <0041> <0043> <0010> gives 0x41→16,
				// 0x42→17, 0x43→18. The break at last stops code++ wrapping past uint.MaxValue; if
				// first exceeds last nothing is mapped.
				for (uint code = first; code <= last; code++)
				{
					((ReferenceIndex)Handler.GetIndex()).AddMapping(code, glyph++);
					if (code == last)
					{
						break;
					}
				}
				break;
			}
			case 91:
				throw new IncorrectFontUsageException(StringDecoder2.GetString(1581183139));
			default:
			{
				int start = int.Parse(ReadToken(resourceReader));
				for (uint code = first; code <= last; code++)
				{
					((ReferenceIndex)Handler.GetIndex()).AddMapping(code, start++);
					if (code == last)
					{
						break;
					}
				}
				break;
			}
			}
		}
		string text;
		do
		{
			// Skips tokens until the end marker or end of stream.
			text = ReadToken(resourceReader);
		}
		while (!(text == endName) && !PdfUtility.AtEndOfStream(resourceReader));
	}

	protected override void AddMapping(uint Unicode, int GlyphCode)
	{
		((ReferenceIndex)Handler.GetIndex()).AddMapping(Unicode, GlyphCode);
	}

	protected override void SetCodeMapping(uint Code, int GlyphCode)
	{
		AddMapping(Code, GlyphCode);
	}

	protected override void SetMapping(uint Code, int GlyphCode)
	{
		AddMapping(Code, GlyphCode);
	}

	protected override void SetMapping(uint Code, string GlyphCode)
	{
		AddMapping(Code, Convert.ToInt32(GlyphCode, 16));
	}
}
