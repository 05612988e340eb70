/*
 * Converts font data found in document sections into usable fonts and records which glyph sits at
 * which code. RebuildFont matches glyph names to codes and rewrites the 256-slot encoding.
 * CreateFontRun and CreateGlyphRun either patch an embedded TrueType file or build a subset from a
 * system face; the subset path goes CreateFontFace → CreateFontFromData → SerializeFont →
 * ParseFontData. Either path then swaps glyph entries for GlyphCode spans and records their
 * widths. WriteMappedText and WriteCheckedText split text into runs using the static formatters
 * and regions arrays, whose slot 0 each call overwrites. RemoveUnusedEntries and
 * CopyReferencedEntries read the static name lists, and the random generator is created once under
 * randomLock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal sealed class FontPatcher
{
	internal static int[] GlyphMap;

	internal static List<string> ExcludedGlyphNames;

	/// <summary>
	/// Names of top-level entries that RemoveUnusedEntries keeps when WriteGlyphRunFromSource
	/// prunes a section.
	/// </summary>
	internal static List<string> RetainedNames;

	/// <summary>
	/// List applied to the nested descriptor node by both CopyReferencedEntries (as an exclusion
	/// list) and RemoveUnusedEntries (as a keep list), whatever list the caller passed for the
	/// outer level.
	/// </summary>
	internal static List<string> ReferencedNames;

	/// <summary>
	/// Created lazily in CreateRandomPrefix with a double-checked lock; volatile makes the unlocked
	/// null check see a fully constructed instance.
	/// </summary>
	private static volatile RNGCryptoServiceProvider random;

	/// <summary>
	/// Guards the one-time creation of random so two threads cannot both construct it.
	/// </summary>
	private static object randomLock;

	/// <summary>
	/// Incremented once for each CreateFontInstance call.
	/// </summary>
	public static int FontCounter;

	/// <summary>
	/// Slot 0 holds the caller's formatter during WriteMappedText and WriteCheckedText. The
	/// remaining slots are fallbacks, tried in index order when the current one encodes a character
	/// to 0.
	/// </summary>
	private static readonly IValueFormatter[] formatters;

	/// <summary>
	/// Parallel to formatters: a run encoded by formatters[i] is emitted in regions[i]. Slot 0 is
	/// replaced on each write call.
	/// </summary>
	private static readonly ClipRegion2[] regions;

	/// <summary>
	/// A 257-entry encoding carries its base-encoding name in slot 256, and the formatter for that
	/// name drives the matching. Null is returned when no glyph matched or when that slot is
	/// missing.
	/// </summary>
	public static FlaggedNode RebuildFont(ValueList3 encoding, ConfigSection glyphs, bool dirty)
	{
		if (encoding.Size() == 257)
		{
			string baseName = encoding.GetString(256).Name();
			IValueFormatter formatter = HandlerRegistry.GetInstance().Get(baseName);
			FlaggedNode entries = BuildGlyphEntries(encoding, glyphs, formatter, dirty);
			if (entries.NodeCount() == 0)
			{
				// Returning before RebuildEncoding leaves the encoding untouched when nothing
				// matched.
				return null;
			}
			// RebuildEncoding replaces the items of the same object, so this assignment does not
			// switch to a different list.
			encoding = RebuildEncoding(encoding, glyphs, dirty);
			// Must follow RebuildEncoding, because it fills slots that RebuildEncoding has reset
			// to the notdef name.
			AssignFreeCodes(entries, encoding);
			return entries;
		}
		// Without a base-encoding slot the entries are still built by searching the encoding, but
		// only their count is taken and null is returned.
		BuildGlyphEntries(encoding, glyphs, null, dirty).NodeCount();
		return null;
	}

	/// <summary>
	/// With a formatter, every glyph name except the notdef name is encoded directly. Without one,
	/// each name is looked up in the encoding with FindNext, and names it cannot find get no entry.
	/// </summary>
	private static FlaggedNode BuildGlyphEntries(ValueList3 encoding, ConfigSection glyphs, IValueFormatter formatter, bool dirty)
	{
		FlaggedNode entries = new FlaggedNode(dirty);
		if (formatter != null)
		{
			foreach (NamedKey key in glyphs.GetKeys())
			{
				if (!key.Name().Equals(StringTable5.Lookup(-844715107)))
				{
					// The cast keeps only the low 16 bits of whatever Encode returns.
					char code = (char)formatter.Encode(key.Name());
					entries.SetEntry(key, new GlyphIndexEntry(code, key));
				}
			}
		}
		else
		{
			int previous = -1;
			foreach (NamedKey key in glyphs.GetKeys())
			{
				char code = (char)encoding.FindNext(key, previous);
				// The last code found is handed to FindNext for the next key; a miss (65535)
				// resets the hint to -1 and that key is skipped.
				previous = code != 65535 ? code : -1;
				if (code != 65535)
				{
					entries.SetEntry(key, new GlyphIndexEntry(code, key));
				}
			}
		}
		return entries;
	}

	/// <summary>
	/// Fills slots 0–255 with the notdef name and copies slot 256. Each glyph name then goes back
	/// to the first old slot that held it. Example: old slots 65='A' and 66='B' with only 'A' among
	/// the glyphs gives 65='A' and 66=notdef.
	/// </summary>
	private static ValueList3 RebuildEncoding(ValueList3 encoding, ConfigSection glyphs, bool dirty)
	{
		ValueList3 rebuilt = new ValueList3(encoding.Size(), dirty);
		rebuilt.SetLabel(encoding.Label);
		int i;
		NamedKey notdef = new NamedKey(StringTable5.Lookup(-844715107));
		for (i = 0; i < 256; i++)
		{
			rebuilt.Set(i, notdef);
		}
		if (encoding.Size() == 257)
		{
			rebuilt.Set(256, encoding.GetString(256));
		}
		foreach (DocumentItem name in glyphs.GetKeys())
		{
			for (i = 0; i < encoding.Length; i++)
			{
				if (encoding.GetString(i).Equals(name))
				{
					rebuilt.Set(i, name);
					// Only the first occurrence of a name is restored; later duplicates stay as
					// notdef.
					break;
				}
			}
		}
		// The caller's object receives the new items, so anyone else holding this encoding sees
		// the rebuilt slots.
		encoding.Items = rebuilt.Items;
		return encoding;
	}

	/// <summary>
	/// The notdef entry, if present, is pinned to code 255, overwriting that slot whatever it held.
	/// Each other entry takes the highest slot from 254 down that still holds the notdef name,
	/// which replaces the code set in BuildGlyphEntries.
	/// </summary>
	private static void AssignFreeCodes(ConfigSection entries, ValueList3 encoding)
	{
		int code;
		NamedKey notdef = new NamedKey(StringTable5.Lookup(-844715107));
		DocumentItem notdefEntry = entries.GetEntry(notdef);
		if (notdefEntry != null)
		{
			GlyphIndexEntry entry = (GlyphIndexEntry)notdefEntry;
			encoding.Set(255, entry.GetName());
			entry.SetCode(255);
		}
		foreach (DocumentItem item in entries.GetKeys())
		{
			if (item.Equals(notdef))
			{
				continue;
			}
			GlyphIndexEntry entry2 = (GlyphIndexEntry)entries.GetEntry(item);
			// Example: if 254 and 253 are already taken, the next entry gets 252. When no free
			// slot remains, the entry keeps its earlier code.
			for (code = 254; code > -1; code--)
			{
				if (encoding.GetItem(code).Equals(notdef))
				{
					encoding.Set(code, entry2.GetName());
					entry2.SetCode(code);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Every name other than the two recognised strings collapses to the default string. The first
	/// recognised name is returned unchanged and the second is mapped to a third string.
	/// </summary>
	public static string NormalizeFamilyName(string name)
	{
		string result = StringTable5.Lookup(-845040551);
		if (name.Equals(StringTable5.Lookup(-844727656)))
		{
			result = StringTable5.Lookup(-844727656);
		}
		else if (name.Equals(StringTable5.Lookup(-844715714)))
		{
			result = StringTable5.Lookup(-845040472);
		}
		return result;
	}

	/// <summary>
	/// Returns a two-element array: [0] is the formatter and [1] is the base-encoding name. The
	/// name falls back to a default when slot 256 is absent.
	/// </summary>
	public static object[] GetFontIdentity(ValueList3 encoding)
	{
		string baseName = StringTable5.Lookup(-845040551);
		if (encoding.Size() == 257)
		{
			baseName = encoding.GetString(256).Name();
		}
		IValueFormatter formatter = HandlerRegistry.GetInstance().Get(baseName);
		return new object[2]
		{
			formatter,
			baseName
		};
	}

	/// <summary>
	/// Concatenates the bytes of every segment stream into one array, dropping the last byte of any
	/// segment with an odd count. Example: counts 4 and 5 give an 8-byte result.
	/// </summary>
	public static byte[] ReadGlyphData(ConfigSection section)
	{
		ValueList3 segments = section.GetList(StringTable5.Lookup(-845041411));
		((IFlagHolder2)segments).Parent(section);
		ConfigSection subrs = section.GetNode(StringTable5.Lookup(-845041535));
		if (subrs != null)
		{
			subrs.Parent(section);
		}
		int length = 0;
		for (int i = 0; i < segments.Size(); i++)
		{
			TextSegment6 segment = (TextSegment6)segments.GetItem(i);
			length += segment.GetCount();
			// The array is sized from GetCount, so each stream must yield exactly that many bytes.
			if (segment.GetCount() % 2 != 0)
			{
				length--;
			}
		}
		byte[] data = new byte[length];
		int offset = 0;
		for (int j = 0; j < segments.Size(); j++)
		{
			TextSegment6 segment2 = (TextSegment6)segments.GetItem(j);
			segment2.Parent(segments);
			BufferedStreamBase stream = (BufferedStreamBase)segment2.OpenStream();
			if (segment2.GetCount() % 2 != 0)
			{
				// One-byte lookahead: a byte is written only once its successor has been read, so
				// the final byte is never written.
				int current = stream.ReadByte();
				int next = -1;
				while ((next = stream.ReadByte()) != -1)
				{
					data[offset++] = (byte)current;
					current = next;
				}
			}
			else
			{
				int value = -1;
				while ((value = stream.ReadByte()) != -1)
				{
					data[offset++] = (byte)value;
				}
			}
			// Each segment's stream is released before the next one is opened.
			stream.Release();
		}
		return data;
	}

	/// <summary>
	/// With no embedded file, a face is built from the system family. Otherwise the embedded file's
	/// name, glyph-name, post/style and cmap tables are rewritten and the file is parsed; any
	/// failure there falls back to the system face. The result is stored in fontMap and its glyph
	/// widths are recorded.
	/// </summary>
	public static FontReference2 CreateFontRun(FontMap fontMap, EvalStack stack, ValueList3 encoding, ConfigSection glyphs, ConfigSection descriptor, ConfigSection widths, IValueFormatter formatter, string baseFont, DocumentItem existing, FlaggedNode entries, FontFile2 fontFile, string uniqueName, string familyName, string fileName, FontStyle style)
	{
		TransformedFont font = null;
		if (fontFile == null)
		{
			font = CreateFontFace(familyName, fileName, style, glyphs, null, formatter, false, stack);
		}
		else
		{
			SetFontNames(fontFile, familyName, uniqueName, fileName, style, true);
			// Must run before SetFontStyleTables, whose italic branch calls SetScale on the glyph
			// name table.
			SetGlyphNameTable(fontFile, glyphs);
			SetFontStyleTables(fontFile, style);
			SetCharacterMap(fontFile, encoding, glyphs, formatter);
			try
			{
				// stack.IsBusy() is passed on as the subset flag stored with the descriptor's font
				// bytes.
				StyledFont styled = CreateFontInstance(fontFile, 1f, style, descriptor, stack.IsBusy(), true);
				font = new TransformedFont(styled, true);
				FontCache5.CacheFont(styled.Font().GetKey(), styled.Font(), stack.GetContext().GetElement());
			}
			catch (Exception)
			{
				font = CreateFontFace(familyName, fileName, style, glyphs, null, formatter, false, stack);
			}
		}
		FontReference2 reference = null;
		reference = new FontReference2(font);
		AttachGlyphPlacements(font, glyphs, widths);
		fontMap.SetEntry(new NamedKey(StringTable5.Lookup(-845041637)), reference);
		fontMap.SetText(StringTable5.Lookup(-845041624), baseFont);
		return reference;
	}

	/// <summary>
	/// Builds a subset face named by the font descriptor in fontMap. A style spec there replaces
	/// style only when a name is present. When an existing reference is given, it keeps its
	/// transform and receives the new font.
	/// </summary>
	public static FontReference2 CreateGlyphRun(FontMap fontMap, EvalStack stack, ValueList3 encoding, ConfigSection glyphs, ConfigSection descriptor, ConfigSection widths, ConfigSection differences, IValueFormatter formatter, string baseFont, DocumentItem existing, FlaggedNode entries, FontFile2 fontFile, string uniqueName, string familyName, string fileName, FontStyle style)
	{
		ConfigSection fontDescriptor = fontMap.GetNode(StringTable5.Lookup(-845041654));
		string fontName = fontDescriptor.GetText(StringTable5.Lookup(-845041508));
		string fontSpec = fontDescriptor.GetText(StringTable5.Lookup(-845041495));
		if (fontName == null)
		{
			fontName = StringTable5.Lookup(-844735122);
		}
		else if (fontSpec != null && fontSpec.Length > 0)
		{
			style = FontRegistry2.ComputeStyle(fontSpec, FontStyle.Regular);
		}
		TransformedFont font = CreateFontFace(fontName, fileName, style, glyphs, differences, formatter, true, stack);
		FontReference2 reference = null;
		if (existing == null)
		{
			reference = new FontReference2(font);
		}
		else
		{
			reference = (FontReference2)existing;
			Matrix transform = reference.GetFont().GetTransform();
			// Copying the old transform keeps any scaling or flip already applied to the reused
			// reference.
			font = font.WithTransform(transform);
			reference.SetFont(font);
		}
		AddGlyphPlacements(font, encoding, glyphs, widths, differences, formatter, entries);
		fontMap.SetEntry(new NamedKey(StringTable5.Lookup(-845041637)), reference);
		fontMap.SetText(StringTable5.Lookup(-845041624), baseFont);
		// Runs after the reference is stored so that ComputeFontHash takes its reference branch
		// and hashes the new font's name, size and style.
		fontMap.SetEntryByName(StringTable5.Lookup(-845041660), new FontIdentity(ComputeFontHash(fontMap)));
		return reference;
	}

	/// <summary>
	/// Sums hash codes of name and size, plus the style when a font reference is stored. Without
	/// one, the name comes from either of two text keys (or empty) and the size from matrix element
	/// 3. Like the string hashes it sums, the value is only comparable within one process, and
	/// overflow wraps.
	/// </summary>
	public static int ComputeFontHash(ConfigSection section)
	{
		int hash = 0;
		string name = section.TryGetText(StringTable5.Lookup(-844877483));
		if (name == null)
		{
			name = section.GetText(StringTable5.Lookup(-845041339));
			if (name == null)
			{
				ContentLoader.GetGlobalSuppress();
				name = string.Empty;
			}
		}
		float size = 0f;
		ValueList3 matrix = section.GetList(StringTable5.Lookup(-844877527));
		if (matrix != null)
		{
			// The matrix needs at least four items, and item 3 must be an ActionTypeBase.
			size = ((ActionTypeBase)matrix.GetItem(3)).GetValue();
		}
		DocumentItem fontEntry = section.GetEntryByName(StringTable5.Lookup(-845041637));
		if (fontEntry != null)
		{
			FontReference2 reference = (FontReference2)fontEntry;
			name = reference.GetFont().GetDescriptor().FontName();
			size = reference.GetFont().GetTransform().Elements[3];
			int style = (int)reference.GetFont().GetDescriptor().Style();
			hash = name.GetHashCode() + size.GetHashCode() + style;
		}
		else
		{
			hash = name.GetHashCode() + size.GetHashCode();
		}
		return hash;
	}

	/// <summary>
	/// Returns [family, style, first style part or null]. When two style parts exist, the
	/// numerically larger FontStyle wins rather than being combined. Example: Bold (1) and Italic
	/// (2) give Italic.
	/// </summary>
	public static object[] ParseFontSpec(string spec)
	{
		object[] result = new object[3];
		string[] parts = FontRegistry2.SplitFaceKey(spec);
		string family = parts[0];
		FontStyle style = FontStyle.Regular;
		if (parts.Length > 1)
		{
			style = FontRegistry2.ComputeStyle(parts[1], FontStyle.Regular);
			if (parts.Length > 2)
			{
				FontStyle second = FontRegistry2.ComputeStyle(parts[2], FontStyle.Regular);
				if ((int)second > (int)style)
				{
					style = second;
				}
			}
		}
		result[0] = family;
		result[1] = style;
		result[2] = null;
		if (parts.Length > 1)
		{
			result[2] = parts[1];
		}
		return result;
	}

	/// <summary>
	/// A family name without a six-character tag before '+' gets a fresh random tag on both names.
	/// Example: Arial becomes KLMNOP+Arial.
	/// </summary>
	internal static void SetFontNames(FontFile2 font, string familyName, string uniqueName, string subfamily, FontStyle style, bool replace)
	{
		if (familyName.IndexOf('+') != 6)
		{
			object[] names = BuildPrefixedNames(familyName, uniqueName);
			familyName = (string)names[0];
			uniqueName = (string)names[1];
		}
		// The non-short-circuit | evaluates both sides. The table is rebuilt when it is missing or
		// replace is set.
		if (font.GetTables().GetNameTable() == null | replace)
		{
			font.GetTables().SetNameTable(new NameTable5(font.GetTables(), font));
			font.GetTables().GetNameTable().SetName(NameTable5.NameId.FontFamily, familyName);
			font.GetTables().GetNameTable().SetName(NameTable5.NameId.UniqueFontId, uniqueName);
			font.GetTables().GetNameTable().SetName(NameTable5.NameId.Description, uniqueName);
			if (style != FontStyle.Regular)
			{
				font.GetTables().GetNameTable().SetName(NameTable5.NameId.FontSubfamily, subfamily);
			}
		}
		font.SetTitle(familyName);
		font.SetDescription(uniqueName);
	}

	internal static void SetGlyphNameTable(FontFile2 font, ConfigSection glyphs)
	{
		// Built only when absent. Each glyph name maps to its index, with missing entries giving 0
		// and later duplicate names overwriting earlier ones.
		if (font.GetTables().GetGlyphNameTable() == null)
		{
			Dictionary<string, uint> dictionary = new Dictionary<string, uint>(glyphs.NodeCount());
			foreach (NamedKey key in glyphs.GetKeys())
			{
				uint index = GetGlyphIndex(glyphs, key, null);
				dictionary[key.Name()] = index;
			}
			font.GetTables().SetGlyphNameTable(new NameTable3(font.GetTables(), font, dictionary));
		}
	}

	/// <summary>
	/// Acts only when a metrics table exists and no post table does. Regular style stops after the
	/// post table is initialized.
	/// </summary>
	internal static void SetFontStyleTables(FontFile2 font, FontStyle style)
	{
		if (font.GetTables().GetPostTable() != null || font.GetTables().GetMetricsTable() == null)
		{
			return;
		}
		font.GetTables().SetPostTable(new PostTable(font.GetTables(), font));
		font.GetTables().GetPostTable().Initialize();
		if (style == FontStyle.Regular)
		{
			return;
		}
		byte[] flags = new byte[2];
		InstructionWriter writer = new InstructionWriter(flags);
		int written = 0;
		// Italic writes a one bit. For bold-italic, three zero bits follow; plain bold writes four
		// zeros. Bold then ends with a one bit.
		if (style == FontStyle.Italic || style == (FontStyle.Bold | FontStyle.Italic))
		{
			writer.WriteOne();
			written++;
			if (font.GetTables().GetMetricsTable() != null && font.GetTables().GetMetricsTable().GetCaretSlopeRise() != 0)
			{
				// Caret slope converted to degrees and offset by 90. Example: run 1, rise 5 gives
				// atan(0.2) ≈ 11.31°, so −78.69; an upright caret (run 0) gives −90.
				float angle = (float)Math.Atan((float)font.GetTables().GetMetricsTable().GetCaretSlopeRun() / (float)font.GetTables().GetMetricsTable().GetCaretSlopeRise()) * 180f / 3.1415927f - 90f;
				font.GetTables().GetGlyphNameTable().SetScale(angle);
			}
		}
		if (style == FontStyle.Bold || style == (FontStyle.Bold | FontStyle.Italic))
		{
			for (int i = written; i < 4; i++)
			{
				writer.WriteZero();
			}
			writer.WriteOne();
		}
		writer.Flush();
		// The bytes are swapped before ToUInt16, so flags[0] becomes the high byte on
		// little-endian machines.
		font.GetTables().GetPostTable().SetStyleFlags(BitConverter.ToUInt16(new byte[2]
		{
			flags[1],
			flags[0]
		}, 0));
	}

	internal static void SetCharacterMap(FontFile2 font, ValueList3 encoding, ConfigSection glyphs, IValueFormatter formatter)
	{
		NamedKey key;
		char code;
		bool created = false;
		// The cmap is filled only when this call created it; an existing non-empty cmap is left as
		// it is.
		if (font.GetTables().GetCmapTable() == null || font.GetTables().GetCmapTable().GetSubtables().Length == 0)
		{
			font.GetTables().SetCmapTable(new CmapSubtable(font.GetTables(), font));
			created = true;
		}
		if (created)
		{
			int previous = -1;
			foreach (DocumentItem item in glyphs.GetKeys())
			{
				key = (NamedKey)item;
				if (key.Name().Equals(StringTable5.Lookup(-844715107)))
				{
					continue;
				}
				int index = (int)GetGlyphIndex(glyphs, key, null);
				// A TextSpan entry's Separator overrides the parsed code. Only when Parse yields
				// 65535 is the encoding searched, with the same hint scheme as BuildGlyphEntries.
				// formatter must be non-null.
				code = formatter.Parse(key.Name());
				if (glyphs.GetEntry(key) is TextSpan)
				{
					code = ((TextSpan)glyphs.GetEntry(key)).Separator();
				}
				else if (code == 65535)
				{
					code = (char)encoding.FindNext(key, previous);
					previous = code != 65535 ? code : -1;
				}
				font.GetEncoding().AddMapping((ushort)index, code);
			}
		}
	}

	/// <summary>
	/// Replaces each glyph entry that is not already a TextSpan with a GlyphCode found by glyph
	/// index, and records its width under the glyph name. A failing glyph is skipped and leaves its
	/// entry and width unset.
	/// </summary>
	internal static void AttachGlyphPlacements(TransformedFont font, ConfigSection glyphs, ConfigSection widths)
	{
		NamedKey key;
		foreach (DocumentItem item in glyphs.GetKeys())
		{
			key = (NamedKey)item;
			if (glyphs.GetEntry(key) is TextSpan)
			{
				continue;
			}
			try
			{
				uint index = GetGlyphIndex(glyphs, key, null);
				GlyphInfo glyph = font.GetDescriptor().Font().GetCharMap().GetGlyphByIndex((int)index);
				TextSpan span = new GlyphCode(glyph, font, key.Name(), glyph.GetCode());
				glyphs.SetEntry(key, span);
				widths.SetDouble(key.Name(), (double)span.Start());
			}
			catch (Exception)
			{
			}
		}
	}

	internal static void AddGlyphPlacements(TransformedFont font, ValueList3 encoding, ConfigSection glyphs, ConfigSection widths, ConfigSection differences, IValueFormatter formatter, FlaggedNode entries)
	{
		// The name in encoding slot 0 is always bound to glyph index 0 before the named glyphs are
		// processed.
		NamedKey key = encoding.GetString(0);
		GlyphInfo glyph = font.GetDescriptor().Font().GetCharMap().GetGlyphByIndex(0);
		TextSpan span = new GlyphCode(glyph, font, key.Name(), glyph.GetCode());
		glyphs.SetEntry(key, span);
		widths.SetDouble(key.Name(), (double)span.Start());
		foreach (DocumentItem item in glyphs.GetKeys())
		{
			key = (NamedKey)item;
			if (key.Name().Equals(StringTable5.Lookup(-844715107)))
			{
				continue;
			}
			char code = ResolveGlyphChar(key, differences, formatter);
			// A resolved character above 255 marks entries active, since it cannot fit a one-byte
			// code.
			if (code > 255)
			{
				entries.SetIsActive(true);
			}
			glyph = font.GetDescriptor().Font().GetCharMap().GetGlyph(code);
			span = new GlyphCode(glyph, font, key.Name(), glyph.GetCode());
			glyphs.SetEntry(key, span);
			widths.SetDouble(key.Name(), (double)span.Start());
		}
	}

	/// <summary>
	/// One prefix is shared by both names so they keep the same tag.
	/// </summary>
	internal static object[] BuildPrefixedNames(string familyName, string uniqueName)
	{
		object[] result = new object[2];
		string prefix = CreateRandomPrefix(string.Empty);
		result[0] = prefix + familyName;
		result[1] = prefix + uniqueName;
		return result;
	}

	/// <summary>
	/// Missing entries give 0 and integer entries give their value. Any other entry must be a
	/// GlyphCode, or the cast throws.
	/// </summary>
	internal static uint GetGlyphIndex(ConfigSection glyphs, NamedKey key, ConfigSection differences)
	{
		DocumentItem entry = glyphs.GetEntry(key);
		if (entry == null)
		{
			return 0u;
		}
		if (entry is IntegerValue)
		{
			return (uint)((IntegerValue)entry).GetInt();
		}
		return (uint)((GlyphCode)entry).GetIndex();
	}

	/// <summary>
	/// The face is created at size 1. A subset is built only when glyphs holds more than one entry,
	/// from differences codes when non-empty and otherwise from glyph names.
	/// </summary>
	internal static TransformedFont CreateFontFace(string familyName, string fileName, FontStyle style, ConfigSection glyphs, ConfigSection differences, IValueFormatter formatter, bool isSubset, EvalStack stack)
	{
		TransformedFont font = FontManager.GetInstance().CreateFont(familyName, 1f, style);
		if (glyphs.NodeCount() > 1)
		{
			List<uint> codes = null;
			if (differences != null && differences.NodeCount() > 0)
			{
				codes = GetCodesFromDifferences(differences, formatter);
			}
			else
			{
				codes = GetCodesFromNames(glyphs, formatter);
			}
			StyledFont styled = CreateFontFromData(familyName, fileName, style, font.GetDescriptor(), codes, isSubset);
			font.SetDescriptor(styled);
			FontCache5.CacheFont(styled.Font().GetKey(), styled.Font(), stack.GetContext().GetElement());
			// The message shows the font name after '+'. When there is no '+', IndexOf returns −1
			// and the whole name is used.
			string message = string.Format(StringTable5.Lookup(-845041328), familyName, font.GetDescriptor().FontName().Substring(font.GetDescriptor().FontName().IndexOf('+') + 1));
			if (stack.WritesToConsole())
			{
				Console.WriteLine(message);
			}
			else
			{
				stack.SetLabel(message);
			}
		}
		return font;
	}

	/// <summary>
	/// differences must be non-null. Text found for the key is reversed and its first two
	/// characters' low bytes are read little-endian, so the original first character becomes the
	/// high byte. Example: "AB" gives 0x4142. Text shorter than two characters throws.
	/// </summary>
	internal static char ResolveGlyphChar(NamedKey key, ConfigSection differences, IValueFormatter formatter)
	{
		string text = differences.GetTextByKey(key);
		if (text != null)
		{
			text = new string(text.Reverse().ToArray());
			byte[] bytes = new byte[text.Length];
			bytes[0] = (byte)text[0];
			bytes[1] = (byte)text[1];
			return (char)BitConverter.ToUInt16(bytes, 0);
		}
		return formatter.Parse(key.Name());
	}

	private static bool IsCharMapped(char value, CharMap charMap)
	{
		return charMap.GetGlyph(value) != null;
	}

	private static List<uint> GetCodesFromNames(ConfigSection glyphs, IValueFormatter formatter)
	{
		List<uint> list = new List<uint>(glyphs.NodeCount());
		foreach (NamedKey key in glyphs.GetKeys())
		{
			// One code per glyph name, the notdef name included.
			list.Add((uint)formatter.Parse(key.Name()));
		}
		return list;
	}

	private static List<uint> GetCodesFromDifferences(ConfigSection differences, IValueFormatter formatter)
	{
		List<uint> list = new List<uint>(differences.NodeCount());
		foreach (DocumentItem item in differences.GetKeys())
		{
			char code = ResolveGlyphChar((NamedKey)item, differences, formatter);
			list.Add((uint)code);
		}
		return list;
	}

	/// <summary>
	/// fileName becomes the subfamily name and isSubset becomes SetFontNames' replace flag. Size
	/// and style are copied from source.
	/// </summary>
	public static StyledFont CreateFontFromData(string familyName, string fileName, FontStyle style, StyledFont source, List<uint> codes, bool isSubset)
	{
		FontData2 data = ParseFontData(SerializeFont(source, codes, familyName, fileName, style, isSubset), familyName);
		return new StyledFont(source.Size(), source.Style(), data);
	}

	public static byte[] SerializeFont(StyledFont source, List<uint> codes, string familyName, string subfamily, FontStyle style, bool replace)
	{
		// GetFontBytes returns null for sources that are neither byte-array nor file sources.
		byte[] data = GetFontBytes(source, null);
		FontFile2 font = (FontFile2)ElementBase5.Create(FontFormat2.TTF, data);
		SetFontNames(font, familyName, familyName, subfamily, style, replace);
		// The copy keeps only the glyphs for the given codes, and it is the copy that is saved.
		FontFile2 subset = (FontFile2)font.CreateCopy(font.GetKind(), (ICollection<uint>)codes);
		MemoryStream stream = new MemoryStream();
		subset.Save(stream);
		data = stream.ToArray();
		stream.Dispose();
		return data;
	}

	public static FontFile2 LoadFont(StyledFont source, string name)
	{
		byte[] data = null;
		if (source.Font().GetSource() is ByteArraySource)
		{
			using (MemoryStream stream = source.Font().GetSource().GetStream() as MemoryStream)
			{
				data = stream.ToArray();
			}
		}
		else if (source.Font().GetSource() is FileSource2)
		{
			using (FileStream fileStream = source.Font().GetSource().GetStream() as FileStream)
			{
				data = new byte[fileStream.Length];
				fileStream.Seek(0L, SeekOrigin.Begin);
				fileStream.Read(data, 0, data.Length);
			}
		}
		// Extracts the bytes the same way as GetFontBytes, then wraps them under the given name as
		// TrueType.
		return (FontFile2)ElementBase5.Create(new FontFile3(name, FontFormat2.TTF, StringTable5.Lookup(-844748606), new ByteArraySource2(data)));
	}

	public static List<uint> GetUsedGlyphIndices(ValueList3 encoding)
	{
		List<uint> list = new List<uint>();
		for (int i = 0; i < encoding.Size(); i++)
		{
			// A 257-entry encoding reports slot 256 too, unless it holds the notdef name.
			if (!((NamedKey)encoding.GetItem(i)).Name().Equals(StringTable5.Lookup(-844715107)))
			{
				list.Add((uint)i);
			}
		}
		return list;
	}

	public static string BuildStringFromCodes(List<uint> codes)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (uint code in codes)
		{
			// Each code is truncated to a 16-bit char, so values above 0xFFFF wrap.
			stringBuilder.Append((char)code);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The saved bytes are stored on the descriptor when one is given. fontData always carries
	/// style, but the returned StyledFont is Regular unless keepStyle is set.
	/// </summary>
	public static StyledFont CreateFontInstance(FontFile2 font, float factor, FontStyle style, ConfigSection descriptor, bool isSubset, bool keepStyle)
	{
		MemoryStream memoryStream = new MemoryStream();
		font.Save(memoryStream);
		byte[] data = memoryStream.ToArray();
		if (descriptor != null)
		{
			descriptor.SetEntryByName(StringTable5.Lookup(-845041211), new ArrayNode(data, isSubset));
		}
		memoryStream.Dispose();
		FontData2 fontData = ParseFontData(data, font.GetDescription());
		fontData.SetStyle(style);
		FontCounter++;
		FontStyle resultStyle = FontStyle.Regular;
		if (keepStyle)
		{
			resultStyle = style;
		}
		return new StyledFont(1f, resultStyle, fontData);
	}

	public static FontData2 ParseFontData(byte[] data, string name)
	{
		StreamSource source = new ByteArraySource(data);
		FontParser parser = new FontParser();
		return parser.Parse(source, name);
	}

	public static byte[] GetFontBytes(StyledFont source, byte[] buffer)
	{
		byte[] data = null;
		if (source.Font().GetSource() is ByteArraySource)
		{
			// The stream is disposed after reading.
			using (MemoryStream stream = source.Font().GetSource().GetStream() as MemoryStream)
			{
				data = stream.ToArray();
			}
		}
		else if (source.Font().GetSource() is FileSource2)
		{
			using (FileStream fileStream = source.Font().GetSource().GetStream() as FileStream)
			{
				data = new byte[fileStream.Length];
				fileStream.Seek(0L, SeekOrigin.Begin);
				fileStream.Read(data, 0, data.Length);
			}
		}
		return data;
	}

	/// <summary>
	/// The created font is stored on the instance, so later calls return the same object.
	/// </summary>
	public static StyledFont GetOrCreateFont(FontInstance instance)
	{
		StyledFont styled = instance.GetFont();
		if (styled == null)
		{
			Font font = instance.BaseFont();
			styled = FontFactory.GetDefault().CreateFont(font.FontFamily.Name, font.SizeInPoints, font.Style);
			instance.Descriptor(styled);
		}
		return styled;
	}

	public static GlyphRangeInfo BuildWidthTable(Dictionary<string, CodeMapping> widths)
	{
		GlyphRangeInfo table = new GlyphRangeInfo();
		foreach (string key in widths.Keys)
		{
			// Entries must be GlyphCode. Widths are keyed by glyph index and scaled by
			// ToFontUnits.
			int index = ((GlyphCode)widths[key]).GetIndex();
			int width = ToFontUnits(widths[key].Start());
			table[index] = width;
		}
		return table;
	}

	public static int ToFontUnits(float value)
	{
		// Thousandths, truncated toward zero: 0.5 gives 500 and 0.6667 gives 666.
		return (int)(value * 1000f);
	}

	public static GlyphRangeInfo BuildCharWidths(CmapLookup cmap, bool ignoreMissing)
	{
		GlyphRangeInfo table = new GlyphRangeInfo();
		foreach (int code in cmap.GetCodes())
		{
			// With ignoreMissing, code 65535 is skipped; the non-short-circuit & evaluates both
			// sides.
			if (!(code == 65535 & ignoreMissing))
			{
				int width = cmap.GetCharWidth((char)code);
				// The table is indexed by width and holds the code, so of several codes sharing a
				// width only the last enumerated remains.
				table[width] = code;
			}
		}
		return table;
	}

	public static CmapLookup GetCmapTable(StyledFont font, FontContext context)
	{
		// Falls back only when the font allows it. Missing cmaps and cmaps that are not CmapLookup
		// both throw with the font name.
		RangeOwner cmap = context.GetCmap();
		if (cmap == null)
		{
			if (font.Font().AllowsFallback())
			{
				cmap = context.GetFallbackCmap();
			}
			else
			{
				throw new Exception(StringTable5.Lookup(-844715250) + font.FontName());
			}
		}
		if (cmap is CmapLookup)
		{
			return (CmapLookup)cmap;
		}
		throw new Exception(StringTable5.Lookup(-845041193) + font.FontName());
	}

	/// <summary>
	/// Builds the font from the section and flips it vertically with the (1,0,0,−1) matrix.
	/// Placements are by glyph index when differences are absent or empty, and otherwise by
	/// resolved character, which also hides the entries. Always returns 0.
	/// </summary>
	public static int WriteGlyphRun(ConfigSection section)
	{
		ValueList3 encoding = section.GetList(StringTable5.Lookup(-844877449));
		ConfigSection glyphs = section.GetNode(StringTable5.Lookup(-844877348));
		int result = 0;
		section.GetEntryByName(StringTable5.Lookup(-845041637));
		FlaggedNode entries = new FlaggedNode(section.IsDirty());
		section.SetEntryByName(StringTable5.Lookup(-845041425), entries);
		ConfigSection descriptor = section.GetNode(StringTable5.Lookup(-845041654));
		ConfigSection differences = null;
		if (descriptor != null)
		{
			differences = descriptor.GetNode(StringTable5.Lookup(-845041276));
		}
		StyledFont styled = FontConverter.BuildFont(section);
		TransformedFont font = new TransformedFont(styled, true);
		font = font.WithTransform(new Matrix(1f, 0f, 0f, -1f, 0f, 0f));
		FontCache5.CacheFont(styled.Font().GetKey(), styled.Font(), null);
		ConfigSection widths = new ConfigSection(section.IsDirty());
		section.SetEntry(new NamedKey(StringTable5.Lookup(-844778564)), widths);
		IValueFormatter formatter = (IValueFormatter)GetFontIdentity(encoding)[0];
		if (differences == null || differences.NodeCount() == 0)
		{
			AttachGlyphPlacements(font, glyphs, widths);
		}
		else
		{
			AddGlyphPlacements(font, encoding, glyphs, widths, differences, formatter, entries);
			entries.SetIsHidden(true);
		}
		FontReference2 reference = new FontReference2(font);
		AddFontMetadata(section, reference);
		return result;
	}

	/// <summary>
	/// Like WriteGlyphRun but always places glyphs by index and seals entries. It then prunes the
	/// section to RetainedNames. Always returns 0.
	/// </summary>
	public static int WriteGlyphRunFromSource(ConfigSection section)
	{
		section.GetList(StringTable5.Lookup(-844877449));
		FlaggedNode entries = new FlaggedNode(section.IsDirty());
		entries.SetIsSealed(true);
		section.SetEntryByName(StringTable5.Lookup(-845041425), entries);
		int result = 0;
		StyledFont styled = FontBuilder2.LoadFont(section);
		TransformedFont font = new TransformedFont(styled, true).WithTransform(new Matrix(1f, 0f, 0f, -1f, 0f, 0f));
		FontCache5.CacheFont(styled.Font().GetKey(), styled.Font(), null);
		ConfigSection widths = new ConfigSection(section.IsDirty());
		section.SetEntry(new NamedKey(StringTable5.Lookup(-844778564)), widths);
		ConfigSection glyphs = section.GetNode(StringTable5.Lookup(-844877348));
		AttachGlyphPlacements(font, glyphs, widths);
		FontReference2 reference = new FontReference2(font);
		AddFontMetadata(section, reference);
		RemoveUnusedEntries(section, RetainedNames);
		return result;
	}

	/// <summary>
	/// Stores the reference and the normalized family name, and creates an empty nested section
	/// under the last key when none exists.
	/// </summary>
	public static void AddFontMetadata(ConfigSection section, FontReference2 reference)
	{
		section.SetInt(StringTable5.Lookup(-844776370), 42);
		section.SetEntryByName(StringTable5.Lookup(-845041637), reference);
		string family = NormalizeFamilyName(reference.GetFont().GetDescriptor().FontName());
		section.SetText(StringTable5.Lookup(-845041624), family);
		if (section.GetNode(StringTable5.Lookup(-844877577)) == null)
		{
			section.SetEntryByName(StringTable5.Lookup(-844877577), new ConfigSection(section.IsDirty()));
		}
	}

	/// <summary>
	/// Named keys not in excluded are copied by reference. The descriptor key instead recurses into
	/// the matching target node, which must already exist, excluding ReferencedNames there.
	/// </summary>
	public static void CopyReferencedEntries(ConfigSection source, ConfigSection target, List<string> excluded)
	{
		foreach (DocumentItem item in source.GetKeys())
		{
			if (item is NamedKey)
			{
				NamedKey key = (NamedKey)item;
				if (key.Name().Equals(StringTable5.Lookup(-845041654)))
				{
					CopyReferencedEntries(source.GetNode(key.Name()), target.GetNode(key.Name()), ReferencedNames);
				}
				else if (!excluded.Contains(key.Name()))
				{
					target.SetEntry(key, source.GetEntry(key));
				}
			}
		}
	}

	/// <summary>
	/// Removals are collected first and applied after the loop, so the key collection is not
	/// changed while it is enumerated. Keys that are not named are always removed, and the
	/// descriptor key itself is kept while its node is pruned to ReferencedNames.
	/// </summary>
	public static void RemoveUnusedEntries(ConfigSection section, List<string> retained)
	{
		NamedKey key;
		List<DocumentItem> removed = new List<DocumentItem>();
		foreach (DocumentItem item in section.GetKeys())
		{
			if (item is NamedKey)
			{
				key = (NamedKey)item;
				if (key.Name().Equals(StringTable5.Lookup(-845041654)))
				{
					RemoveUnusedEntries(section.GetNode(key.Name()), ReferencedNames);
				}
				else if (!retained.Contains(key.Name()))
				{
					removed.Add(item);
				}
			}
			else
			{
				removed.Add(item);
			}
		}
		foreach (DocumentItem item2 in removed)
		{
			section.RemoveEntry(item2);
		}
	}

	/// <summary>
	/// Non-TextSpan entries add nothing; an empty section gives 0.
	/// </summary>
	private static int SumRevisions(ConfigSection section)
	{
		int total = 0;
		foreach (DocumentItem item in section.GetKeys())
		{
			if (section.GetEntry(item) is TextSpan)
			{
				TextSpan span = (TextSpan)section.GetEntry(item);
				total += span.GetRevision();
			}
		}
		return total;
	}

	public static string ApplyCharacterMap(string text, string encodingName)
	{
		IValueFormatter formatter = HandlerRegistry.GetInstance().Get(encodingName);
		return ApplyCharacterMap(text, formatter);
	}

	/// <summary>
	/// With no formatter the text is returned unchanged. Otherwise each character is resolved to a
	/// name and parsed back to a code, and characters without a name are kept as they are.
	/// </summary>
	public static string ApplyCharacterMap(string text, IValueFormatter formatter)
	{
		if (formatter == null)
		{
			return text;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			int code = text[i];
			string mapped = formatter.ResolveText(code);
			stringBuilder.Append((char)(mapped != null ? formatter.Parse(mapped) : (ushort)code));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The UTF-16LE bytes are appended high byte first, each formatted with the looked-up format
	/// string, after the looked-up prefix.
	/// </summary>
	private static string ToHexCode(char value)
	{
		string result = StringTable5.Lookup(-845041253);
		byte[] bytes = Encoding.Unicode.GetBytes(value.ToString());
		for (int i = bytes.Length - 1; i >= 0; i--)
		{
			result += bytes[i].ToString(StringTable5.Lookup(-844782588));
		}
		return result;
	}

	/// <summary>
	/// Splits text into runs by which formatter can encode each character. The current formatter is
	/// tried first, then all others from index 0. A run is flushed when the formatter changes, and
	/// the last run is always emitted, even when empty. Example: if f0 encodes only 'a' and f1 only
	/// 'b', "ab" yields two runs in regions[0] and regions[1].
	/// </summary>
	public static void WriteMappedText(ClipRegion2 region, string text, IValueFormatter formatter, DrawingElement element)
	{
		regions[0] = region;
		formatters[0] = formatter;
		int index;
		char code;
		char[] chars = text.ToCharArray();
		string segment = string.Empty;
		int current = 0;
		for (int position = 0; position < chars.Length; position++)
		{
			index = current;
			code = (char)formatters[index].Encode(chars[position]);
			if (code == 0)
			{
				index = -1;
				do
				{
					index++;
					if (index != current)
					{
						code = (char)formatters[index].Encode(chars[position]);
					}
				}
				while (code == 0 && index < formatters.Length - 1);
			}
			// When no formatter gives a non-zero code, the current one is kept and the 0 character
			// is appended.
			if (code == 0)
			{
				index = current;
			}
			if (index != current && !segment.Equals(string.Empty))
			{
				element.ApplyEffect(regions[current], segment);
				segment = string.Empty;
			}
			// The encoded code is appended, not the original character.
			segment += code.ToString();
			current = index;
		}
		element.ApplyEffect(regions[current], segment);
	}

	/// <summary>
	/// Like WriteMappedText, but characters pass through unencoded unless the region's font is a
	/// symbol font. U+25A1 and characters whose glyph code is 65535 in the slot-0 region's font
	/// become spaces before the fallback search.
	/// </summary>
	public static void WriteCheckedText(ClipRegion2 region, string text, IValueFormatter formatter, DrawingElement element)
	{
		regions[0] = region;
		formatters[0] = formatter;
		int index;
		char code;
		char[] chars = text.ToCharArray();
		string segment = string.Empty;
		int current = 0;
		for (int position = 0; position < chars.Length; position++)
		{
			index = current;
			code = chars[position];
			if (IsSymbolFont(region))
			{
				code = (char)formatters[index].Encode(chars[position]);
			}
			if (code == '\u25A1')
			{
				code = ' ';
			}
			if (region.GetFont().Font().GetCharMap().GetGlyph(code).GetCode() == 65535)
			{
				code = ' ';
			}
			if (code == 0)
			{
				index = -1;
				do
				{
					index++;
					if (index != current)
					{
						code = (char)formatters[index].Encode(chars[position]);
					}
				}
				while (code == 0 && index < formatters.Length - 1);
			}
			if (code == 0)
			{
				index = current;
			}
			if (index != current && !segment.Equals(string.Empty))
			{
				element.ApplyEffect(regions[current], segment);
				segment = string.Empty;
			}
			segment += code.ToString();
			current = index;
		}
		element.ApplyEffect(regions[current], segment);
	}

	/// <summary>
	/// The whole text becomes one run in the given region, with no per-character encoding.
	/// </summary>
	public static void WriteText(ClipRegion2 region, string text, IValueFormatter formatter, DrawingElement element)
	{
		element.ApplyEffect(region, text);
	}

	/// <summary>
	/// The lowercased font name is checked for any of three looked-up substrings.
	/// </summary>
	public static bool IsSymbolFont(ClipRegion2 region)
	{
		if (region.GetFont().FontName().ToLower().Contains(StringTable5.Lookup(-845041246)))
		{
			return true;
		}
		if (region.GetFont().FontName().ToLower().Contains(StringTable5.Lookup(-845041229)))
		{
			return true;
		}
		return region.GetFont().FontName().ToLower().Contains(StringTable5.Lookup(-844715379));
	}

	/// <summary>
	/// Builds six characters from NextRandomInt(65, 88), then '+' and the suffix. With 65 +
	/// (int)(23 × fraction), letters 'A'–'W' appear, and 'X' only when fraction is exactly 1. An
	/// empty suffix gives a tag like "KLMNOP+", matching the six-before-'+' test in SetFontNames.
	/// </summary>
	internal static string CreateRandomPrefix(string suffix)
	{
		if (random == null)
		{
			lock (randomLock)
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
			stringBuilder.Append((char)NextRandomInt(random, 65, 88));
		}
		stringBuilder.Append('+');
		stringBuilder.Append(suffix);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// fraction lies in [0, 1], so max is reached only when all four bytes are 0xFF. Example: min
	/// 65, max 88, fraction 0.5 gives 65 + 11 = 76.
	/// </summary>
	internal static int NextRandomInt(RNGCryptoServiceProvider generator, int min, int max)
	{
		if (min > max)
		{
			throw new ArgumentException(StringTable5.Lookup(-845041085));
		}
		byte[] bytes = new byte[4];
		generator.GetBytes(bytes);
		double fraction = BitConverter.ToUInt32(bytes, 0) / 4294967295.0;
		return min + (int)((max - min) * fraction);
	}

	/// <summary>
	/// Returns a cached non-null parent first. For items that are neither NamedKey nor
	/// TextSegment6, it returns the first cached parent whose name text equals the section's;
	/// otherwise null.
	/// </summary>
	internal static ConfigSection FindParentNode(DocumentItem item, ConfigSection section, Dictionary<DocumentItem, ConfigSection> parents)
	{
		if (parents.ContainsKey(item))
		{
			ConfigSection parent = parents[item];
			if (parent != null)
			{
				return parent;
			}
		}
		if (section != null && !(item is NamedKey) && !(item is TextSegment6))
		{
			string name = section.GetText(StringTable5.Lookup(-845041339));
			if (name != null)
			{
				foreach (ConfigSection candidate in parents.Values)
				{
					if (name.Equals(candidate.GetText(StringTable5.Lookup(-845041339))))
					{
						return candidate;
					}
				}
			}
		}
		return null;
	}
}
