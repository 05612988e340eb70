/*
 * Turns font data held in page dictionaries into subset, renamed TrueType fonts and the glyph,
 * width and code tables that drawing code reads, and splits text into runs per font. A 257-entry
 * encoding array carries its encoding name in slot 256; CreateSubset, BuildGlyphMap,
 * RebuildEncoding and AssignCodes use it to compact glyph codes into slots counted down from 255.
 * BuildTextNode, BuildTransformedNode, RenderPage and RenderOutlinePage each get a font reference,
 * attach TransformedShape glyphs and widths, and store a StateOperator back in the dictionary.
 * Subset names take a random six-character tag plus '+', which ApplyFontNames checks to avoid
 * tagging twice. Static Fonts, Formatters, RenderCount and the lazily built random generator are
 * shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal sealed class FontSubsetter3
{
	/// <summary>
	/// The code shown neither reads nor writes this field.
	/// </summary>
	internal static int[] CodeTable;

	internal static List<string> CopiedKeys;

	/// <summary>
	/// Keys that RenderOutlinePage keeps when it prunes a page table; every other string key is
	/// removed.
	/// </summary>
	internal static List<string> RetainedKeys;

	/// <summary>
	/// Key list used for the nested descriptor table: RemoveUnlistedNodes keeps these keys, while
	/// CopyUnlistedNodes skips them.
	/// </summary>
	internal static List<string> RetainedDescriptorKeys;

	/// <summary>
	/// Built lazily by GenerateSubsetTag under randomLock; volatile so a thread that sees a
	/// non-null value sees a fully built provider.
	/// </summary>
	private static volatile RNGCryptoServiceProvider random;

	private static object randomLock;

	/// <summary>
	/// Incremented once for each font that RenderFont builds.
	/// </summary>
	public static int RenderCount;

	/// <summary>
	/// Shared fallback chain for WriteTextRuns and WriteFilteredRuns; each call overwrites slot 0
	/// with its own formatter, and later slots are tried in order when slot 0 yields no code.
	/// </summary>
	private static readonly IStringFormatter2[] Formatters;

	/// <summary>
	/// Parallel to Formatters: Fonts[i] is the font used to draw a run whose codes came from
	/// Formatters[i].
	/// </summary>
	private static readonly FontBase3[] Fonts;

	/// <summary>
	/// Only a 257-entry encoding, with its name in slot 256, gets a glyph map; any other size still
	/// runs BuildGlyphMap but discards the map and returns null.
	/// </summary>
	public static PageFlags CreateSubset(ArrayNode encoding, ConfigTable glyphs, bool flag)
	{
		PageFlags result;
		if (encoding.Count() == 257)
		{
			string encodingName = encoding.GetText(256).GetText();
			IStringFormatter2 formatter = FontRegistry.gssw().__n8dfae94a7e81edd90c6e1f1f(encodingName);
			PageFlags glyphMap = BuildGlyphMap(encoding, glyphs, formatter, flag);
			// An empty map returns null and leaves the encoding untouched, since RebuildEncoding
			// would otherwise blank every slot.
			if (glyphMap.EntryCount() == 0)
			{
				result = null;
			}
			else
			{
				// RebuildEncoding must run before AssignCodes, because AssignCodes only writes
				// into slots that still hold the placeholder name.
				encoding = RebuildEncoding(encoding, glyphs, flag);
				AssignCodes(glyphMap, encoding);
				result = glyphMap;
			}
		}
		else
		{
			BuildGlyphMap(encoding, glyphs, null, flag);
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Maps each glyph name to a GlyphEntry holding its code: from the formatter when one is given,
	/// else from the name's position in the encoding array.
	/// </summary>
	private static PageFlags BuildGlyphMap(ArrayNode encoding, ConfigTable glyphs, IStringFormatter2 formatter, bool flag)
	{
		PageFlags result = new PageFlags(flag);
		if (formatter != null)
		{
			foreach (ProtocolMessage key in glyphs.GetKeys())
			{
				StringLiteral name = (StringLiteral)key;
				// The placeholder name is left out here; AssignCodes handles its entry separately.
				if (!name.GetText().Equals(StringDecoder2.GetString(1580668227)))
				{
					char code = (char)formatter.LookupCode(name.GetText());
					result.SetEntry(name, new GlyphEntry((int)code, name));
				}
			}
		}
		else
		{
			int previous = -1;
			foreach (ProtocolMessage key in glyphs.GetKeys())
			{
				StringLiteral name = (StringLiteral)key;
				char code = (char)encoding.IndexOfText(name, previous);
				// A miss resets the hint to -1, so the next name is searched from the default
				// start again.
				previous = ((code != '\uffff') ? ((int)code) : -1);
				if (code != '\uffff')
				{
					result.SetEntry(name, new GlyphEntry((int)code, name));
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Mutates and returns the same encoding: all 256 code slots become the placeholder name, then
	/// each glyph name goes back to the first slot that held it, so codes with no glyph are
	/// blanked.
	/// </summary>
	private static ArrayNode RebuildEncoding(ArrayNode encoding, ConfigTable glyphs, bool flag)
	{
		ArrayNode rebuilt = new ArrayNode(encoding.Count(), flag);
		rebuilt.SetLabel(encoding.label);
		StringLiteral placeholder = new StringLiteral(StringDecoder2.GetString(1580668227));
		for (int i = 0; i < 256; i++)
		{
			rebuilt.SetElement(i, placeholder);
		}
		if (encoding.Count() == 257)
		{
			// Slot 256 carries the encoding name, so it is copied over unchanged.
			rebuilt.SetElement(256, encoding.GetText(256));
		}
		foreach (ProtocolMessage key in glyphs.GetKeys())
		{
			// The search bound is encoding.anrl, not Count(), and break keeps only the first slot
			// for a name listed more than once.
			for (int j = 0; j < encoding.anrl; j++)
			{
				if (encoding.GetText(j).Equals(key))
				{
					rebuilt.SetElement(j, key);
					break;
				}
			}
		}
		// Only the element storage is swapped, so callers holding the original encoding see the
		// rebuilt slots.
		encoding.Elements = rebuilt.Elements;
		return encoding;
	}

	/// <summary>
	/// The placeholder entry gets code 255; each other entry takes the highest slot from 254 down
	/// that still holds the placeholder. Example: with slots 254 and 253 free, the first two
	/// entries get 254 and 253. If no slot is free, the entry keeps its earlier code.
	/// </summary>
	private static void AssignCodes(ConfigTable glyphMap, ArrayNode encoding)
	{
		StringLiteral placeholder = new StringLiteral(StringDecoder2.GetString(1580668227));
		ProtocolMessage placeholderEntry = glyphMap.__n262aba43d16d80bf256e52cd(placeholder);
		if (placeholderEntry != null)
		{
			GlyphEntry entry = (GlyphEntry)placeholderEntry;
			// The encoding slot takes the entry's GetBrush value and SetRepeatCount records the
			// chosen code, so slot and entry stay in step.
			encoding.SetElement(255, (ProtocolMessage)entry.GetBrush());
			entry.SetRepeatCount(255);
		}
		foreach (ProtocolMessage key in glyphMap.GetKeys())
		{
			if (!key.Equals(placeholder))
			{
				GlyphEntry entry2 = (GlyphEntry)glyphMap.__n262aba43d16d80bf256e52cd(key);
				for (int i = 254; i > -1; i--)
				{
					if (encoding.GetElement(i).Equals(placeholder))
					{
						encoding.SetElement(i, (ProtocolMessage)entry2.GetBrush());
						entry2.SetRepeatCount(i);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns a default family name unless the input equals one of two specific names, each of
	/// which maps to its own fixed result.
	/// </summary>
	public static string MapFontFamily(string name)
	{
		string result = StringDecoder2.GetString(1580208336);
		if (name.Equals(StringDecoder2.GetString(1580719029)))
		{
			result = StringDecoder2.GetString(1580719029);
		}
		else if (name.Equals(StringDecoder2.GetString(1580665056)))
		{
			result = StringDecoder2.GetString(1580208931);
		}
		return result;
	}

	/// <summary>
	/// Returns a two-element array: the formatter looked up by encoding name, then that name.
	/// Encodings without a 257th slot fall back to a default name.
	/// </summary>
	public static object[] GetFontKey(ArrayNode encoding)
	{
		string encodingName = StringDecoder2.GetString(1580208336);
		if (encoding.Count() == 257)
		{
			encodingName = encoding.GetText(256).GetText();
		}
		IStringFormatter2 formatter = FontRegistry.gssw().__n8dfae94a7e81edd90c6e1f1f(encodingName);
		object[] result = new object[]
		{
			formatter,
			encodingName
		};
		return result;
	}

	/// <summary>
	/// Joins the data of every segment in the table's segment array into one byte array. For each
	/// odd-sized segment the final byte is left out. Example: sizes 3 and 4 give a 6-byte array
	/// made of 2 bytes and then 4.
	/// </summary>
	public static byte[] MergeTableData(ConfigTable table)
	{
		ArrayNode segments = table.GetNode(StringDecoder2.GetString(1580212084));
		((IToggle2)segments).__n822fcef8e435cebb76026000(table);
		ConfigTable child = table.GetChildTable(StringDecoder2.GetString(1580211976));
		if (child != null)
		{
			child.__n822fcef8e435cebb76026000(table);
		}
		int num = 0;
		for (int i = 0; i < segments.Count(); i++)
		{
			TextSegment2 segment = (TextSegment2)segments.GetElement(i);
			num += segment.Size();
			// The total is shrunk by one per odd segment, to match the copy loop below, which
			// writes one byte fewer for such segments.
			if (segment.Size() % 2 != 0)
			{
				num--;
			}
		}
		byte[] array = new byte[num];
		int num2 = 0;
		for (int j = 0; j < segments.Count(); j++)
		{
			TextSegment2 segment2 = (TextSegment2)segments.GetElement(j);
			segment2.__n822fcef8e435cebb76026000(segments);
			StreamBase stream = (StreamBase)segment2.GetStream();
			if (segment2.Size() % 2 != 0)
			{
				// Each byte is held back and written only once a following byte has been read, so
				// the last byte of the stream is never written.
				int num3 = stream.ReadByte();
				int num4;
				while ((num4 = stream.ReadByte()) != -1)
				{
					array[num2++] = (byte)num3;
					num3 = num4;
				}
			}
			else
			{
				int num5;
				while ((num5 = stream.ReadByte()) != -1)
				{
					array[num2++] = (byte)num5;
				}
			}
			// Called on each segment's stream once its bytes are read, before the next segment is
			// handled.
			stream.nUfi7bHwExqranFU5z6ZH();
		}
		return array;
	}

	/// <summary>
	/// With no embedded font, builds a subset of a system font by name. Otherwise renames the
	/// embedded font, fills any missing tables and renders it. Any exception while rendering falls
	/// back to the same system-font subset.
	/// </summary>
	public static StateOperator BuildTextNode(FontDictionary dictionary, ExecutionContext context, ArrayNode encoding, ConfigTable glyphs, ConfigTable fontData, ConfigTable widths, IStringFormatter2 formatter, string baseFont, ProtocolMessage state, PageFlags flags, OpenTypeFont font, string fullName, string fontName, string styleName, FontStyle style)
	{
		FontReference fontReference = null;
		if (font == null)
		{
			fontReference = CreateFontSubset(fontName, styleName, style, glyphs, null, formatter, false, context);
		}
		else
		{
			ApplyFontNames(font, fontName, fullName, styleName, style, true);
			// Must come before ApplyStyleProgram, which writes a slant into the eddj table that
			// this step creates when it is missing.
			EnsureWidthTable(font, glyphs);
			ApplyStyleProgram(font, style);
			FillCharacterMap(font, encoding, glyphs, formatter);
			try
			{
				TextFont textFont = RenderFont(font, 1f, style, fontData, context.__neca8efd5b52613aca6521353(), true);
				fontReference = new FontReference(textFont, true);
				// The rendered font is cached under its author name, which ApplyFontNames set to
				// the tagged full name.
				FontCache2.AddToCache(textFont.GetFont().GetAuthor(), textFont.GetFont(), context.GetCurrentScope().__n21d7c24be265c69304790a17());
			}
			catch (Exception)
			{
				fontReference = CreateFontSubset(fontName, styleName, style, glyphs, null, formatter, false, context);
			}
		}
		StateOperator stateOperator = null;
		stateOperator = new StateOperator(fontReference);
		// Glyph and width entries are attached after the font is chosen, so both paths fill them
		// the same way.
		AttachGlyphs(fontReference, glyphs, widths);
		dictionary.SetEntry(new StringLiteral(StringDecoder2.GetString(1580211350)), stateOperator);
		dictionary.SetEntry(StringDecoder2.GetString(1580211363), baseFont);
		return stateOperator;
	}

	/// <summary>
	/// Builds a subset of a system font chosen by the descriptor's family name, using the codes
	/// table when it has entries. An existing StateOperator is reused, and its current transform is
	/// applied to the new font.
	/// </summary>
	public static StateOperator BuildTransformedNode(FontDictionary dictionary, ExecutionContext context, ArrayNode encoding, ConfigTable glyphs, ConfigTable fontData, ConfigTable widths, ConfigTable codes, IStringFormatter2 formatter, string baseFont, ProtocolMessage state, PageFlags flags, OpenTypeFont font, string fullName, string fontName, string styleName, FontStyle style)
	{
		ConfigTable descriptor = dictionary.GetChildTable(StringDecoder2.GetString(1580211329));
		string familyName = descriptor.__nb112e5f19f3caa3d706f93a2(StringDecoder2.GetString(1580211991));
		string text = descriptor.__nb112e5f19f3caa3d706f93a2(StringDecoder2.GetString(1580212000));
		// Without a family name a default family is used and the style argument stays as passed; a
		// style string is read only when a family is present.
		if (familyName == null)
		{
			familyName = StringDecoder2.GetString(1580727311);
		}
		else if (text != null && text.Length > 0)
		{
			style = FontRegistry4.ComputeStyleFlags(text, FontStyle.Regular);
		}
		FontReference fontReference = CreateFontSubset(familyName, styleName, style, glyphs, codes, formatter, true, context);
		StateOperator stateOperator = null;
		if (state == null)
		{
			stateOperator = new StateOperator(fontReference);
		}
		else
		{
			stateOperator = (StateOperator)state;
			// Derive carries the old transform over, so a font that already has a matrix keeps it
			// after resubsetting.
			fontReference = fontReference.Derive(stateOperator.GetState().GetTransform());
			stateOperator.SetState(fontReference);
		}
		AttachSymbolGlyphs(fontReference, encoding, glyphs, widths, codes, formatter, flags);
		dictionary.SetEntry(new StringLiteral(StringDecoder2.GetString(1580211350)), stateOperator);
		dictionary.SetEntry(StringDecoder2.GetString(1580211363), baseFont);
		// The hash is computed last, after the StateOperator entry is stored, so ComputeFontHash
		// takes name, matrix scale and style from the new state.
		dictionary.SetEntry(StringDecoder2.GetString(1580211343), new CodeToken(ComputeFontHash(dictionary)));
		return stateOperator;
	}

	/// <summary>
	/// Hash of font name plus vertical scale, plus the style value when a StateOperator entry
	/// exists. The name comes from one entry, then a second entry, and is empty if neither is
	/// present; the scale is element 3 of the matrix array.
	/// </summary>
	public static int ComputeFontHash(ConfigTable table)
	{
		int hash = 0;
		string text = table.__n906c16d47d52f6a56ce92c2c(StringDecoder2.GetString(1580571882));
		if (text == null)
		{
			text = table.__nb112e5f19f3caa3d706f93a2(StringDecoder2.GetString(1580212172));
			if (text == null)
			{
				// The returned value is discarded; only the call itself happens before falling
				// back to an empty name.
				DocumentProcessor.GetGlobalFlag();
				text = string.Empty;
			}
		}
		float num = 0f;
		ArrayNode matrix = table.GetNode(StringDecoder2.GetString(1580572494));
		if (matrix != null)
		{
			num = ((NumericValue3)matrix.GetElement(3)).ToSingle();
		}
		ProtocolMessage node = table.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580211350));
		if (node != null)
		{
			StateOperator stateOperator = (StateOperator)node;
			text = stateOperator.GetState().GetFontSpec().GetFontName();
			// A StateOperator overrides both name and scale from the dictionary: the scale becomes
			// Elements[3] of its transform.
			num = stateOperator.GetState().GetTransform().Elements[3];
			int style = (int)stateOperator.GetState().GetFontSpec().GetStyle();
			hash = text.GetHashCode() + num.GetHashCode() + style;
		}
		else
		{
			hash = text.GetHashCode() + num.GetHashCode();
		}
		int result = hash;
		return result;
	}

	/// <summary>
	/// Returns [face name, style, first style part or null]. If a third part is present, the larger
	/// of the two style values wins rather than their union. Example: Bold (1) then Italic (2)
	/// gives Italic.
	/// </summary>
	public static object[] ParseFontSpec(string spec)
	{
		string[] parts = FontRegistry4.ParseFaceName(spec);
		object[] array = new object[3];
		string text = parts[0];
		FontStyle fontStyle = FontStyle.Regular;
		if (parts.Length > 1)
		{
			fontStyle = FontRegistry4.ComputeStyleFlags(parts[1], FontStyle.Regular);
			if (parts.Length > 2)
			{
				FontStyle fontStyle2 = FontRegistry4.ComputeStyleFlags(parts[2], FontStyle.Regular);
				if (fontStyle2 > fontStyle)
				{
					fontStyle = fontStyle2;
				}
			}
		}
		array[0] = text;
		array[1] = fontStyle;
		array[2] = null;
		if (parts.Length > 1)
		{
			array[2] = parts[1];
		}
		return array;
	}

	/// <summary>
	/// Prefixes both names with one shared random tag unless fontName already has '+' at index 6,
	/// the spot where a GenerateSubsetTag prefix puts it. Replaces the name table when it is
	/// missing or replace is true.
	/// </summary>
	internal static void ApplyFontNames(OpenTypeFont font, string fontName, string fullName, string styleName, FontStyle style, bool replace)
	{
		if (fontName.IndexOf('+') != 6)
		{
			object[] array = MakeUniquePair(fontName, fullName);
			fontName = (string)array[0];
			fullName = (string)array[1];
		}
		// The non-short-circuit '|' means edcv() is called even when replace is already true.
		if (font.GetTables().edcv() == null | replace)
		{
			font.GetTables().edcw(new ResourceTable3(font.GetTables(), font));
			font.GetTables().edcv().SetResource(ResourceTable3.ResourceId.FontFamily, fontName);
			font.GetTables().edcv().SetResource(ResourceTable3.ResourceId.UniqueIdentifier, fullName);
			font.GetTables().edcv().SetResource(ResourceTable3.ResourceId.Description, fullName);
			// The subfamily name is written only for non-regular styles, so regular fonts keep
			// what the new table holds by default.
			if (style != FontStyle.Regular)
			{
				font.GetTables().edcv().SetResource(ResourceTable3.ResourceId.FontSubfamily, styleName);
			}
		}
		font.SetSubject(fontName);
		font.SetAuthor(fullName);
	}

	/// <summary>
	/// Only when the eddj table is missing is it built, from a name-to-glyph-id dictionary; a later
	/// duplicate name text overwrites an earlier one.
	/// </summary>
	internal static void EnsureWidthTable(OpenTypeFont font, ConfigTable glyphs)
	{
		if (font.GetTables().eddj() == null)
		{
			Dictionary<string, uint> dictionary = new Dictionary<string, uint>(glyphs.EntryCount());
			foreach (ProtocolMessage current in glyphs.GetKeys())
			{
				StringLiteral name = (StringLiteral)current;
				uint value = GetGlyphId(glyphs, name, null);
				dictionary[name.GetText()] = value;
			}
			font.GetTables().eddk(new StringTable6(font.GetTables(), font, dictionary));
		}
	}

	/// <summary>
	/// Runs only when the eddv table is missing and the eddf table exists. Builds eddv from base
	/// metrics; for non-regular styles it also packs style bits with BitCoder into a 16-bit flag
	/// value.
	/// </summary>
	internal static void ApplyStyleProgram(OpenTypeFont font, FontStyle style)
	{
		if (font.GetTables().eddv() == null && font.GetTables().eddf() != null)
		{
			font.GetTables().eddw(new EncryptionContext(font.GetTables(), font));
			font.GetTables().eddv().LoadBaseMetrics();
			if (style != FontStyle.Regular)
			{
				byte[] array = new byte[2];
				BitCoder coder = new BitCoder(array);
				int num = 0;
				if (style == FontStyle.Italic || style == (FontStyle.Bold | FontStyle.Italic))
				{
					// One Accumulate marks italic, and num counts the bits used so far so that the
					// bold bit lands at a fixed position.
					coder.Accumulate();
					num++;
					if (font.GetTables().eddf() != null && font.GetTables().eddf().bhuc() != 0)
					{
						// Slant angle in degrees minus 90: when bhud equals bhuc, atan(1) is 45
						// degrees, giving -45. A zero bhuc is skipped to avoid dividing by zero.
						float num2 = (float)Math.Atan((double)((float)font.GetTables().eddf().bhud() / (float)font.GetTables().eddf().bhuc())) * 180f / 3.1415927f - 90f;
						font.GetTables().eddj().SetScale(num2);
					}
				}
				if (style == FontStyle.Bold || style == (FontStyle.Bold | FontStyle.Italic))
				{
					// Steps from num up to 3, so bold is written after four positions whether or
					// not italic took the first.
					for (int i = num; i < 4; i++)
					{
						coder.Step();
					}
					coder.Accumulate();
				}
				coder.Flush();
				// The two coded bytes are swapped before BitConverter reads them, so array[0] ends
				// up as the high byte on a little-endian machine.
				font.GetTables().eddv().SetFlags(BitConverter.ToUInt16(new byte[]
				{
					array[1],
					array[0]
				}, 0));
			}
		}
	}

	/// <summary>
	/// Builds a new character map only when none exists or the existing one is empty; an existing
	/// non-empty map is left as is.
	/// </summary>
	internal static void FillCharacterMap(OpenTypeFont font, ArrayNode encoding, ConfigTable glyphs, IStringFormatter2 formatter)
	{
		bool flag = false;
		if (font.GetTables().eddd() == null || font.GetTables().eddd().GetAllEntries().Length == 0)
		{
			font.GetTables().edde(new LookupTable4(font.GetTables(), font));
			flag = true;
		}
		if (flag)
		{
			int num = -1;
			foreach (ProtocolMessage current in glyphs.GetKeys())
			{
				StringLiteral name = (StringLiteral)current;
				if (!name.GetText().Equals(StringDecoder2.GetString(1580668227)))
				{
					int value = (int)GetGlyphId(glyphs, name, null);
					char c = formatter.LookupChar(name.GetText());
					if (glyphs.__n262aba43d16d80bf256e52cd(name) is TextItem)
					{
						c = ((TextItem)glyphs.__n262aba43d16d80bf256e52cd(name)).__nf88ebce98bcb57e1bec81f20();
					}
					else if (c == '\uffff')
					{
						c = (char)encoding.IndexOfText(name, num);
						num = ((c != '\uffff') ? ((int)c) : -1);
					}
					font.Encoding().__n05e90b80aeaa85553735c909((ushort)value, c);
				}
			}
		}
	}

	/// <summary>
	/// Replaces each glyph entry that is not yet a TextItem with a TransformedShape for its glyph
	/// id and records its width. Glyphs that throw are skipped and keep their old entry.
	/// </summary>
	internal static void AttachGlyphs(FontReference font, ConfigTable glyphs, ConfigTable widths)
	{
		foreach (ProtocolMessage current in glyphs.GetKeys())
		{
			StringLiteral name = (StringLiteral)current;
			if (!(glyphs.__n262aba43d16d80bf256e52cd(name) is TextItem))
			{
				try
				{
					// A missing glyph entry gives id 0 from GetGlyphId.
					uint glyphId = GetGlyphId(glyphs, name, null);
					CodeRange range = font.GetFontSpec().GetFont().GetGlyphs().FindByCode((int)glyphId);
					TextItem item = new TransformedShape(range, font, name.GetText(), range.GetSymbol());
					glyphs.SetEntry(name, item);
					widths.SetEntry(name.GetText(), (double)item.GetRed());
				}
				catch (Exception)
				{
				}
			}
		}
	}

	/// <summary>
	/// Like AttachGlyphs, but looks glyphs up by resolved character rather than glyph id. The name
	/// in encoding slot 0 is first bound to glyph code 0.
	/// </summary>
	internal static void AttachSymbolGlyphs(FontReference font, ArrayNode encoding, ConfigTable glyphs, ConfigTable widths, ConfigTable codes, IStringFormatter2 formatter, PageFlags flags)
	{
		StringLiteral name = encoding.GetText(0);
		CodeRange range = font.GetFontSpec().GetFont().GetGlyphs().FindByCode(0);
		TextItem item = new TransformedShape(range, font, name.GetText(), range.GetSymbol());
		glyphs.SetEntry(name, item);
		widths.SetEntry(name.GetText(), (double)item.GetRed());
		foreach (ProtocolMessage current in glyphs.GetKeys())
		{
			name = (StringLiteral)current;
			if (!name.GetText().Equals(StringDecoder2.GetString(1580668227)))
			{
				char c = ResolveGlyphCode(name, codes, formatter);
				// Any character above 0xFF sets the flag through SetShowHeader, since it cannot
				// fit a one-byte code.
				if (c > '\u00ff')
				{
					flags.SetShowHeader(true);
				}
				// GetEntryOrFallback is used here instead of FindByCode.
				range = font.GetFontSpec().GetFont().GetGlyphs().GetEntryOrFallback(c);
				item = new TransformedShape(range, font, name.GetText(), range.GetSymbol());
				glyphs.SetEntry(name, item);
				widths.SetEntry(name.GetText(), (double)item.GetRed());
			}
		}
	}

	/// <summary>
	/// Both strings get the same tag, so a font's family and full name share one prefix.
	/// </summary>
	internal static object[] MakeUniquePair(string first, string second)
	{
		object[] result = new object[2];
		string tag = GenerateSubsetTag(string.Empty);
		result[0] = tag + first;
		result[1] = tag + second;
		return result;
	}

	/// <summary>
	/// Returns 0 for a missing entry, the integer for an IntegerValue6, and otherwise casts to
	/// TransformedShape, which throws InvalidCastException for any other type. The codes argument
	/// is not read.
	/// </summary>
	internal static uint GetGlyphId(ConfigTable glyphs, StringLiteral name, ConfigTable codes)
	{
		ProtocolMessage node = glyphs.__n262aba43d16d80bf256e52cd(name);
		uint result;
		if (node == null)
		{
			result = 0u;
		}
		else if (node is IntegerValue6)
		{
			result = (uint)((IntegerValue6)node).GetIntValue();
		}
		else
		{
			result = (uint)((TransformedShape)node).GetIndex();
		}
		return result;
	}

	/// <summary>
	/// Loads a font at size 1 and subsets it only when there is more than one glyph entry.
	/// Otherwise the unsubsetted font is returned and nothing is cached or logged.
	/// </summary>
	internal static FontReference CreateFontSubset(string fontName, string styleName, FontStyle style, ConfigTable glyphs, ConfigTable codes, IStringFormatter2 formatter, bool flag, ExecutionContext context)
	{
		FontReference fontReference = FontFactory5.GetInstance2().CreateFont(fontName, 1f, style);
		if (glyphs.EntryCount() > 1)
		{
			List<uint> list = null;
			// A non-empty codes table takes priority over codes derived from glyph names.
			if (codes != null && codes.EntryCount() > 0)
			{
				list = CollectMappedCodes(codes, formatter);
			}
			else
			{
				list = CollectCodes(glyphs, formatter);
			}
			TextFont textFont = SubsetFont(fontName, styleName, style, fontReference.GetFontSpec(), list, flag);
			fontReference.SetFontSpec(textFont);
			FontCache2.AddToCache(textFont.GetFont().GetAuthor(), textFont.GetFont(), context.GetCurrentScope().__n21d7c24be265c69304790a17());
			// The message's second argument is the font name after the first '+'; with no '+',
			// IndexOf returns -1 and the whole name is used.
			string text = string.Format(StringDecoder2.GetString(1580212187), fontName, fontReference.GetFontSpec().GetFontName().Substring(fontReference.GetFontSpec().GetFontName().IndexOf('+') + 1));
			if (context.IsDebuggerAttached())
			{
				Console.WriteLine(text);
			}
			else
			{
				context.__nd6f52228beca0a50d98c7ffd(text);
			}
		}
		return fontReference;
	}

	internal static char ResolveGlyphCode(StringLiteral name, ConfigTable codes, IStringFormatter2 formatter)
	{
		string text = codes.__nb112e5f19f3caa3d706f93a2(name);
		char value;
		if (text != null)
		{
			text = new string(text.Reverse<char>().ToArray<char>());
			byte[] array = new byte[Math.Max(2, text.Length)];
			array[0] = (byte)text[0];
			if (text.Length > 1)
			{
				array[1] = (byte)text[1];
			}
			char c = (char)BitConverter.ToUInt16(array, 0);
			value = c;
		}
		else
		{
			// With no entry in the codes table, the formatter maps the glyph name to a character.
			char c2 = formatter.LookupChar(name.GetText());
			value = c2;
		}
		return value;
	}

	/// <summary>
	/// True when the map's lookup, fallback included, returns any entry for the code.
	/// </summary>
	private static bool HasGlyph(char code, SymbolMap map)
	{
		bool result;
		if (map.GetEntryOrFallback(code) != null)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// One code per glyph name, the placeholder included; a name the formatter cannot map adds its
	/// failure value.
	/// </summary>
	private static List<uint> CollectCodes(ConfigTable glyphs, IStringFormatter2 formatter)
	{
		List<uint> list = new List<uint>(glyphs.EntryCount());
		foreach (StringLiteral current in glyphs.GetKeys())
		{
			list.Add((uint)formatter.LookupChar(current.GetText()));
		}
		return list;
	}

	private static List<uint> CollectMappedCodes(ConfigTable codes, IStringFormatter2 formatter)
	{
		List<uint> list = new List<uint>(codes.EntryCount());
		foreach (StringLiteral current in codes.GetKeys())
		{
			char c = ResolveGlyphCode(current, codes, formatter);
			list.Add((uint)c);
		}
		return list;
	}

	/// <summary>
	/// Writes the subset bytes, parses them back, and keeps the source font's size and style.
	/// </summary>
	public static TextFont SubsetFont(string fontName, string styleName, FontStyle style, TextFont source, List<uint> codes, bool replace)
	{
		byte[] bytes = WriteSubsetBytes(source, codes, fontName, styleName, style, replace);
		ItemSettings settings = ParseFontBytes(bytes, fontName);
		return new TextFont(source.GetSize(), source.GetStyle(), settings);
	}

	/// <summary>
	/// Reads the source font's bytes, renames the font with a tag, keeps only the given codes, and
	/// saves the result. Renaming happens before ConvertFormatSubset so that the subset carries the
	/// new names.
	/// </summary>
	public static byte[] WriteSubsetBytes(TextFont source, List<uint> codes, string fontName, string styleName, FontStyle style, bool replace)
	{
		byte[] array = ReadFontBytes(source, null);
		OpenTypeFont font = (OpenTypeFont)PdfElement.FromIdWithBytes(FontFormat.TrueType, array);
		ApplyFontNames(font, fontName, fontName, styleName, style, replace);
		font = (OpenTypeFont)font.ConvertFormatSubset(font.Id(), codes);
		MemoryStream memoryStream = new MemoryStream();
		font.Save(memoryStream);
		array = memoryStream.ToArray();
		memoryStream.Dispose();
		return array;
	}

	/// <summary>
	/// Reads the bytes the same way as ReadFontBytes and wraps them as a TrueType font file under
	/// the given name; other session types leave the array null.
	/// </summary>
	public static OpenTypeFont LoadFontFromStream(TextFont source, string name)
	{
		byte[] array = null;
		if (source.GetFont().GetSession() is ByteArrayStream)
		{
			MemoryStream memoryStream = source.GetFont().GetSession().OpenStream() as MemoryStream;
			try
			{
				array = memoryStream.ToArray();
			}
			finally
			{
				if (memoryStream != null)
				{
					((IDisposable)memoryStream).Dispose();
				}
			}
		}
		else if (source.GetFont().GetSession() is FileStreamSource2)
		{
			FileStream fileStream = source.GetFont().GetSession().OpenStream() as FileStream;
			try
			{
				array = new byte[fileStream.Length];
				fileStream.Seek(0L, SeekOrigin.Begin);
				fileStream.Read(array, 0, array.Length);
			}
			finally
			{
				if (fileStream != null)
				{
					((IDisposable)fileStream).Dispose();
				}
			}
		}
		FontFile2 fontFile = new FontFile2(name, FontFormat.TrueType, StringDecoder2.GetString(1580698067), new ByteArrayStream2(array));
		OpenTypeFont result = (OpenTypeFont)PdfElement.FromSource(fontFile);
		return result;
	}

	/// <summary>
	/// Positions of all encoding entries that do not hold the placeholder; every element must be a
	/// StringLiteral or the cast throws.
	/// </summary>
	public static List<uint> GetUsedIndices(ArrayNode encoding)
	{
		List<uint> list = new List<uint>();
		for (int i = 0; i < encoding.Count(); i++)
		{
			if (!((StringLiteral)encoding.GetElement(i)).GetText().Equals(StringDecoder2.GetString(1580668227)))
			{
				list.Add((uint)i);
			}
		}
		return list;
	}

	/// <summary>
	/// Each code is cut to its low 16 bits when cast to char.
	/// </summary>
	public static string CodesToString(List<uint> codes)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (uint current in codes)
		{
			stringBuilder.Append((char)current);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Saves the font, optionally stores the saved bytes in fontData, and parses them into a size-1
	/// TextFont. The parsed settings always get the style, but the TextFont is Regular unless
	/// keepStyle is set.
	/// </summary>
	public static TextFont RenderFont(OpenTypeFont font, float size, FontStyle style, ConfigTable fontData, bool flag, bool keepStyle)
	{
		MemoryStream memoryStream = new MemoryStream();
		font.Save(memoryStream);
		byte[] array = memoryStream.ToArray();
		if (fontData != null)
		{
			fontData.SetEntry(StringDecoder2.GetString(1580211788), new PayloadNode2(array, flag));
		}
		memoryStream.Dispose();
		ItemSettings settings = ParseFontBytes(array, font.Author());
		settings.SetStyle(style);
		RenderCount++;
		FontStyle fontStyle = FontStyle.Regular;
		if (keepStyle)
		{
			fontStyle = style;
		}
		TextFont result = new TextFont(1f, fontStyle, settings);
		return result;
	}

	public static ItemSettings ParseFontBytes(byte[] bytes, string name)
	{
		StreamSourceBase source = new ByteArrayStream(bytes);
		TrueTypeFontReader reader = new TrueTypeFontReader();
		return reader.Read3(source, name);
	}

	/// <summary>
	/// Returns the bytes behind a memory- or file-backed font session, or null for any other
	/// session type; the array argument is not used.
	/// </summary>
	public static byte[] ReadFontBytes(TextFont source, byte[] array)
	{
		byte[] result = null;
		if (source.GetFont().GetSession() is ByteArrayStream)
		{
			MemoryStream memoryStream = source.GetFont().GetSession().OpenStream() as MemoryStream;
			try
			{
				result = memoryStream.ToArray();
			}
			finally
			{
				if (memoryStream != null)
				{
					((IDisposable)memoryStream).Dispose();
				}
			}
		}
		else if (source.GetFont().GetSession() is FileStreamSource2)
		{
			FileStream fileStream = source.GetFont().GetSession().OpenStream() as FileStream;
			try
			{
				result = new byte[fileStream.Length];
				fileStream.Seek(0L, SeekOrigin.Begin);
				fileStream.Read(result, 0, result.Length);
			}
			finally
			{
				if (fileStream != null)
				{
					((IDisposable)fileStream).Dispose();
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Builds metrics from the native font's family, point size and style only on first use, then
	/// caches them on the wrapper.
	/// </summary>
	public static TextFont EnsureFontMetrics(FontWrapper wrapper)
	{
		TextFont textFont = wrapper.GetGlyphMetrics();
		if (textFont == null)
		{
			Font font = wrapper.NativeFont();
			textFont = FontConfiguration.GetInstance().CreateFormat(font.FontFamily.Name, font.SizeInPoints, font.Style);
			wrapper.SetGlyphMetrics(textFont);
		}
		return textFont;
	}

	/// <summary>
	/// Maps glyph index to width in thousandths; every sample must be a TransformedShape, and a
	/// later sample with the same index overwrites an earlier one.
	/// </summary>
	public static IntKeySortedList BuildWidthMap(Dictionary<string, IPointSample> samples)
	{
		IntKeySortedList map = new IntKeySortedList();
		foreach (string current in samples.Keys)
		{
			int index = ((TransformedShape)samples[current]).GetIndex();
			int value = ToThousandths(samples[current].GetRed());
			map[index] = value;
		}
		return map;
	}

	/// <summary>
	/// Truncates toward zero: 0.5557 gives 555 and -0.0019 gives -1.
	/// </summary>
	public static int ToThousandths(float value)
	{
		int result = (int)(value * 1000f);
		return result;
	}

	/// <summary>
	/// Maps the glyph index of each segment's start code back to that code. When skipLast is set
	/// the 65535 start code is left out, and later segments overwrite earlier ones that share an
	/// index.
	/// </summary>
	public static IntKeySortedList BuildCodeMap(CmapFormat4Table table, bool skipLast)
	{
		IntKeySortedList map = new IntKeySortedList();
		int[] array = table.GetStartCodes();
		for (int i = 0; i < array.Length; i++)
		{
			int num = array[i];
			if (!(num == 65535 & skipLast))
			{
				int index = table.MeasureChar((char)num);
				map[index] = num;
			}
		}
		return map;
	}

	public static CmapFormat4Table GetFontFile(TextFont font, LookupSet lookup)
	{
		// Falls back to the first encoder only when the font has an active owner; otherwise a
		// missing primary encoder throws. A found encoder that is not format 4 also throws.
		CharEncoder encoder = lookup.FindPrimary();
		if (encoder == null)
		{
			if (font.GetFont().HasActiveOwner())
			{
				encoder = lookup.FindFirst();
			}
			else
			{
				throw new Exception(StringDecoder2.GetString(1580665392) + font.GetFontName());
			}
		}
		if (encoder is CmapFormat4Table)
		{
			return (CmapFormat4Table)encoder;
		}
		throw new Exception(StringDecoder2.GetString(1580211778) + font.GetFontName());
	}

	/// <summary>
	/// Imports the page's font, flips it vertically, attaches glyphs and widths, and stores the
	/// StateOperator on the page. The result is always 0.
	/// </summary>
	public static int RenderPage(ConfigTable page)
	{
		ArrayNode encoding = page.GetNode(StringDecoder2.GetString(1580571784));
		ConfigTable glyphs = page.GetChildTable(StringDecoder2.GetString(1580572541));
		int result = 0;
		// The value looked up here is discarded.
		page.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580211350));
		PageFlags flags = new PageFlags(page.IsEmpty());
		page.SetEntry(StringDecoder2.GetString(1580212074), flags);
		ConfigTable descriptor = page.GetChildTable(StringDecoder2.GetString(1580211329));
		ConfigTable codes = null;
		if (descriptor != null)
		{
			codes = descriptor.GetChildTable(StringDecoder2.GetString(1580211727));
		}
		TextFont textFont = FontConverter3.ImportFont(page);
		FontReference fontReference = new FontReference(textFont, true);
		// The matrix (1, 0, 0, -1, 0, 0) negates y, mirroring glyphs about the baseline.
		fontReference = fontReference.Derive(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, 0f, 0f));
		FontCache2.AddToCache(textFont.GetFont().GetAuthor(), textFont.GetFont(), null);
		ConfigTable widths = new ConfigTable(page.IsEmpty());
		page.SetEntry(new StringLiteral(StringDecoder2.GetString(1580472797)), widths);
		IStringFormatter2 formatter = (IStringFormatter2)GetFontKey(encoding)[0];
		// Without a non-empty codes table, glyphs are found by glyph id; with one, by resolved
		// character, and the page flags are marked hidden.
		if (codes == null || codes.EntryCount() == 0)
		{
			AttachGlyphs(fontReference, glyphs, widths);
		}
		else
		{
			AttachSymbolGlyphs(fontReference, encoding, glyphs, widths, codes, formatter, flags);
			flags.SetIsHidden(true);
		}
		StateOperator stateOperator = new StateOperator(fontReference);
		AddPageNode(page, stateOperator);
		return result;
	}

	/// <summary>
	/// Same flow as RenderPage with a font built from the page's glyph data and locked flags. It
	/// ends by removing every key not in RetainedKeys, so entries set earlier in this method
	/// survive only if that list names them.
	/// </summary>
	public static int RenderOutlinePage(ConfigTable page)
	{
		page.GetNode(StringDecoder2.GetString(1580571784));
		PageFlags flags = new PageFlags(page.IsEmpty());
		flags.SetIsLocked(true);
		page.SetEntry(StringDecoder2.GetString(1580212074), flags);
		TextFont textFont = GlyphFontBuilder.BuildFont(page);
		FontReference fontReference = new FontReference(textFont, true);
		fontReference = fontReference.Derive(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, 0f, 0f));
		FontCache2.AddToCache(textFont.GetFont().GetAuthor(), textFont.GetFont(), null);
		ConfigTable widths = new ConfigTable(page.IsEmpty());
		page.SetEntry(new StringLiteral(StringDecoder2.GetString(1580472797)), widths);
		ConfigTable glyphs = page.GetChildTable(StringDecoder2.GetString(1580572541));
		AttachGlyphs(fontReference, glyphs, widths);
		StateOperator stateOperator = new StateOperator(fontReference);
		AddPageNode(page, stateOperator);
		RemoveUnlistedNodes(page, RetainedKeys);
		return 0;
	}

	/// <summary>
	/// Stores a fixed value, the StateOperator and the mapped family name, and adds an empty child
	/// table when none exists, keeping any existing one.
	/// </summary>
	public static void AddPageNode(ConfigTable page, StateOperator stateOperator)
	{
		page.SetEntry(StringDecoder2.GetString(1580472787), 42);
		page.SetEntry(StringDecoder2.GetString(1580211350), stateOperator);
		string value = MapFontFamily(stateOperator.GetState().GetFontSpec().GetFontName());
		page.SetEntry(StringDecoder2.GetString(1580211363), value);
		if (page.GetChildTable(StringDecoder2.GetString(1580571656)) == null)
		{
			page.SetEntry(StringDecoder2.GetString(1580571656), new ConfigTable(page.IsEmpty()));
		}
	}

	/// <summary>
	/// Copies every string key not in excluded from source to target. The descriptor key is not
	/// copied; its table is merged into the target's existing descriptor instead, skipping
	/// RetainedDescriptorKeys.
	/// </summary>
	public static void CopyUnlistedNodes(ConfigTable source, ConfigTable target, List<string> excluded)
	{
		foreach (ProtocolMessage current in source.GetKeys())
		{
			if (current is StringLiteral)
			{
				StringLiteral name = (StringLiteral)current;
				if (name.GetText().Equals(StringDecoder2.GetString(1580211329)))
				{
					CopyUnlistedNodes(source.GetChildTable(name.GetText()), target.GetChildTable(name.GetText()), RetainedDescriptorKeys);
				}
				else if (!excluded.Contains(name.GetText()))
				{
					target.SetEntry(name, source.__n262aba43d16d80bf256e52cd(name));
				}
			}
		}
	}

	public static void RemoveUnlistedNodes(ConfigTable table, List<string> retained)
	{
		// Non-string keys and unlisted keys are collected and removed after the loop, so the key
		// collection is not changed while it is being enumerated.
		List<ProtocolMessage> list = new List<ProtocolMessage>();
		foreach (ProtocolMessage current in table.GetKeys())
		{
			if (current is StringLiteral)
			{
				StringLiteral name = (StringLiteral)current;
				if (name.GetText().Equals(StringDecoder2.GetString(1580211329)))
				{
					// The descriptor key itself is kept, and its table is pruned with
					// RetainedDescriptorKeys instead of the caller's list.
					RemoveUnlistedNodes(table.GetChildTable(name.GetText()), RetainedDescriptorKeys);
				}
				else if (!retained.Contains(name.GetText()))
				{
					list.Add(current);
				}
			}
			else
			{
				list.Add(current);
			}
		}
		foreach (ProtocolMessage current2 in list)
		{
			table.__n0b01def7e054a049c1c2278f(current2);
		}
	}

	/// <summary>
	/// Sums hit counts over entries whose value is a TextItem; all other entries add nothing.
	/// </summary>
	private static int CountHits(ConfigTable table)
	{
		int num = 0;
		foreach (ProtocolMessage current in table.GetKeys())
		{
			if (table.__n262aba43d16d80bf256e52cd(current) is TextItem)
			{
				num += ((TextItem)table.__n262aba43d16d80bf256e52cd(current)).GetHitCount();
			}
		}
		return num;
	}

	/// <summary>
	/// Looks up the formatter by encoding name and defers to the overload below.
	/// </summary>
	public static string ApplyCharMap(string text, string encodingName)
	{
		IStringFormatter2 formatter = FontRegistry.gssw().__n8dfae94a7e81edd90c6e1f1f(encodingName);
		return ApplyCharMap(text, formatter);
	}

	/// <summary>
	/// Each character code whose name the formatter knows is replaced by the character for that
	/// name; unknown codes pass through. A null formatter returns the text unchanged.
	/// </summary>
	public static string ApplyCharMap(string text, IStringFormatter2 formatter)
	{
		string result;
		if (formatter == null)
		{
			result = text;
		}
		else
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				int code = (int)text[i];
				string name = formatter.NameForCode(code);
				stringBuilder.Append((char)((name != null) ? formatter.LookupChar(name) : ((ushort)code)));
			}
			result = stringBuilder.ToString();
		}
		return result;
	}

	/// <summary>
	/// Appends the character's UTF-16LE bytes in reverse order, high byte first, each formatted
	/// with a fixed format string after a fixed prefix. Example: U+1234 gives bytes [0x34, 0x12],
	/// written 0x12 then 0x34.
	/// </summary>
	private static string ToHexString(char value)
	{
		string text = StringDecoder2.GetString(1580211734);
		byte[] bytes = Encoding.Unicode.GetBytes(value.ToString());
		int i = bytes.Length - 1;
		while (i >= 0)
		{
			text += bytes[i].ToString(StringDecoder2.GetString(1580466581));
			i--;
		}
		return text;
	}

	/// <summary>
	/// Splits text into runs by formatter, starting from the given one. A character that maps to 0
	/// tries every formatter from slot 0 onward, skipping the current one, and switches only if one
	/// yields a non-zero code. Each switch flushes the run so far with the previous slot's font.
	/// </summary>
	public static void WriteTextRuns(FontBase3 font, string text, IStringFormatter2 formatter, GraphicsElement graphics)
	{
		Fonts[0] = font;
		Formatters[0] = formatter;
		char[] chars = text.ToCharArray();
		string run = string.Empty;
		int current = 0;
		for (int i = 0; i < chars.Length; i++)
		{
			int index = current;
			char c = chars[i];
			c = (char)Formatters[index].LookupCode(chars[i]);
			if (c == '\0')
			{
				index = -1;
				do
				{
					index++;
					if (index != current)
					{
						c = (char)Formatters[index].LookupCode(chars[i]);
					}
				}
				while (c == '\0' && index < Formatters.Length - 1);
			}
			// When no formatter maps the character, the run stays in the current font and a '\0'
			// is appended.
			if (c == '\0')
			{
				index = current;
			}
			if (index != current && !run.Equals(string.Empty))
			{
				graphics.ApplyTransformNamed(Fonts[current], run);
				run = string.Empty;
			}
			run += c.ToString();
			current = index;
		}
		// The last run is always written, even when it is empty because the text was empty.
		graphics.ApplyTransformNamed(Fonts[current], run);
	}

	public static void WriteFilteredRuns(FontBase3 font, string text, IStringFormatter2 formatter, GraphicsElement graphics)
	{
		Fonts[0] = font;
		Formatters[0] = formatter;
		char[] chars = text.ToCharArray();
		string run = string.Empty;
		int current = 0;
		for (int i = 0; i < chars.Length; i++)
		{
			int index = current;
			char c = chars[i];
			if (IsSymbolFont(font))
			{
				c = (char)Formatters[index].LookupCode(chars[i]);
			}
			if (c == '\u25a1')
			{
				c = ' ';
			}
			CodeRange range = font.GetGlyphMetrics().GetFont().GetGlyphs().GetEntryOrFallback(c);
			// A symbol value of 65535 from the lookup means no glyph, so a space is drawn instead.
			if (range.GetSymbol() == 65535)
			{
				c = ' ';
			}
			if (c == '\0')
			{
				index = -1;
				do
				{
					index++;
					if (index != current)
					{
						c = (char)Formatters[index].LookupCode(chars[i]);
					}
				}
				while (c == '\0' && index < Formatters.Length - 1);
			}
			if (c == '\0')
			{
				index = current;
			}
			if (index != current && !run.Equals(string.Empty))
			{
				graphics.ApplyTransformNamed(Fonts[current], run);
				run = string.Empty;
			}
			run += c.ToString();
			current = index;
		}
		graphics.ApplyTransformNamed(Fonts[current], run);
	}

	/// <summary>
	/// Writes the whole text with one font; formatter is not used.
	/// </summary>
	public static void WriteRun(FontBase3 font, string text, IStringFormatter2 formatter, GraphicsElement graphics)
	{
		graphics.ApplyTransformNamed(font, text);
	}

	/// <summary>
	/// True when the lowercased font name contains any of three fixed substrings.
	/// </summary>
	public static bool IsSymbolFont(FontBase3 font)
	{
		bool result;
		if (!font.GetGlyphMetrics().GetFontName().ToLower().Contains(StringDecoder2.GetString(1580211753)) && !font.GetGlyphMetrics().GetFontName().ToLower().Contains(StringDecoder2.GetString(1580211774)) && !font.GetGlyphMetrics().GetFontName().ToLower().Contains(StringDecoder2.GetString(1580665779)))
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Returns six random characters, a '+', then the suffix, so '+' sits at index 6, the spot
	/// ApplyFontNames checks. The provider is built once with double-checked locking.
	/// </summary>
	internal static string GenerateSubsetTag(string suffix)
	{
		if (random == null)
		{
			object obj = randomLock;
			lock (obj)
			{
				if (random == null)
				{
					random = new RNGCryptoServiceProvider();
				}
			}
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < 6; i++)
		{
			// Each character comes from codes 65 through 87, and 88 only when all four random
			// bytes are 0xFF.
			stringBuilder.Append((char)NextRandomInt(random, 65, 88));
		}
		stringBuilder.Append('+');
		stringBuilder.Append(suffix);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Scales four random bytes to a fraction in [0, 1] and maps it onto [min, max]. Example: min
	/// 65, max 88, fraction 0.5 gives 65 + (int)(23 * 0.5) = 76. The result equals max only when
	/// the fraction is exactly 1.
	/// </summary>
	internal static int NextRandomInt(RNGCryptoServiceProvider provider, int min, int max)
	{
		if (min > max)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580211918));
		}
		byte[] array = new byte[4];
		provider.GetBytes(array);
		double num = (double)BitConverter.ToUInt32(array, 0) / 4294967295.0;
		int result = min + (int)((double)(max - min) * num);
		return result;
	}

	/// <summary>
	/// Returns the node stored under the key when it is non-null. Otherwise, for a key that is
	/// neither a StringLiteral nor a TextSegment2, returns the first node whose name entry equals
	/// the table's; if none matches, returns null.
	/// </summary>
	internal static ConfigTable FindMatchingNode(ProtocolMessage key, ConfigTable table, Dictionary<ProtocolMessage, ConfigTable> nodes)
	{
		ConfigTable result;
		if (nodes.ContainsKey(key))
		{
			ConfigTable node = nodes[key];
			if (node != null)
			{
				result = node;
				return result;
			}
		}
		if (table != null && !(key is StringLiteral) && !(key is TextSegment2))
		{
			string text = table.__nb112e5f19f3caa3d706f93a2(StringDecoder2.GetString(1580212172));
			if (text != null)
			{
				foreach (ConfigTable current in nodes.Values)
				{
					if (text.Equals(current.__nb112e5f19f3caa3d706f93a2(StringDecoder2.GetString(1580212172))))
					{
						result = current;
						return result;
					}
				}
			}
		}
		result = null;
		return result;
	}
}
