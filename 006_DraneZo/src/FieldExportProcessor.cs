/*
 * Rebuilds and checks the character-code mappings of the font object that link.gsmo yields, when
 * that object is a GlyphRun2. Start, ApplySymbolMapping and Stop fetch the run's font program and
 * edit its furk map between Compact and Flush calls. Stop also writes the program back as a newly
 * compressed stream, or creates and attaches one when the run had none and the map ended up
 * non-empty. Resume scans the program's stream with a small tokenizer for the name after
 * /ZapfDingbats and relabels the program with hyphens in place of spaces. ValidateFontEmbedding
 * accepts, rewrites or reports the run's program, and may build a new program from link.gsmo's
 * entries.
 */
using DraneZo;
using System.Collections.Generic;
using System.Text;
using System.IO;

internal class FieldExportProcessor : IStateMachine2
{
	/// <summary>
	/// Every public method reads its glyph run and entries through link.gsmo and its options
	/// through link.Extra, so one instance works on whatever link currently points at.
	/// </summary>
	protected PathLink link;

	/// <summary>
	/// Created on first use by GetErrorCodeMap and then reused for the life of this instance.
	/// </summary>
	protected ErrorCodeMap errorCodeMap;

	/// <summary>
	/// The whitespace set used by SkipWhitespace, IsWhitespace and TrimTrailingToken.
	/// </summary>
	protected static string whitespaceChars = StringTable5.Lookup(-844158682);

	/// <summary>
	/// ReadNameToken stops only at '[' or ']' (or a delimiter), not at whitespace, so a name read
	/// this way can contain spaces.
	/// </summary>
	protected static string nameTerminators = "[]";

	public FieldExportProcessor(PathLink pathLink)
	{
		link = pathLink;
	}

	private ErrorCodeMap GetErrorCodeMap()
	{
		if (errorCodeMap == null)
		{
			errorCodeMap = new ErrorCodeMap();
		}
		return errorCodeMap;
	}

	public void Start()
	{
		// A run that is not a GlyphRun2, or one with no font program, leaves everything unchanged.
		GlyphRun2 glyphRun = link.gsmo.__nfdba9b1932336ea9e0d8addd() as GlyphRun2;
		if (glyphRun == null)
		{
			return;
		}
		FontProgramHolder fontProgram = glyphRun.__n6986dd290cd8d50328a491e5();
		if (fontProgram == null)
		{
			return;
		}
		Dictionary<uint, KeyValuePair<int, int>> dictionary = new Dictionary<uint, KeyValuePair<int, int>>();
		ListWidthMap widthMap = (ListWidthMap)fontProgram.furk();
		int key;
		// Only characters whose one-element key is already in gfhv are remapped. Pairs are
		// collected first and applied afterwards, so the maps are not changed while keys are being
		// enumerated.
		foreach (char key2 in link.gsmo.haaz().Keys)
		{
			key = key2;
			if (widthMap.gfhv.ContainsKey(new List<int> { key }))
			{
				uint key3 = fontProgram.furk().__n69d619d717e0c84e7a1b4f3c(key);
				// The pair keeps the old character for ReplaceCharacterMapping to find, plus the
				// replacement from CharUtil2.eigl.
				KeyValuePair<int, int> value = new KeyValuePair<int, int>(key, CharUtil2.eigl(key2, glyphRun.__nfdba9b1932336ea9e0d8addd()));
				dictionary.Add(key3, value);
			}
		}
		foreach (uint key4 in dictionary.Keys)
		{
			ReplaceCharacterMapping(fontProgram, key4, dictionary[key4].Key, dictionary[key4].Value);
		}
	}

