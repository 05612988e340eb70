/*
 * Loads font metric files, records them in an index-keyed table, and reports failures and capacity
 * overflows through the emitter. LoadIndex reads font map files once into fontMap, and ResolveFile
 * uses that map to pick the file name to open, first from the primary opener and then from the
 * secondary one. AddPage appends each loaded font after the last index and enforces a table limit
 * of 150 fonts and 30000 words of data. Save and Load write and read that table in a fixed field
 * order, so changing either method means changing the other to match.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SourceCache
{
	/// <summary>
	/// Tried in this order by FindAlternate when a font has no map entry.
	/// </summary>
	private static readonly string[] alternateExtensions = new string[2] { ".tfm", ".map" };

	private readonly Emitter3 emitter;

	private IStreamOpener primaryOpener;

	private IStreamOpener secondaryOpener;

	private Dictionary<string, string> fontMap;

	/// <summary>
	/// Running total of font data words; it starts at 7 for the reserved slot, and Save reports it
	/// minus 7.
	/// </summary>
	private int fontInfoSize;

	private int lastFontIndex;

	private Dictionary<int, FieldInfo2> fonts = new Dictionary<int, FieldInfo2>();

	internal SourceCache(Emitter3 pdfDocument, Document7 document)
	{
		emitter = pdfDocument;
		primaryOpener = document.ctiv().aiwp();
		secondaryOpener = document.ctja();
		// Without tracing the constructor returns here, leaving fonts empty and both counters at
		// 0.
		if (!emitter.IsTraceEnabled())
		{
			return;
		}
		// Slot 0 is a placeholder font, so indices from AddPage start at 1 and a result of 0 means
		// nothing was added.
		fontInfoSize = 7;
		lastFontIndex = 0;
		FieldInfo2 nullFont = new FieldInfo2();
		nullFont.bhbn(FontFile.EmptyInstance);
		nullFont.bhbs("pdftexnullfont");
		nullFont.bhbu(string.Empty);
		nullFont.bhca(45);
		nullFont.bhcc(-1);
		nullFont.bhce('Ā');
		nullFont.bhbw(null);
		fonts[lastFontIndex] = nullFont;
	}

	internal void LoadIndex()
	{
		// Runs at most once: a map that already exists is kept, even if it is empty.
		if (fontMap != null)
		{
			return;
		}
		fontMap = new Dictionary<string, string>();
		ArchiveEntry entry = primaryOpener.__n6a6fc07f2824decb60dccba8("psfonts.map", false);
		// Without psfonts.map the map stays empty and no other map files are read.
		if (entry == null)
		{
			return;
		}
		ReadMapFile(entry.gugq());
		// Each further .map file from either opener is parsed into the same dictionary, so a later
		// line for the same font name replaces an earlier one.
		foreach (string item in ((ISplitter)primaryOpener).Split(".map", "*{1:s}.pfb"))
		{
			entry = primaryOpener.__n6a6fc07f2824decb60dccba8(item, true);
			if (entry.gugq() != null)
			{
				ReadMapFile(entry.gugq());
			}
		}
		if (!(secondaryOpener is ISplitter splitter))
		{
			return;
		}
		foreach (string item2 in splitter.Split(".map", null))
		{
			entry = secondaryOpener.__n6a6fc07f2824decb60dccba8(item2, true);
			if (entry.gugq() != null)
			{
				ReadMapFile(entry.gugq());
			}
		}
	}

	private void ReadMapFile(Stream stream)
	{
		using (StreamReader streamReader = new StreamReader(stream))
		{
			string text;
			while ((text = streamReader.ReadLine()) != null)
			{
				ParseMapLine(text);
			}
		}
	}

	/// <summary>
	/// The first non-empty token is the key; a later token beginning with '&lt;' whose text from
	/// its first dot is not ".enc" becomes the value without its leading '&lt;' and '['. Example:
	/// "ptmr8r Times-Roman &lt;8r.enc &lt;utmr8a.pfb" maps "ptmr8r" to "utmr8a.pfb", skipping
	/// "&lt;8r.enc" and the plain-word token.
	/// </summary>
	private void ParseMapLine(string text)
	{
		string[] array = text.Split(new char[1] { ' ' });
		string text2 = null;
		string[] array2 = array;
		foreach (string text3 in array2)
		{
			string text4 = text3.Trim();
			if (string.IsNullOrEmpty(text4))
			{
				continue;
			}
			if (text2 == null)
			{
				text2 = text4;
			}
			else if (text4.StartsWith("<"))
			{
				int num = text4.IndexOf('.');
				if (num >= 0 && !(text4.Substring(num) == ".enc"))
				{
					fontMap[text2] = text4.TrimStart('<', '[');
				}
			}
		}
	}

	internal ArchiveEntry ResolveFile(FieldInfo2 fontInfo)
	{
		string text = null;
		bool flag = false;
		if (fontMap != null && fontMap.Count > 0)
		{
			flag = fontMap.TryGetValue(fontInfo.bhbr(), out text);
		}
		// A mapped name is opened with its extension changed to .pfb; an unmapped font uses a name
		// built from the font's own name.
		ArchiveEntry entry = primaryOpener.__n6a6fc07f2824decb60dccba8(flag ? Path.ChangeExtension(text, ".pfb") : string.Format(StringTable5.Lookup(-845029180), fontInfo.bhbr()), true);
		if (entry.gugq() != null)
		{
			return entry;
		}
		if (secondaryOpener != null)
		{
			// Second attempt on the secondary opener: a mapped name is opened exactly as mapped,
			// and an unmapped font goes through the alternate extensions.
			entry = ((!flag) ? FindAlternate(fontInfo.bhbr(), entry.gugp()) : secondaryOpener.__n6a6fc07f2824decb60dccba8(text, true));
		}
		// A .cfm file is passed through FontSubsetter and re-wrapped under the same name.
		if (entry.gugq() != null && Path.GetExtension(entry.gugp()) == ".cfm")
		{
			entry = new ArchiveEntry(FontSubsetter.SubsetStream(entry.gugq()), entry.gugp());
		}
		if (entry.gugq() != null)
		{
			return entry;
		}
		// On failure it writes a message naming the font, then returns an entry that has no stream
		// but keeps the last tried file name.
		emitter.BeginMessage("halign");
		if (!string.IsNullOrEmpty(fontInfo.bhbr()))
		{
			emitter.GetWriter().AppendName(new SourceFile(Path.Combine(fontInfo.bhbt(), fontInfo.bhbr()), true));
		}
		emitter.GetWriter().AppendText((entry.gugq() != null) ? " was auto-generated." : " failed.");
		return new ArchiveEntry(null, entry.gugp());
	}

	private ArchiveEntry FindAlternate(string fontName, string encodingFileName)
	{
		string[] array = alternateExtensions;
		foreach (string extension in array)
		{
			ArchiveEntry entry = secondaryOpener.__n6a6fc07f2824decb60dccba8(string.Format(StringTable5.Lookup(-844903623), fontName, extension), true);
			if (entry.gugq() != null)
			{
				return entry;
			}
		}
		// Nothing was found, so the result carries no stream and keeps the file name the caller
		// passed in.
		return new ArchiveEntry(null, encodingFileName);
	}

	internal int AddPage(int size, string fontEncoding, int liga)
	{
		int result = 0;
		ArchiveEntry entry = null;
		FieldInfo2 fontInfo = new FieldInfo2();
		try
		{
			ArchiveEntry primaryEntry = primaryOpener.__n6a6fc07f2824decb60dccba8(string.Format(StringTable5.Lookup(-843651816), fontEncoding), true);
			entry = primaryEntry;
			// The secondary opener is tried only when the primary one finds nothing.
			if (primaryEntry.gugq() == null && secondaryOpener != null)
			{
				ArchiveEntry secondaryEntry = secondaryOpener.__n6a6fc07f2824decb60dccba8(string.Format(StringTable5.Lookup(-843651816), fontEncoding), true);
				entry = secondaryEntry;
			}
			if (entry.gugq() == null)
			{
				throw new FontFormatException();
			}
			entry.gugq().Position = 0L;
			fontInfo.bhbn(new FontFile(entry.gugq()));
			int num = lastFontIndex + 1;
			// Limits checked before the font is stored: if 150 fonts are already loaded, or 7 +
			// 100 words used plus a font of 29950 words would exceed 30000, the font is reported
			// and 0 is returned.
			if (lastFontIndex == 150 || fontInfoSize + fontInfo.bhbm().GetDataLength() > 30000)
			{
				WriteFontIdentifier(size, fontEncoding, liga);
				emitter.GetWriter().AppendText("pdftex capacity exceeded (does pdftex.cfg exists?).");
				emitter.dnkx("unusable font table", true).dnkx("no fonts left", false).dnkx("change font reference", false).dnkx("destination object", false);
				emitter.EmitStatement();
				return result;
			}
			fontInfo.bhbm().Load(liga);
			fontInfo.bhca(emitter.dngo());
			fontInfo.bhcc(emitter.dngp());
			fontInfo.bhce(fontInfo.bhbm().GetDefaultChar());
			// If the font's default character lies within its first..last code range and FindGlyph
			// reports true for it, the stored default becomes 'Ā'.
			if (fontInfo.bhbm().GetDefaultChar() >= fontInfo.bhbm().GetFirstCode() && fontInfo.bhbm().GetDefaultChar() <= fontInfo.bhbm().GetLastCode() && fontInfo.bhbm().FindGlyph(fontInfo.bhbm().GetDefaultChar()).byol())
			{
				fontInfo.bhce('Ā');
			}
			fontInfo.bhbs(fontEncoding);
			fontInfo.bhbu(string.Empty);
			fontInfo.bhbw(null);
			// The size and index are committed only after every step above has run, so a failed
			// font leaves both counters unchanged.
			fontInfoSize += fontInfo.bhbm().GetDataLength();
			lastFontIndex = num;
			result = num;
			fonts[num] = fontInfo;
		}
		catch (FontFormatException)
		{
			WriteFontIdentifier(size, fontEncoding, liga);
			emitter.GetWriter().AppendText((entry.gugq() != null) ? StringTable5.Lookup(-843651332) : StringTable5.Lookup(-843651379));
			emitter.dnkx(StringTable5.Lookup(-843651423), true).dnkx(StringTable5.Lookup(-843651240), false).dnkx(StringTable5.Lookup(-843651319), false).dnkx(StringTable5.Lookup(-843651134), false).dnkx(StringTable5.Lookup(-843651075), false);
			emitter.EmitStatement();
		}
		return result;
	}

	/// <summary>
	/// Writes "size=name", then a suffix from liga: a value of 0 or more is written as "+" plus a
	/// fixed value plus "s", -1000 writes nothing, and any other negative writes its magnitude, so
	/// -2000 gives "+2000".
	/// </summary>
	private void WriteFontIdentifier(int size, string fontEncoding, int liga)
	{
		emitter.BeginMessage("halign").AppendSymbolAt(size).AppendChar('=');
		if (!string.IsNullOrEmpty(fontEncoding))
		{
			emitter.GetWriter().AppendName(new SourceFile(fontEncoding, true));
		}
		if (liga >= 0)
		{
			emitter.GetWriter().AppendText("+").AppendFixed(liga).AppendText("s");
		}
		else if (liga != -1000)
		{
			emitter.GetWriter().AppendText("+").AppendInt(-liga);
		}
	}

	internal int GetLastIndex()
	{
		return lastFontIndex;
	}

	internal FieldInfo2 GetEntry(int fontIndex)
	{
		// Dictionary indexer, so an index that was never added throws KeyNotFoundException.
		return fonts[fontIndex];
	}

	internal void ReportMissingChar(int liga, char c)
	{
		int num = 0;
		// Does nothing when dnfu() is 0 or less.
		if (emitter.dnfu() <= 0)
		{
			return;
		}
		// When IsSourceRlc holds, the dnfm() value is saved and dnfu() above 1 is lowered to 1 for
		// the message, then the saved value is restored through dnfn after writing.
		if (emitter.IsSourceRlc())
		{
			num = emitter.dnfm();
			if (emitter.dnfu() > 1)
			{
				emitter.dnfn(1);
			}
		}
		emitter.SaveOutputMode();
		emitter.GetWriter().AppendWithSpacing(StringTable5.Lookup(-843653042)).AppendEncoded(c).AppendText(StringTable5.Lookup(-843653016)).AppendLiteral(emitter.GetHelper().GetEntry(liga).bhbr()).AppendChar('!');
		emitter.RestoreOutputMode(false);
		if (emitter.IsSourceRlc())
		{
			emitter.dnfn(num);
		}
	}

	internal CharCell FindChar(int liga, char c)
	{
		FieldInfo2 fontInfo = fonts[liga];
		// A character is accepted only within the font's first..last code range and when FindGlyph
		// reports true; otherwise it is reported and null is returned.
		if (fontInfo.bhbm().GetLastCode() >= c && fontInfo.bhbm().GetFirstCode() <= c && fontInfo.bhbm().FindGlyph(c).byol())
		{
			return new CharCell(liga, c);
		}
		ReportMissingChar(liga, c);
		return null;
	}

	internal void Save(RecordWriter3 file)
	{
		file.WriteInt32(fontInfoSize);
		file.WriteInt32(lastFontIndex);
		// First pass writes each font's tables for indices 0..lastFontIndex, including the
		// placeholder; Load reads these tables back in the same order.
		for (int i = 0; i <= lastFontIndex; i++)
		{
			fonts[i].bhbm().WriteGlyphs(file);
			fonts[i].bhbm().WriteLeftClassIndex(file);
			fonts[i].bhbm().WriteRightClassIndex(file);
			fonts[i].bhbm().WriteMixClassIndex(file);
			fonts[i].bhbm().WriteExtraClassIndex(file);
			fonts[i].bhbm().WriteGlyphMetrics(file);
			fonts[i].bhbm().WriteAdvanceWidths(file);
			fonts[i].bhbm().WriteLigatureSets(file);
			fonts[i].bhbm().WriteMetricValues(file);
		}
		// Second pass writes the per-font header fields, which Load reads back through ReadHeader
		// once every font's tables exist.
		for (int j = 0; j <= lastFontIndex; j++)
		{
			file.WriteInt32(fonts[j].bhbm().GetVersion());
			file.WriteInt32(fonts[j].bhbm().GetSampleCount());
			file.WriteInt32(fonts[j].bhbm().GetUnitsPerEm());
			file.WriteInt32(fonts[j].bhbm().GetMetricCount());
			file.WriteInt32(fonts[j].bhbz());
			file.WriteInt32(fonts[j].bhcb());
			file.WriteString(fonts[j].bhbr(), true);
			file.WriteString(fonts[j].bhbt(), true);
			file.WriteUInt32(fonts[j].bhbm().GetFirstCode());
			file.WriteUInt32(fonts[j].bhbm().GetLastCode());
			file.WriteEdgeRecord(fonts[j].bhbv());
			file.WriteShort(fonts[j].bhbm().GetFallbackIndex());
			file.WriteShort(fonts[j].bhbm().GetDefaultChar());
			file.WriteShort(fonts[j].bhcd());
			emitter.GetWriter().AppendWithSpacing("<<stored fontnum ").AppendPrefixed(emitter.GetStringAt(j)).AppendChar('=')
				.AppendName(new SourceFile(fonts[j].bhbt() + fonts[j].bhbr(), true));
			// The "+...s" suffix appears only when bhbo and bhbp differ.
			if (fonts[j].bhbo() != fonts[j].bhbp())
			{
				emitter.GetWriter().AppendText("+").AppendFixed(fonts[j].bhbo())
					.AppendText("s");
			}
		}
		emitter.GetWriter().FlushSection().AppendInt(fontInfoSize - 7)
			.AppendText(" words of font info for ")
			.AppendInt(lastFontIndex)
			.AppendText(" font");
		// Plural "s" for every count except exactly 1, giving "1 font" and "2 fonts".
		if (lastFontIndex != 1)
		{
			emitter.GetWriter().AppendChar('s');
		}
	}

	internal void Load(BinaryDataReader pdfStateAccess)
	{
		// Bounds match the limits in AddPage: 7..30000 words and 0..150 fonts.
		fontInfoSize = pdfStateAccess.ReadBoundedInt(7, 30000, "pdftexcapacity");
		lastFontIndex = pdfStateAccess.ReadBoundedInt(0, 150, "pdftexfontmax");
		for (int i = 0; i <= lastFontIndex; i++)
		{
			FieldInfo2 fontInfo = new FieldInfo2();
			// Add throws if an index is already present in fonts.
			fonts.Add(i, fontInfo);
			fontInfo.bhbn(new FontFile(false));
			fontInfo.bhbm().ReadGlyphs(pdfStateAccess);
			fontInfo.bhbm().ReadLeftClassIndex(pdfStateAccess);
			fontInfo.bhbm().ReadRightClassIndex(pdfStateAccess);
			fontInfo.bhbm().ReadMixClassIndex(pdfStateAccess);
			fontInfo.bhbm().ReadExtraClassIndex(pdfStateAccess);
			fontInfo.bhbm().ReadGlyphMetrics(pdfStateAccess);
			fontInfo.bhbm().ReadAdvanceWidths(pdfStateAccess);
			fontInfo.bhbm().ReadLigatureSets(pdfStateAccess);
			fontInfo.bhbm().ReadMetricValues(pdfStateAccess);
		}
		for (int j = 0; j <= lastFontIndex; j++)
		{
			fonts[j].bhbm().ReadHeader(pdfStateAccess, fonts[j]);
		}
	}

	internal int GetPositiveDiff(int fontIndex, byte boundaryChar)
	{
		FontFile font = FontFile.EmptyInstance;
		int result = 0;
		if (font == FontFile.EmptyInstance)
		{
			return 0;
		}
		if (result <= 0)
		{
			return 0;
		}
		// The positive difference is the left class index in FontFile.EmptyInstance minus this
		// font's; a result of 0 or less returns 0.
		int num = font.GetLeftClassIndex(boundaryChar) - fonts[fontIndex].bhbm().GetLeftClassIndex(boundaryChar);
		if (num <= 0)
		{
			return 0;
		}
		bool overflow = false;
		return SafeIntMath.MulRound(num, result, 1000, ref overflow);
	}

	internal int GetNegativeDiff(int fontIndex, byte boundaryChar)
	{
		FontFile font = FontFile.EmptyInstance;
		int result = 0;
		if (font == FontFile.EmptyInstance)
		{
			return 0;
		}
		if (result <= 0)
		{
			return 0;
		}
		// The reverse difference of GetPositiveDiff: this font's left class index minus that of
		// FontFile.EmptyInstance, with results of 0 or less returning 0.
		int num = fonts[fontIndex].bhbm().GetLeftClassIndex(boundaryChar) - font.GetLeftClassIndex(boundaryChar);
		if (num <= 0)
		{
			return 0;
		}
		bool overflow = false;
		return SafeIntMath.MulRound(num, result, 1000, ref overflow);
	}
}
