using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraneZo.IR
{
	internal class FontEncodingProcessor : IStateToggle
	{
		/// <summary>
		/// The slot whose Font, Options, Layout and PageIndex drive every repair method below; all
		/// of them start from Host.Font.GetMetrics().
		/// </summary>
		protected SignatureSlot Host;

		/// <summary>
		/// Created only on first use by GetLookupTable, because only HasAllGlyphNames needs it.
		/// </summary>
		protected EntryTable4 LookupTable;

		/// <summary>
		/// A one-element list reused as a lookup key into UnitsToCode. Each use overwrites index 0
		/// before the lookup, so the list's content is only meaningful right after it is set.
		/// </summary>
		private readonly List<int> singleUnit = new List<int>(1) { 0 };

		/// <summary>
		/// The character sets behind the peek and skip helpers and TrimDefKeyword; their content
		/// comes from StringDecoder2 and is used as given.
		/// </summary>
		protected static string WhitespaceChars = StringDecoder2.GetString(1581184518);

		protected static string DelimiterChars = StringDecoder2.GetString(1581184532);

		public FontEncodingProcessor(SignatureSlot host)
		{
			Host = host;
		}

		private EntryTable4 GetLookupTable()
		{
			if (LookupTable == null)
			{
				LookupTable = new EntryTable4();
			}
			return LookupTable;
		}

		public void ApplyCharCodeMapping()
		{
			BoundElement element = Host.Font.GetMetrics() as BoundElement;
			if (element == null)
			{
				return;
			}
			ChartHost host = element.GetOwner();
			if (host == null)
			{
				return;
			}
			// Pairs are gathered first and replaced afterwards, because ReplaceMappingEntry
			// changes the code map and also overwrites singleUnit.
			Dictionary<uint, KeyValuePair<int, int>> dictionary = new Dictionary<uint, KeyValuePair<int, int>>();
			foreach (char key in Host.Font.GetCharMap().Keys)
			{
				int c = key;
				singleUnit[0] = c;
				// A character is remapped only if the current ToUnicode map already has it as a
				// one-unit value; its code is then pointed at the value from SymbolCharMapper.
				if (((CodeMap2)host.GetContext()).UnitsToCode.ContainsKey(singleUnit))
				{
					uint code = host.GetContext().GetCodeForUnit(c);
					dictionary.Add(code, new KeyValuePair<int, int>(c, SymbolCharMapper.MapSymbolChar(key, element.GetMetrics())));
				}
			}
			foreach (uint code in dictionary.Keys)
			{
				ReplaceMappingEntry(host, code, dictionary[code].Key, dictionary[code].Value);
			}
		}

		public void ApplySymbolCharMapping()
		{
			BoundElement element = Host.Font.GetMetrics() as BoundElement;
			if (element == null)
			{
				return;
			}
			ChartHost host = element.GetOwner();
			if (host == null)
			{
				return;
			}
			// Collecting before replacing matters here: the loop enumerates UnitsToCode.Keys, and
			// ReplaceMappingEntry removes from that dictionary, which would break a live
			// enumeration.
			Dictionary<uint, KeyValuePair<int, int>> dictionary = new Dictionary<uint, KeyValuePair<int, int>>();
			foreach (List<int> key in ((CodeMap2)host.GetContext()).UnitsToCode.Keys)
			{
				// Only one-unit values that are private-use characters and also have an entry in
				// the symbol map are rewritten.
				if (key.Count == 1 && SymbolCharMapper.IsPrivateUseChar((char)key[0]) && SymbolCharMap.GetToSymbolMap().ContainsKey((char)key[0]))
				{
					uint code = host.GetContext().GetCode(key);
					dictionary.Add(code, new KeyValuePair<int, int>(key[0], SymbolCharMap.GetToSymbolMap()[(char)key[0]]));
				}
			}
			foreach (uint code in dictionary.Keys)
			{
				ReplaceMappingEntry(host, code, dictionary[code].Key, dictionary[code].Value);
			}
		}

		public void ApplySpacedNameFix()
		{
			BoundElement element = Host.Font.GetMetrics() as BoundElement;
			if (element == null)
			{
				return;
			}
			ChartHost host = element.GetOwner();
			string q = string.Empty;
			if (host == null || host.GetLayout() == null)
			{
				return;
			}
			StreamReader streamReader = new StreamReader(host.GetLayout().GetStorage().GetDecodedStream());
			try
			{
				while (!PdfUtility.AtEndOfStream(streamReader))
				{
					// Tokens are read one after another until the stream ends, so if "/CMapName"
					// occurs more than once, the last value read is the one kept.
					if (ReadToken(streamReader).ToString() == "/CMapName")
					{
						// The value runs up to the first DelimiterChars character, has any
						// trailing "def" stripped, and then loses its first character, so q holds
						// the name without its leading character.
						StringBuilder stringBuilder = ReadUntilDelimiter(streamReader);
						stringBuilder.Remove(0, 1);
						q = stringBuilder.ToString();
					}
				}
			}
			finally
			{
				streamReader.Dispose();
			}
			// The name is rewritten only when it contains a space, for example "A B" becomes
			// "A-B"; the context is then trimmed.
			if (q.IndexOf(' ') != -1)
			{
				host.SetDescription(q.Replace(' ', '-'));
				host.GetContext().Trim();
			}
		}

		public void RebuildFontProgram()
		{
			BoundElement element = Host.Font.GetMetrics() as BoundElement;
			if (element == null)
			{
				return;
			}
			LutTextWriter writer = new LutTextWriter(element);
			ChartHost host = element.GetOwner();
			// Set to true once any character key is written into the map. It decides whether an
			// existing stream is re-encoded.
			bool flag;
			// Without an existing ToUnicode map, a new one is created and named from the
			// PostScript name with spaces turned into hyphens. It stays detached until the end of
			// the method.
			if (host == null)
			{
				string name = element.GetPostScriptName().Replace(' ', '-');
				host = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.ToUnicode, name, true);
			}
			else if (string.IsNullOrEmpty(host.GetDescription()))
			{
				host.SetDescription(element.GetPostScriptName().Replace(' ', '-'));
			}
			flag = false;
			// Compact is called before the Set calls and Reset after them, the same bracket that
			// RebuildFont and ReplaceMappingEntry use around their edits.
			host.GetContext().Compact();
			FontCharacterKey[] array = Host.Font.GetCharacterKeys();
			for (int i = 0; i < array.Length; i++)
			{
				FontCharacterKey key = array[i];
				// Codes the context reports as reserved keep their current mapping.
				if (host.GetContext().IsReserved(key.GetFontId()))
				{
					continue;
				}
				// A key with no symbol falls back to a space. For OpenType programs, that fallback
				// is replaced by the Unicode value the program's encoding gives for the glyph
				// span, when it is non-zero.
				char c = ((key.GetSymbol() != 0) ? key.GetSymbol() : ' ');
				IDocumentNode3 program = Host.Font.GetFontProgram();
				if (program is OpenTypeFont && c == ' ')
				{
					SymbolKey symbol = element.GetTextLayout().GetSpan((int)key.GetFontId()) as SymbolKey;
					if (symbol != null && symbol != SymbolKey.GetEmpty())
					{
						char mapped = (char)((OpenTypeFont)program).Encoding().GetUnicode(symbol);
						if (mapped != 0)
						{
							c = mapped;
						}
					}
				}
				if (!flag)
				{
					flag = true;
				}
				host.GetContext().Set(key.GetFontId(), (int)c);
			}
			host.GetContext().Reset();
			// An existing map is re-encoded with FlateDecode in place, but only if at least one
			// key was written. A newly created map gets a new stream and dictionary object,
			// numbered with the document's next object number, only if it has code space ranges;
			// it is then attached as the owner.
			if (element.GetOwner() != null && flag)
			{
				byte[] data = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(writer.Serialize(host), Array.Empty<object>());
				host.GetLayout().GetStorage().SetData(ResultFactory3.CreateByKind(ObjectKind3.FlateDecode), host.GetLayout(), new MemoryStream(data));
			}
			else if (element.GetOwner() == null && host.GetContext().CodeSpaceCount() != 0)
			{
				PdfStream stream = PdfObjectFactory.CreateStream((DocumentContext)element);
				IChannelState dictionary = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)element, element.GetDocument().GetNextObjectNumber(), 0, stream);
				byte[] data = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(writer.Serialize(host), Array.Empty<object>());
				host.SetLayout(dictionary.GetAbma());
				host.GetLayout().GetStorage().SetData(ResultFactory3.CreateByKind(ObjectKind3.FlateDecode), host.GetLayout(), new MemoryStream(data));
				element.SetOwner(host);
			}
		}

		public virtual void ValidateAndFix()
		{
			BoundElement element = Host.Font.GetMetrics() as BoundElement;
			if (element == null)
			{
				return;
			}
			// An element that already has a ToUnicode map is either rewritten, when its code
			// ranges pass HasValidCodeRanges, or reported and optionally rebuilt from scratch.
			if (element.GetOwner() != null)
			{
				if (HasValidCodeRanges(element.GetOwner()))
				{
					RewriteCMap(element);
				}
				else
				{
					Host.Options.LogProblem("Resources generation", "Resource duplication in text runs", element.GetLocation(), Host.PageIndex, string.Format("{0} - text run has invalid resources and will be ignored with removing of font data. Text runs with invalid resources have not been added in the result document.", DocumentAccess.GetDefaultSettings().Describe(element)), true);
					if (Host.Layout.RebuildInvalidFonts())
					{
						RebuildFont(element);
					}
				}
				return;
			}
			bool flag;
			if (element is PdfFontWrapper)
			{
				PdfFontWrapper font = (PdfFontWrapper)element;
				// A wrapped PDF font needs no rebuild when it has no character keys. Otherwise it
				// needs one unless it is eligible and its font object has a glyph for every key's
				// id.
				flag = Host.Font.GetCharacterKeys().Length == 0 || (IsEligibleForRebuild(font) && FontContainsAllCodes(font, Host.Font.GetCharacterKeys()));
			}
			else
			{
				// Any other element type makes flag false, so it is always reported and rebuilt
				// unless original fonts are kept.
				flag = element switch
				{
					SpectrumChannel channel => IsEligibleForRebuild(channel), 
					TextMeasurer7 measurer => IsEligibleForRebuild(measurer), 
					_ => false, 
				};
			}
			if (!flag)
			{
				Host.Options.LogProblem("Resources generation", "Resource duplication in text runs", element.GetLocation(), Host.PageIndex, string.Format(StringDecoder2.GetString(1581145452), DocumentAccess.GetDefaultSettings().Describe(element)), true);
				if (!Host.Layout.KeepOriginalFonts())
				{
					RebuildFont(element);
				}
			}
		}

		private void RebuildFont(BoundElement element)
		{
			// Builds a fresh ToUnicode map for every character key, encodes it with FlateDecode
			// into a new stream object, and sets it as the element's owner, replacing any previous
			// one.
			string fontName = GetNormalizedFontName(element);
			ChartHost host = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.ToUnicode, fontName, true);
			host.GetContext().Compact();
			FontCharacterKey[] array = Host.Font.GetCharacterKeys();
			foreach (FontCharacterKey key in array)
			{
				// A defined key maps to its symbol when it has one, otherwise to its index
				// sequence. An undefined key maps to a space, so every key still gets an entry.
				if (IsEncodingEntryDefined(key))
				{
					if (key.GetSymbol() != 0)
					{
						host.GetContext().Add7(key.GetFontId(), key.GetSymbol());
					}
					else
					{
						host.GetContext().Add4(key.GetFontId(), key.GetIndices());
					}
				}
				else
				{
					host.GetContext().Add7(key.GetFontId(), ' ');
				}
			}
			host.GetContext().Reset();
			LutTextWriter writer = new LutTextWriter(element);
			PdfStream stream = PdfObjectFactory.CreateStream((DocumentContext)element);
			IChannelState dictionary = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)element, element.GetDocument().GetNextObjectNumber(), 0, stream);
			byte[] data = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(writer.Serialize(host), Array.Empty<object>());
			host.SetLayout(dictionary.GetAbma());
			host.GetLayout().GetStorage().SetData(ResultFactory3.CreateByKind(ObjectKind3.FlateDecode), host.GetLayout(), new MemoryStream(data));
			element.SetOwner(host);
		}

		/// <summary>
		/// Returns true when the key has a non-zero symbol, or when any index is positive. For
		/// example, symbol 0 with indices {0, -1} gives false, and symbol 0 with {0, 5} gives true.
		/// </summary>
		internal static bool IsEncodingEntryDefined(FontCharacterKey key)
		{
			if (key.GetSymbol() == 0 && key.GetIndices().Length == 0)
			{
				return false;
			}
			if (key.GetSymbol() > '\0')
			{
				return true;
			}
			int[] array = key.GetIndices();
			foreach (int index in array)
			{
				if (index > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Fails as soon as a two-byte range's bounds differ at position 1. For targets other than
		/// PDF/A-1a and PDF/A-1b, it also requires the first unit of every mapped id to pass
		/// IsValidNonBomChar.
		/// </summary>
		private bool HasValidCodeRanges(ChartHost host)
		{
			foreach (RuleSetBase.TwoByteRange range in host.Subscribers)
			{
				if (range.GetLowerBound()[1] != range.GetUpperBound()[1])
				{
					return false;
				}
			}
			if (Host.Layout.GetTargetFormat() != DraneZo.PdfFormat.PDF_A_1A && Host.Layout.GetTargetFormat() != DraneZo.PdfFormat.PDF_A_1B)
			{
				foreach (uint id in ((IObjectIdPool)host.GetContext()).GetAllIds())
				{
					if (!PdfUtility.IsValidNonBomChar(host.GetContext().GetFirstUnit(id)))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns false at the first key whose font id has no glyph in the font object; an empty
		/// key array gives true.
		/// </summary>
		private bool FontContainsAllCodes(PdfFontWrapper font, FontCharacterKey[] keys)
		{
			FontBase fontObject = font.GetFontObject();
			foreach (FontCharacterKey key in keys)
			{
				if (!fontObject.HasGlyph(key.GetFontId()))
				{
					return false;
				}
			}
			return true;
		}

		private void RewriteCMap(BoundElement element)
		{
			// When original fonts are kept, the existing map is left untouched, including its
			// name.
			if (Host.Layout.KeepOriginalFonts())
			{
				return;
			}
			LutTextWriter writer = new LutTextWriter(element);
			element.GetOwner().SetDescription(GetNormalizedFontName(element));
			PdfStream stream = element.GetOwner().GetLayout();
			byte[] data = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(writer.Serialize(element.GetOwner()), Array.Empty<object>());
			stream.GetStorage().SetData(ResultFactory3.CreateByKind(ObjectKind3.FlateDecode), stream, new MemoryStream(data));
		}

		private static string GetNormalizedFontName(BoundElement element)
		{
			return element.GetPostScriptName().Replace(' ', '-');
		}

		/// <summary>
		/// The entry is replaced only if the code is present and the unit is a one-unit value. The
		/// code's units are cleared, the reverse entry is removed, and the code is re-added with
		/// the replacement inside a Compact/Reset bracket.
		/// </summary>
		protected void ReplaceMappingEntry(ChartHost host, uint code, int unit, int replacement)
		{
			CodeMap2 codeMap = (CodeMap2)host.GetContext();
			singleUnit[0] = unit;
			if (codeMap.CodeToUnits.ContainsKey(code) && codeMap.UnitsToCode.ContainsKey(singleUnit))
			{
				codeMap.CodeToUnits[code].Clear();
				codeMap.UnitsToCode.Remove(singleUnit);
				codeMap.Compact();
				codeMap.Add9(code, replacement);
				codeMap.Reset();
			}
		}

		/// <summary>
		/// Skips leading whitespace and reads until whitespace or a '\0'. If the token itself
		/// starts at '\0', '\0' characters are taken into it instead of ending it. Trailing
		/// whitespace is then skipped, so the next read starts on content.
		/// </summary>
		protected StringBuilder ReadToken(StreamReader reader)
		{
			StringBuilder stringBuilder = new StringBuilder();
			SkipWhitespace(reader);
			bool startsAtTerminator = IsNextNewLine(reader);
			while (!PdfUtility.AtEndOfStream(reader) && !PeekIsWhitespace(reader) && (startsAtTerminator || !IsNextNewLine(reader)))
			{
				stringBuilder.Append((char)reader.Read());
			}
			SkipWhitespace(reader);
			return stringBuilder;
		}

		/// <summary>
		/// Works like ReadToken, but stops at a DelimiterChars character rather than at whitespace,
		/// and removes a trailing "def" from the result.
		/// </summary>
		protected StringBuilder ReadUntilDelimiter(StreamReader reader)
		{
			StringBuilder stringBuilder = new StringBuilder();
			SkipWhitespace(reader);
			bool startsAtTerminator = IsNextNewLine(reader);
			while (!PdfUtility.AtEndOfStream(reader) && !PeekMatches(reader, DelimiterChars) && (startsAtTerminator || !IsNextNewLine(reader)))
			{
				stringBuilder.Append((char)reader.Read());
			}
			SkipWhitespace(reader);
			TrimDefKeyword(stringBuilder);
			return stringBuilder;
		}

		/// <summary>
		/// Example: for "/Name def", where the space before "def" is a WhitespaceChars character,
		/// end lands on the final 'f' and moves back to the 'd'. The whitespace before it is walked
		/// over, cut falls on that whitespace, and "/Name" remains. Without whitespace, "/Namedef"
		/// becomes "/Name". Text that does not end in "def" is left as is.
		/// </summary>
		protected void TrimDefKeyword(StringBuilder builder)
		{
			int end = builder.Length - 1;
			while (end > 0 && PdfUtility.ContainsChar(WhitespaceChars, builder[end]))
			{
				end--;
			}
			if (end - 2 >= 0 && builder[end] == 'f' && builder[end - 1] == 'e' && builder[end - 2] == 'd')
			{
				end -= 2;
				int start;
				for (start = end - 1; start > 0 && PdfUtility.ContainsChar(WhitespaceChars, builder[start]); start--)
				{
				}
				int cut = ((start == end - 1) ? end : (start + 1));
				builder.Remove(cut, builder.Length - cut);
			}
		}

		protected void SkipWhitespace(StreamReader reader)
		{
			while (!PdfUtility.AtEndOfStream(reader) && PeekIsWhitespace(reader))
			{
				reader.Read();
			}
		}

		protected void SkipWhitespace(StreamReader reader, string chars)
		{
			while (!PdfUtility.AtEndOfStream(reader) && PeekMatches(reader, chars))
			{
				reader.Read();
			}
		}

		protected bool PeekIsWhitespace(StreamReader reader)
		{
			string text = WhitespaceChars;
			char c = (char)reader.Peek();
			return PdfUtility.ContainsText(text, c.ToString());
		}

		protected bool PeekMatches(StreamReader reader, string chars)
		{
			string text = chars;
			char c = (char)reader.Peek();
			return PdfUtility.ContainsText(text, c.ToString());
		}

		/// <summary>
		/// Despite its name, this tests only for a '\0' character.
		/// </summary>
		protected bool IsNextNewLine(StreamReader reader)
		{
			string text = "\0";
			char c = (char)reader.Peek();
			return PdfUtility.ContainsText(text, c.ToString());
		}

		/// <summary>
		/// A missing descriptor or the Symbolic flag rules a font out; otherwise GlyphHelper's name
		/// check decides. Subclasses may override this.
		/// </summary>
		protected virtual bool IsEligibleForRebuild(SpectrumChannel channel)
		{
			if (channel.GetFontDescriptor() == null || (channel.GetFontDescriptor().GetFlags() & FontFlags.Symbolic) != 0)
			{
				return false;
			}
			return GlyphHelper.IsSpecialFontName(channel);
		}

		protected bool IsEligibleForRebuild(TextMeasurer7 measurer)
		{
			if (GlyphHelper.IsSpecialFontName(measurer) || HasAllGlyphNames(measurer))
			{
				return true;
			}
			return false;
		}

		protected bool IsEligibleForRebuild(PdfFontWrapper font)
		{
			if (font.GetFontObject() == null)
			{
				return false;
			}
			return GlyphHelper.IsSupportedFormField(font);
		}

		/// <summary>
		/// Every key in the resolver's table must resolve both through CharacterMapper3 or the
		/// lazily built lookup table, and through the table's own Lookup. An element without a
		/// TextKeyResolver fails.
		/// </summary>
		protected bool HasAllGlyphNames(BoundElement element)
		{
			TextKeyResolver resolver = element.GetTextLayout() as TextKeyResolver;
			if (resolver == null)
			{
				return false;
			}
			foreach (string key in resolver.GetKeyTable().GetKeys())
			{
				if (CharacterMapper3.ReadCharLocked(key) == 0 && GetLookupTable().Lookup(key) == 0)
				{
					return false;
				}
				if (resolver.GetKeyTable().Lookup(key) == 0)
				{
					return false;
				}
			}
			return true;
		}
	}
	/// <summary>
	/// Maps character codes to glyph indices through ranges of consecutive codes. Each code in
	/// Start..End maps to Offset plus its distance from Start.
	/// </summary>
	internal sealed class CharCodeRangeMap : CharacterCodeEntry
	{
		private struct CodeRange
		{
			public uint Start;

			public uint End;

			public uint Offset;
		}

		/// <summary>
		/// BuildRegistry clamps range ends to this value.
		/// </summary>
		private const uint MaxCodePoint = 0x10FFFF;

		private uint rangeCount;

		private CodeRange[] ranges;

		/// <summary>
		/// Two leading 32-bit values are read and discarded, then a range count and that many
		/// Start/End/Offset triples. The rest is read by the base class.
		/// </summary>
		internal override void Load(BinaryStreamReader reader)
		{
			reader.ReadUInt32();
			reader.ReadUInt32();
			rangeCount = reader.ReadUInt32();
			List<CodeRange> loaded = new List<CodeRange>();
			for (uint i = 0; i < rangeCount; i++)
			{
				CodeRange range = default(CodeRange);
				range.Start = reader.ReadUInt32();
				range.End = reader.ReadUInt32();
				range.Offset = reader.ReadUInt32();
				loaded.Add(range);
			}
			ranges = loaded.ToArray();
			base.Load(reader);
		}

		internal override KeyedRegistry BuildRegistry(SlotTable3 glyphs)
		{
			KeyedRegistry registry = new KeyedRegistry(((EntryTable7)GetOwner()).HasEntries());
			for (int i = 0; i < rangeCount; i++)
			{
				// For example, Start 0x41, End 0x43 and Offset 10 register 'A' as 10, 'B' as 11
				// and 'C' as 12. Glyph index 0 is never registered, and an entry with char code 0
				// also becomes the fallback.
				uint end = Math.Min(ranges[i].End, MaxCodePoint);
				for (uint code = ranges[i].Start; code <= end; code++)
				{
					int glyphIndex = MapCode(code, ranges[i].Start, ranges[i].Offset);
					if (glyphIndex != 0)
					{
						CoordinatePair4 slot = glyphs.GetEntry(glyphIndex);
						Margins2 entry = new Margins2((int)code, glyphIndex, slot.Index, slot.Width);
						registry.Register(entry);
						if (entry.GetCharCode() == 0)
						{
							registry.SetFallback(entry);
						}
					}
				}
			}
			return registry;
		}

		/// <summary>
		/// The first range containing c wins; this lookup does not clamp End. Characters outside
		/// every range give 0.
		/// </summary>
		public override int GetAdvance(char c)
		{
			for (int i = 0; i < rangeCount; i++)
			{
				if (ranges[i].Start <= c && c <= ranges[i].End)
				{
					return MapCode(c, ranges[i].Start, ranges[i].Offset);
				}
			}
			return 0;
		}

		private int MapCode(uint code, uint start, uint offset)
		{
			uint delta = code - start;
			return (int)(offset + delta);
		}
	}
	internal sealed class ItemList15
	{
		private readonly List<ObjectPair> items = new List<ObjectPair>();

		/// <summary>
		/// Keeps the caller's list rather than copying it, so later changes to that list appear in
		/// the next GetItemArray call. Each call returns a new array.
		/// </summary>
		internal ItemList15(List<ObjectPair> items)
		{
			this.items = items;
		}

		internal ObjectPair[] GetItemArray()
		{
			return items.ToArray();
		}
	}
	internal sealed class NumberedEntry : NumberFormatterBase
	{
		/// <summary>
		/// -1 until ParseKey or SetNumber runs, which keeps Accept from loading tables.
		/// </summary>
		private int number = -1;

		public override string GetKey()
		{
			return StringDecoder2.GetString(1581198536);
		}

		public int GetNumber()
		{
			return number;
		}

		public void SetNumber(int value)
		{
			number = value;
		}

		/// <summary>
		/// Drops the first two characters and the last one before parsing; for example, "ab12c"
		/// yields 12. Text that is not numeric makes int.Parse throw.
		/// </summary>
		public override int ParseKey(string text)
		{
			number = int.Parse(text.Substring(2, text.Length - 1 - 2));
			return number;
		}

		public override void Accept(IGraphicsContext3 context)
		{
			// Tables are loaded only for numbers from 7 through 32766.
			if (number >= 7 && number < 32767)
			{
				ProfileParser.LoadTables(GetBytes(), context.GetTransform());
			}
		}

		public override string ToString()
		{
			return NumberFormatterBase.DefaultLabel + "REUSE_nb9a5def143da5994e6126f31".Replace("$.%", number.ToString());
		}
	}
}