	public void ApplySymbolMapping()
	{
		GlyphRun2 glyphRun = link.gsmo.__nfdba9b1932336ea9e0d8addd() as GlyphRun2;
		if (glyphRun == null)
		{
			return;
		}
		FontProgramHolder fontProgram = glyphRun.__n6986dd290cd8d50328a491e5();
		if (fontProgram == null)
		{
			return;
		}
		Dictionary<uint, KeyValuePair<int, int>> dictionary = new Dictionary<uint, KeyValuePair<int, int>>();
		// Keys that hold more than one value are skipped; only single characters that pass
		// CharUtil2.eigm and appear in SymbolMapper's forward map are replaced.
		foreach (List<int> key in ((ListWidthMap)fontProgram.furk()).gfhv.Keys)
		{
			if (key.Count == 1)
			{
				char c = (char)key[0];
				if (CharUtil2.eigm(c) && SymbolMapper.GetForwardMap().ContainsKey(c))
				{
					uint key2 = fontProgram.furk().__n858d529008e1ced5cc92a2b4(key);
					KeyValuePair<int, int> value = new KeyValuePair<int, int>((int)c, (int)SymbolMapper.GetForwardMap()[c]);
					dictionary.Add(key2, value);
				}
			}
		}
		foreach (uint key3 in dictionary.Keys)
		{
			ReplaceCharacterMapping(fontProgram, key3, dictionary[key3].Key, dictionary[key3].Value);
		}
	}

	public void Resume()
	{
		GlyphRun2 glyphRun = link.gsmo.__nfdba9b1932336ea9e0d8addd() as GlyphRun2;
		if (glyphRun == null)
		{
			return;
		}
		FontProgramHolder fontProgram = glyphRun.__n6986dd290cd8d50328a491e5();
		// Stays empty when no /ZapfDingbats token is found, and the relabel below is then skipped.
		string text = string.Empty;
		if (fontProgram == null || fontProgram.GetContext() == null)
		{
			return;
		}
		StreamReader streamReader = new StreamReader(fontProgram.GetContext().__nb86fcbca087e7fd5a0207988().__n17cef8989d57d11ddcf4d48c());
		try
		{
			// Every occurrence is read, so when the stream has several, the name after the last
			// one wins.
			while (!MathHelper.apci(streamReader))
			{
				if (ReadToken(streamReader).ToString() == "/ZapfDingbats")
				{
					StringBuilder stringBuilder = ReadNameToken(streamReader);
					// Drops the first character of the name token, which is kept when
					// ReadNameToken starts reading.
					stringBuilder.Remove(0, 1);
					text = stringBuilder.ToString();
				}
			}
		}
		finally
		{
			streamReader.Dispose();
		}
		// The program is relabelled only when the name contains a space; for example, "Foo Bar"
		// becomes "Foo-Bar".
		if (text.IndexOf(' ') != -1)
		{
			fontProgram.SetLabel(text.Replace(' ', '-'));
			fontProgram.furk().__n4be72720cc09fd5fa2d1daba();
		}
	}

	public void Stop()
	{
		GlyphRun2 glyphRun = link.gsmo.__nfdba9b1932336ea9e0d8addd() as GlyphRun2;
		if (glyphRun == null)
		{
			return;
		}
		SectionWriter2 writer = new SectionWriter2(glyphRun);
		FontProgramHolder fontProgram;
		fontProgram = glyphRun.__n6986dd290cd8d50328a491e5();
		// With no program on the run, a new one is loaded under the run's name with spaces turned
		// into hyphens. An existing program only gets that label when its own label is empty.
		if (fontProgram == null)
		{
			string name = glyphRun.__n2f2a7848ef28059e651c963b().Replace(' ', '-');
			fontProgram = (FontProgramHolder)ImageReader.bswc(CharClassMatcher.LoadOptions2.gsps, name, true);
		}
		else if (string.IsNullOrEmpty(fontProgram.GetLabel()))
		{
			fontProgram.SetLabel(glyphRun.__n2f2a7848ef28059e651c963b().Replace(' ', '-'));
		}
		bool flag = false;
		fontProgram.furk().Compact();
		foreach (CharMapEntry item in link.gsmo.haaq())
		{
			// An entry whose code Remove reports as present is skipped without adding a new
			// mapping for it.
			if (fontProgram.furk().Remove(item.getz()))
			{
				continue;
			}
			// A zero value falls back to a space. For FontFile2 descriptors a space is then
			// replaced with the encoding's character for the code's Version2, if that character is
			// nonzero.
			char value = ((item.geub() == '\0') ? ' ' : item.geub());
			IFontDescriptor descriptor = link.gsmo.habk();
			if (descriptor is FontFile2 && value == ' ')
			{
				Version2 version = glyphRun.__naf64ae9e169dfff8304d420d().__n16df884a9cea3140c43d6593((int)item.getz()) as Version2;
				if (version != null && version != Version2.GetZero())
				{
					char c = (char)((FontFile2)descriptor).GetEncoding().__n293fdb3768f79a12f53005e9(version);
					if (c != 0)
					{
						value = c;
					}
				}
			}
			// Set as soon as any entry reaches this point, so it is false only when there were no
			// entries or every one was skipped.
			if (!flag)
			{
				flag = true;
			}
			fontProgram.furk().__n8bf85e528fbfdca77a339d8b(item.getz(), value);
		}
		fontProgram.furk().Flush();
		// An existing program is rewritten only if something was added to it. A new program is
		// attached only when its map has entries, so an empty result leaves the run without a
		// program.
		if (glyphRun.__n6986dd290cd8d50328a491e5() != null && flag)
		{
			// The program is serialized by SectionWriter2, passed through the boqq cipher, and
			// stored with the matching boqq array into the program's own context.
			byte[] content = CipherFactory.Create(FilterKind.boqq).__n6c04551140b4a8a87170a6d6(writer.__nd8419cefb82214596d461213(fontProgram));
			fontProgram.GetContext().__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.Create(FilterKind.boqq), fontProgram.GetContext(), new MemoryStream(content));
			return;
		}
		if (glyphRun.__n6986dd290cd8d50328a491e5() == null && fontProgram.furk().GetCount() != 0)
		{
			Appearance appearance = PdfObjectFactory.fpxy(glyphRun);
			IFlowNode node = PdfObjectFactory.fpxr(glyphRun, glyphRun.GetStyle().__nef2440aa2bac8786f18bb920(), 0, appearance);
			byte[] content2 = CipherFactory.Create(FilterKind.boqq).__n6c04551140b4a8a87170a6d6(writer.__nd8419cefb82214596d461213(fontProgram));
			// The fresh program needs a context node built from the run's appearance before its
			// stream can be stored, and it is then attached to the run.
			fontProgram.SetContext(node.__n2ac0737d8fb08834d040709b());
			fontProgram.GetContext().__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.Create(FilterKind.boqq), fontProgram.GetContext(), new MemoryStream(content2));
			glyphRun.__n829b34d5c3a64aca8bbc39c2(fontProgram);
		}
	}

	public virtual void ValidateFontEmbedding()
	{
		GlyphRun2 glyphRun = link.gsmo.__nfdba9b1932336ea9e0d8addd() as GlyphRun2;
		if (glyphRun == null)
		{
			return;
		}
		// An existing program is either rewritten or, if it fails IsFontProgramValid, reported,
		// and it is replaced only when link.Extra.__n8fe143f3fe5076b03f6f47df() is true.
		if (glyphRun.__n6986dd290cd8d50328a491e5() != null)
		{
			if (IsFontProgramValid(glyphRun.__n6986dd290cd8d50328a491e5()))
			{
				RewriteFontProgram(glyphRun);
			}
			else
			{
				link.Destination.__n1a331d261e5498f4ca6e59ab("NFontEmbedding_FontNotEmbedded", StringTable5.Lookup(-844114651), glyphRun.GetDepth(), link.Index, string.Format(StringTable5.Lookup(-844114647), DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(glyphRun)), true);
				if (link.Extra.__n8fe143f3fe5076b03f6f47df())
				{
					CreateFontProgram(glyphRun);
				}
			}
			return;
		}
		bool exportable;
		if (glyphRun is FontObject)
		{
			FontObject fontObject = (FontObject)glyphRun;
			// A FontObject with no entries counts as exportable. Otherwise it needs a non-null
			// encoding that passes ebil and encodes every entry's code.
			exportable = link.gsmo.haaq().Length == 0 || (IsFieldExportable(fontObject) && AreAllCodesEncoded(fontObject, link.gsmo.haaq()));
		}
		else if (glyphRun is FontDescriptorObject)
		{
			exportable = IsFieldExportable(glyphRun as FontDescriptorObject);
		}
		else if (glyphRun is CffFont)
		{
			exportable = IsFieldExportable(glyphRun as CffFont);
		}
		else
		{
			exportable = false;
		}
		if (!exportable)
		{
			link.Destination.__n1a331d261e5498f4ca6e59ab("NFontEmbedding_FontNotEmbedded", StringTable5.Lookup(-844114651), glyphRun.GetDepth(), link.Index, string.Format(StringTable5.Lookup(-844114461), DocumentLocator.GetDefault().__ncb3b3340363bfae39a7d0179(glyphRun)), true);
			// The same link.Extra check makes RewriteFontProgram return early, so when it is true
			// neither path writes a program.
			if (!link.Extra.__n40a05eb6d9950b9b72afda98())
			{
				CreateFontProgram(glyphRun);
			}
		}
	}

	private void CreateFontProgram(GlyphRun2 glyphRun)
	{
		string name = GetFontName(glyphRun);
		FontProgramHolder fontProgram = (FontProgramHolder)ImageReader.bswc(CharClassMatcher.LoadOptions2.gsps, name, true);
		fontProgram.furk().Compact();
		foreach (CharMapEntry item in link.gsmo.haaq())
		{
			// The entry's single value is preferred; when it is zero but HasOutputValues holds,
			// the geuc array is mapped, and entries with no output map to a space.
			if (HasOutputValues(item))
			{
				if (item.geub() != 0)
				{
					fontProgram.furk().__n5fda46c6e340fea460f0ff1c(item.getz(), item.geub());
				}
				else
				{
					fontProgram.furk().__n5fda46c6e340fea460f0ff1c(item.getz(), item.geuc());
				}
			}
			else
			{
				fontProgram.furk().__n5fda46c6e340fea460f0ff1c(item.getz(), ' ');
			}
		}
		fontProgram.furk().Flush();
		SectionWriter2 writer = new SectionWriter2(glyphRun);
		Appearance appearance = PdfObjectFactory.fpxy(glyphRun);
		IFlowNode node = PdfObjectFactory.fpxr(glyphRun, glyphRun.GetStyle().__nef2440aa2bac8786f18bb920(), 0, appearance);
		byte[] content = CipherFactory.Create(FilterKind.boqq).__n6c04551140b4a8a87170a6d6(writer.__nd8419cefb82214596d461213(fontProgram));
		fontProgram.SetContext(node.__n2ac0737d8fb08834d040709b());
		fontProgram.GetContext().__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.Create(FilterKind.boqq), fontProgram.GetContext(), new MemoryStream(content));
		glyphRun.__n829b34d5c3a64aca8bbc39c2(fontProgram);
	}

	internal static bool HasOutputValues(CharMapEntry entry)
	{
		// For example, geub 0 with geuc {0, -1} gives false, while geub 0 with geuc {0, 65} gives
		// true; any positive geub gives true without checking the array.
		if (entry.geub() == '\0' && entry.geuc().Length == 0)
		{
			return false;
		}
		if (entry.geub() > '\0')
		{
			return true;
		}
		int[] array = entry.geuc();
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] > 0)
			{
				return true;
			}
		}
		return false;
	}

	private bool IsFontProgramValid(FontProgramHolder fontProgram)
	{
		// Each range must have equal second bound elements; a range whose low and high bounds
		// differ there rejects the program.
		foreach (CharClassMatcher.TwoByteRange item in fontProgram.furj)
		{
			if (item.GetLowBounds()[1] != item.GetHighBounds()[1])
			{
				return false;
			}
		}
		// The per-code check is skipped when the format value is zero or PDF_A_1B; otherwise every
		// key's value must pass MathHelper.apcu.
		if (link.Extra.__nf4f98bfb671bc6b66eb261e2() != 0 && link.Extra.__nf4f98bfb671bc6b66eb261e2() != PdfFormat.PDF_A_1B)
		{
			uint[] array = ((IIdMap)fontProgram.furk()).GetAllKeys();
			for (int i = 0; i < array.Length; i++)
			{
				if (!MathHelper.apcu(fontProgram.furk().__n12174e3cf82f8b81abfd1eb1(array[i])))
				{
					return false;
				}
			}
		}
		return true;
	}

	private bool AreAllCodesEncoded(FontObject fontObject, CharMapEntry[] entries)
	{
		FontEncodingBase encoding = fontObject.ejvg();
		// Returns true for an empty array; the first code the encoding rejects gives false.
		foreach (CharMapEntry entry in entries)
		{
			if (!encoding.__nbc938742be23530291358c03(entry.getz()))
			{
				return false;
			}
		}
		return true;
	}

	private void RewriteFontProgram(GlyphRun2 glyphRun)
	{
		if (link.Extra.__n40a05eb6d9950b9b72afda98())
		{
			return;
		}
		SectionWriter2 writer = new SectionWriter2(glyphRun);
		// The label is reset to the run's hyphenated name before the program is serialized, so the
		// stored stream carries that name.
		glyphRun.__n6986dd290cd8d50328a491e5().SetLabel(GetFontName(glyphRun));
		Appearance appearance = glyphRun.__n6986dd290cd8d50328a491e5().GetContext();
		byte[] content = CipherFactory.Create(FilterKind.boqq).__n6c04551140b4a8a87170a6d6(writer.__nd8419cefb82214596d461213(glyphRun.__n6986dd290cd8d50328a491e5()));
		appearance.__nb86fcbca087e7fd5a0207988().__n4be72720cc09fd5fa2d1daba(ArrayFactory.Create(FilterKind.boqq), appearance, new MemoryStream(content));
	}

	private static string GetFontName(GlyphRun2 glyphRun)
	{
		return glyphRun.__n2f2a7848ef28059e651c963b().Replace(' ', '-');
	}

	protected void ReplaceCharacterMapping(FontProgramHolder fontProgram, uint code, int oldValue, int newValue)
	{
		ListWidthMap widthMap = (ListWidthMap)fontProgram.furk();
		// Nothing changes unless the code is in gfhu and the old character is in gfhv. The code's
		// entry list is cleared and the old key removed before the new value is added between
		// Compact and Flush.
		if (widthMap.gfhu.ContainsKey(code) && widthMap.gfhv.ContainsKey(new List<int> { oldValue }))
		{
			widthMap.gfhu[code].Clear();
			widthMap.gfhv.Remove(new List<int> { oldValue });
			widthMap.Compact();
			widthMap.__n5fda46c6e340fea460f0ff1c(code, newValue);
			widthMap.Flush();
		}
	}

	protected StringBuilder ReadToken(StreamReader reader)
	{
		StringBuilder stringBuilder = new StringBuilder();
		SkipWhitespace(reader);
		// A token that starts with '<' or '>' runs to the next whitespace and may contain further
		// delimiters. Any other token also stops before a delimiter.
		if (IsDelimiter(reader))
		{
			while (!MathHelper.apci(reader) && !IsWhitespace(reader))
			{
				stringBuilder.Append((char)reader.Read());
			}
		}
		else
		{
			while (!MathHelper.apci(reader) && !IsWhitespace(reader) && !IsDelimiter(reader))
			{
				stringBuilder.Append((char)reader.Read());
			}
		}
		// Whitespace after the token is consumed too, so the next read starts at a token or at the
		// stream's end.
		SkipWhitespace(reader);
		return stringBuilder;
	}

	protected StringBuilder ReadNameToken(StreamReader reader)
	{
		StringBuilder stringBuilder = new StringBuilder();
		SkipWhitespace(reader);
		if (IsDelimiter(reader))
		{
			while (!MathHelper.apci(reader) && !IsWhitespace(reader, nameTerminators))
			{
				stringBuilder.Append((char)reader.Read());
			}
		}
		else
		{
			while (!MathHelper.apci(reader) && !IsWhitespace(reader, nameTerminators) && !IsDelimiter(reader))
			{
				stringBuilder.Append((char)reader.Read());
			}
		}
		SkipWhitespace(reader);
		// Removes a trailing "def" keyword, together with the whitespace before it, from the
		// collected name.
		TrimTrailingToken(stringBuilder);
		return stringBuilder;
	}

	protected void TrimTrailingToken(StringBuilder builder)
	{
		int i;
		// Walks back over trailing whitespace to the last other character; index 0 is never
		// examined.
		for (i = builder.Length - 1; i > 0 && MathHelper.apcg(whitespaceChars, builder[i]); i--)
		{
		}
		if (i - 2 >= 0 && builder[i] == 'f' && builder[i - 1] == 'e' && builder[i - 2] == 'd')
		{
			i -= 2;
			int num = i - 1;
			while (num > 0 && MathHelper.apcg(whitespaceChars, builder[num]))
			{
				num--;
			}
			// If no whitespace precedes "def", the cut starts at the 'd'; otherwise it starts at
			// the first whitespace character of that run. Everything from there to the end is
			// removed.
			int startIndex = ((num != i - 1) ? (num + 1) : i);
			builder.Remove(startIndex, builder.Length - startIndex);
		}
	}

	protected void SkipWhitespace(StreamReader reader)
	{
		while (!MathHelper.apci(reader) && IsWhitespace(reader))
		{
			reader.Read();
		}
	}

	protected void SkipWhitespace(StreamReader reader, string chars)
	{
		while (!MathHelper.apci(reader) && IsWhitespace(reader, chars))
		{
			reader.Read();
		}
	}

	protected bool IsWhitespace(StreamReader reader)
	{
		return MathHelper.apcg(whitespaceChars, ((char)reader.Peek()).ToString());
	}

	protected bool IsWhitespace(StreamReader reader, string chars)
	{
		return MathHelper.apcg(chars, ((char)reader.Peek()).ToString());
	}

	protected bool IsDelimiter(StreamReader reader)
	{
		return MathHelper.apcg("<>", ((char)reader.Peek()).ToString());
	}

	protected virtual bool IsFieldExportable(FontDescriptorObject descriptor)
	{
		// A descriptor is rejected when its __n1a8e43fac88cba15b9007bcf() is null or carries the
		// Symbolic flag; only non-symbolic ones go on to ConformanceHelper.ebik.
		if (descriptor.__n1a8e43fac88cba15b9007bcf() != null && (descriptor.__n1a8e43fac88cba15b9007bcf().__n0808d3e08364848efb2d5213() & FontFlags2.Symbolic) == 0)
		{
			return ConformanceHelper.ebik(descriptor);
		}
		return false;
	}

	protected bool IsFieldExportable(CffFont font)
	{
		// If ebik fails, the font can still qualify when every name in its encoding passes
		// AreFieldNamesValid.
		if (ConformanceHelper.ebik(font))
		{
			return true;
		}
		return AreFieldNamesValid(font);
	}

	protected bool IsFieldExportable(FontObject fontObject)
	{
		if (fontObject.ejvg() != null)
		{
			return ConformanceHelper.ebil(fontObject);
		}
		return false;
	}

	protected bool AreFieldNamesValid(GlyphRun2 glyphRun)
	{
		EncodingData encodingData = glyphRun.__naf64ae9e169dfff8304d420d() as EncodingData;
		if (encodingData == null)
		{
			return false;
		}
		// A name fails if CharUtil.ayvn and the error code map both return zero for it, or if the
		// encoding's own lookup returns zero. An empty list passes.
		string[] array = encodingData.happ().__ndd8b307ccad501b3c2de00b2();
		foreach (string key in array)
		{
			if (CharUtil.ayvn(key) == 0 && GetErrorCodeMap().__nf42ee46420b94ed3cdec66ab(key) == 0)
			{
				return false;
			}
			if (encodingData.happ().__nf42ee46420b94ed3cdec66ab(key) == 0)
			{
				return false;
			}
		}
		return true;
	}
}
