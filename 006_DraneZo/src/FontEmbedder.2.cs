/*
 * Converts Type1 font data to TrueType in one of two ways. The first runs a file, stream or byte
 * array through FontBuilder. The second starts from a parsed font dictionary: CreateFont gathers
 * its sections into a program object, decrypting charstrings with lenIV, and BuildTrueTypeFont
 * adds the glyph outlines to a TrueType source and maps codes 0 to 255 to glyph indices. That
 * second path rewrites the caller's charstrings dictionary so it holds glyph indices, and sets
 * flags on the supplied Flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class FontEmbedder
{
	/// <summary>
	/// CreateFontBuilder lowercases the member name and passes it as the format name, so
	/// PostScriptAscii becomes postscriptascii; renaming a member changes what the builder
	/// receives.
	/// </summary>
	internal enum FontFormat2
	{
		PostScriptAscii,
		PostScriptBinary,
		AdobeMetrics,
		PrinterFontMetrics
	}

	/// <summary>
	/// Maps each code from 0 through 32 to that code plus 144, so 10 becomes 154 and 32 becomes
	/// 176; MapCodeToChar passes every other code through unchanged.
	/// </summary>
	internal static readonly Dictionary<ushort, ushort> CodeRemapTable = new Dictionary<ushort, ushort>
	{
		{ 0, 144 },
		{ 1, 145 },
		{ 2, 146 },
		{ 3, 147 },
		{ 4, 148 },
		{ 5, 149 },
		{ 6, 150 },
		{ 7, 151 },
		{ 8, 152 },
		{ 9, 153 },
		{ 10, 154 },
		{ 11, 155 },
		{ 12, 156 },
		{ 13, 157 },
		{ 14, 158 },
		{ 15, 159 },
		{ 16, 160 },
		{ 17, 161 },
		{ 18, 162 },
		{ 19, 163 },
		{ 20, 164 },
		{ 21, 165 },
		{ 22, 166 },
		{ 23, 167 },
		{ 24, 168 },
		{ 25, 169 },
		{ 26, 170 },
		{ 27, 171 },
		{ 28, 172 },
		{ 29, 173 },
		{ 30, 174 },
		{ 31, 175 },
		{ 32, 176 }
	};

	/// <summary>
	/// The extension is compared case-sensitively with three table strings in turn, giving
	/// PostScriptAscii, AdobeMetrics or PrinterFontMetrics. Any other extension, including none,
	/// falls through to PostScriptBinary.
	/// </summary>
	public static void ConvertFile(string fontPath, string targetPath)
	{
		byte[] data = File.ReadAllBytes(fontPath);
		string text = Path.GetExtension(fontPath);
		FontFormat2 type = ((!text.Equals(StringTable2.ezih(937190469))) ? ((!text.Equals(StringTable2.ezih(937190482))) ? ((!text.Equals(StringTable2.ezih(937190511))) ? FontFormat2.PostScriptBinary : FontFormat2.PrinterFontMetrics) : FontFormat2.AdobeMetrics) : FontFormat2.PostScriptAscii);
		ConvertBytes(data, Path.GetFileNameWithoutExtension(fontPath), type, targetPath);
	}

	internal static void ConvertStream(Stream stream, string fontName, FontFormat2 type, string targetPath)
	{
		ConvertBytes(ReadAll(stream), fontName, type, targetPath);
	}

	/// <summary>
	/// Writes to outputStream instead of a path, and unlike ConvertBytes makes no kte.czrv call
	/// afterward.
	/// </summary>
	internal static void ConvertStreamToStream(Stream stream, FontFormat2 type, Stream outputStream)
	{
		CreateFontBuilder(ReadAll(stream), type).__nd470dbf85372550578bfca2a(outputStream);
	}

	/// <summary>
	/// The output path is built from targetPath, fontName and a second table string; after writing,
	/// the input's byte count is passed to kte.czrv.
	/// </summary>
	internal static void ConvertBytes(byte[] byteArray, string fontName, FontFormat2 type, string targetPath)
	{
		CreateFontBuilder(byteArray, type).__nd470dbf85372550578bfca2a(string.Format(StringTable2.ezih(937190500), targetPath, fontName, StringTable2.ezih(936664239)));
		kte.czrv((long)byteArray.Length);
	}

	/// <summary>
	/// The stream must support Length and Seek, because the buffer is sized from Length and reading
	/// restarts at 0. The loop repeats because Read may return fewer bytes than asked; if the
	/// stream ends early, the tail of the array stays zero.
	/// </summary>
	private static byte[] ReadAll(Stream stream)
	{
		byte[] array = new byte[stream.Length];
		stream.Seek(0L, SeekOrigin.Begin);
		int offset = 0;
		int read;
		while (offset < array.Length && (read = stream.Read(array, offset, array.Length - offset)) > 0)
		{
			offset += read;
		}
		return array;
	}

	/// <summary>
	/// Wraps the bytes as in-memory Type1 data under the lowercased format name, then asks the
	/// builder from FontBuilder.fktm for a TTF conversion.
	/// </summary>
	private static FontBuilder CreateFontBuilder(byte[] data, FontFormat2 type)
	{
		string formatName = type.ToString().ToLower();
		return FontBuilder.fktm(new FontDescriptor(FontFileFormat.Type1, new FontSourceEntry(formatName, new InMemoryFontData(data)))).__n1c4d0fdb14f785e737745077(FontFileFormat.TTF);
	}

	/// <summary>
	/// The integer under the first table key must equal 1, or ArgumentException is thrown before
	/// anything else is read. The glyph map is read from inside the font info, so it is null when
	/// font info is absent. Only the first element returned by ScopeResolver.cfmy is used as the
	/// formatter.
	/// </summary>
	public static BorderStyle2 CreateFont(ElementNode2 fontDict)
	{
		if (fontDict.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936888099)) != 1)
		{
			throw new ArgumentException(StringTable2.ezih(937190411));
		}
		string fontName = fontDict.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789050));
		ElementNode2 charStrings = fontDict.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
		CodeList encoding = fontDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));
		ElementNode2 fontInfo = fontDict.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625383));
		Flag flags = (Flag)(object)fontDict.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936625228));
		ElementNode2 glyphMap = null;
		if (fontInfo != null)
		{
			glyphMap = fontInfo.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625513));
		}
		ICharFormatter formatter = (ICharFormatter)ScopeResolver.cfmy(encoding)[0];
		return CreateFontFromProgram(ReadFontProgram(fontDict, charStrings), fontName, charStrings, glyphMap, formatter, flags);
	}

	/// <summary>
	/// Each section is read only when its key is present. The private dictionary must be stored
	/// before the charstrings are read, because lenIV is read back from it through program.ahom().
	/// </summary>
	private static BlockSource ReadFontProgram(ElementNode2 fontDict, ElementNode2 charStrings)
	{
		BlockSource result = new BlockSource(new FontDescriptor(FontFileFormat.Type1, (ArchiveHeader)null));
		uf program = new uf();
		ElementNode2 fontInfo = fontDict.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625383));
		if (fontInfo != null)
		{
			program.ahnt(ReadFontInfo(fontInfo));
		}
		CodeList encoding = fontDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));
		if (encoding != null)
		{
			program.ahnx(ReadEncoding(encoding));
		}
		CodeList firstArray = fontDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789382));
		if (firstArray != null)
		{
			program.ahod(ReadFirstArray(firstArray));
		}
		CodeList secondArray = fontDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789033));
		if (secondArray != null)
		{
			program.ahof(ReadSecondArray(secondArray));
		}
		ElementNode2 privateDict = fontDict.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060));
		if (privateDict != null)
		{
			program.ahon(ReadPrivateDictionary(privateDict));
		}
		if (charStrings != null)
		{
			ElementNode2 decodedStrings = fontDict.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625316));
			// A lenIV of zero means none was given, so 4 is used: 0 gives 4, while 2 stays 2.
			int lenIV = program.ahom().gabc() == 0 ? 4 : program.ahom().gabc();
			GlyphIndexData glyphData = null;
			if (decodedStrings != null)
			{
				glyphData = ReadCharStrings(charStrings, decodedStrings, encoding, lenIV);
			}
			else
			{
				glyphData = ReadCharStrings(charStrings, encoding, lenIV);
			}
			program.ahop(glyphData);
		}
		result.__n7a168a358f694940e4df68d6(program);
		return result;
	}

	/// <summary>
	/// Each key is copied only when present, so missing keys leave the matching ydb setter
	/// uncalled. The first five entries are strings; of the four value entries, the second is read
	/// through Target and the others through gre.
	/// </summary>
	private static ydb ReadFontInfo(ElementNode2 fontInfo)
	{
		ydb result = new ydb();
		string text = fontInfo.__n5e0b0ce9043f579504199214(StringTable2.ezih(937190422));
		if (text != null)
		{
			result.gfxe(text);
		}
		text = fontInfo.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789106));
		if (text != null)
		{
			result.gfxg(text);
		}
		text = fontInfo.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789016));
		if (text != null)
		{
			result.gfxi(text);
		}
		text = fontInfo.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789495));
		if (text != null)
		{
			result.gfxk(text);
		}
		text = fontInfo.__n5e0b0ce9043f579504199214(StringTable2.ezih(936789005));
		if (text != null)
		{
			result.gfxm(text);
		}
		FontSource2 entry = fontInfo.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789319));
		if (entry != null)
		{
			result.gfxo(((gre)(object)entry).__nb8b68a5f32529ffa24f03c45());
		}
		entry = fontInfo.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789289));
		if (entry != null)
		{
			result.gfxq(((Target)(object)entry).GetValue());
		}
		entry = fontInfo.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789699));
		if (entry != null)
		{
			result.gfxs(((gre)(object)entry).__nb8b68a5f32529ffa24f03c45());
		}
		entry = fontInfo.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789739));
		if (entry != null)
		{
			result.gfxu(((gre)(object)entry).__nb8b68a5f32529ffa24f03c45());
		}
		return result;
	}

	/// <summary>
	/// Reads exactly slots 0 through 255 and casts each one to Identifier2, so the encoding list is
	/// expected to hold a name at every one of those positions.
	/// </summary>
	private static bxo ReadEncoding(CodeList encoding)
	{
		bxo result = new bxo();
		for (int i = 0; i < 256; i++)
		{
			Identifier2 name = (Identifier2)(object)encoding.__ned96528c0256a2dc46b7d0d1(i);
			result.assv(i, name.GetValue());
		}
		return result;
	}

	private static ven ReadFirstArray(CodeList values)
	{
		ven result = new ven();
		result.fgvv(values.__n81a9109b29844e98477ca6d0());
		return result;
	}

	private static ums ReadSecondArray(CodeList values)
	{
		ums result = new ums();
		result.fcsm(values.__n81a9109b29844e98477ca6d0());
		return result;
	}

	/// <summary>
	/// Integer and real entries equal to zero are treated as absent and their setters are skipped,
	/// so a stored zero can't be told apart from a missing key. Two arrays are decrypted as
	/// charstring lists, and several others are joined into space-separated text.
	/// </summary>
	private static xbq ReadPrivateDictionary(ElementNode2 privateDict)
	{
		xbq result = new xbq();
		int lenIV = privateDict.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936886919));
		if (lenIV != 0)
		{
			result.gabd(lenIV);
		}
		// The stored lenIV stays unset when it is zero, but the two binary arrays still need a
		// value to decrypt, so 4 is used.
		int effectiveLenIV = lenIV == 0 ? 4 : lenIV;
		CodeList array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789980));
		if (array != null)
		{
			result.fzzp(ReadBinaryArray(array, effectiveLenIV));
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936888525));
		if (array != null)
		{
			result.fzzr(ReadBinaryArray(array, effectiveLenIV));
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936891807));
		if (array != null)
		{
			result.fzzt(JoinValues(array));
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936888563));
		if (array != null)
		{
			result.fzzv(JoinValues(array));
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936888458));
		if (array != null)
		{
			result.fzzx(JoinValues(array));
		}
		int number = privateDict.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936789451));
		if (number != 0)
		{
			result.fzzz(number);
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789631));
		if (array != null)
		{
			result.gaab(array.__n81a9109b29844e98477ca6d0());
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789518));
		if (array != null)
		{
			result.gaad(array.__n81a9109b29844e98477ca6d0());
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789533));
		if (array != null)
		{
			result.gaaf(array.__n81a9109b29844e98477ca6d0());
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789539));
		if (array != null)
		{
			result.gaah(array.__n81a9109b29844e98477ca6d0());
		}
		double realNumber = privateDict.__nf2bb36ee28da4a3318c5863d(StringTable2.ezih(936789908));
		if (realNumber != 0d)
		{
			result.gaaj(realNumber);
		}
		number = privateDict.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936789924));
		if (number != 0)
		{
			result.gaal(number);
		}
		number = privateDict.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936789860));
		if (number != 0)
		{
			result.gaan(number);
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789556));
		if (array != null)
		{
			result.gaap(JoinValues(array));
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789952));
		if (array != null)
		{
			result.gaar(JoinValues(array));
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789940));
		if (array != null)
		{
			result.gaat(JoinValues(array));
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789828));
		if (array != null)
		{
			result.gaav(JoinValues(array));
		}
		FontSource2 entry = privateDict.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789844));
		if (entry != null)
		{
			result.gaax(((Target)(object)entry).GetValue());
		}
		number = privateDict.__n2a5ea96a67587feb086709c5(StringTable2.ezih(936789888));
		if (number != 0)
		{
			result.gaaz(number);
		}
		number = privateDict.__n2a5ea96a67587feb086709c5(StringTable2.ezih(937190432));
		if (number != 0)
		{
			result.gabb(number);
		}
		array = privateDict.__nacc4836c4a9b4738094122df(StringTable2.ezih(936888540));
		if (array != null)
		{
			result.gabf(JoinValues(array));
		}
		entry = privateDict.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936888547));
		if (entry != null)
		{
			result.gabh(((Target)(object)entry).GetValue());
		}
		return result;
	}

	/// <summary>
	/// Output positions match input positions. A FontResource is decrypted, a ufn gives its bytes
	/// unchanged, and anything else becomes an empty array, so item 3 in the list is always item 3
	/// in fcqa.
	/// </summary>
	private static ulz ReadBinaryArray(CodeList values, int lenIV)
	{
		ulz result = new ulz();
		hqa[] array = new hqa[values.__nb1a05c444dfc26ed9065c79b()];
		for (int i = 0; i < values.__nb1a05c444dfc26ed9065c79b(); i++)
		{
			FontSource2 entry = values.__ned96528c0256a2dc46b7d0d1(i);
			hqa item = new hqa();
			if ((object)entry is FontResource)
			{
				FontResource resource = (FontResource)(object)entry;
				item.ccjm(DecryptCharString(resource, lenIV));
			}
			else if ((object)entry is ufn)
			{
				item.ccjm(((ufn)(object)entry).fatv());
			}
			else
			{
				item.ccjm(new byte[0]);
			}
			array[i] = item;
		}
		result.fcqa = array;
		return result;
	}

	/// <summary>
	/// The resource is prepared first. Its __n6901eeb902925170fa4d9e54 value then goes to the plt
	/// decoder, together with the constant 4330 and lenIV.
	/// </summary>
	private static byte[] DecryptCharString(FontResource resource, int lenIV)
	{
		byte[] array = new byte[1024];
		resource.__nac821960f624ed74ac8c08af();
		plt decoder = new plt(resource.__n6901eeb902925170fa4d9e54(), 4330, lenIV);
		int value = -1;
		int i = 0;
		// Reads until the decoder returns -1. The buffer starts at 1024 bytes and doubles when
		// full, then the bytes are copied to an exact-length array: 1500 bytes grow it once to
		// 2048 and return 1500.
		while ((value = decoder.ReadByte()) != -1)
		{
			if (i == array.Length)
			{
				Array.Resize(ref array, array.Length * 2);
			}
			array[i] = (byte)value;
			i++;
		}
		byte[] array2 = new byte[i];
		Array.Copy(array, 0, array2, 0, i);
		return array2;
	}

	/// <summary>
	/// Joins each entry's ToString with single spaces and no leading or trailing space, so entries
	/// printing a, b and c give a b c; an empty list gives an empty string.
	/// </summary>
	private static string JoinValues(CodeList values)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < values.__nb1a05c444dfc26ed9065c79b(); i++)
		{
			if (i > 0)
			{
				stringBuilder.Append(' ');
			}
			FontSource2 entry = values.__ned96528c0256a2dc46b7d0d1(i);
			stringBuilder.Append(entry.ToString());
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A name's bytes come from the decoded dictionary when it has them. Otherwise only the name
	/// matching the table string is decrypted here, and its bytes are written back to the decoded
	/// dictionary. Every other name is left out and removed from charStrings once the loop has
	/// finished, so the result can be shorter than charStrings. Dictionary.Add throws on a repeated
	/// name.
	/// </summary>
	private static GlyphIndexData ReadCharStrings(ElementNode2 charStrings, ElementNode2 decodedStrings, CodeList encoding, int lenIV)
	{
		GlyphIndexData result = new GlyphIndexData();
		zjn[] array = new zjn[charStrings.__nb1a05c444dfc26ed9065c79b()];
		Dictionary<string, int> indices = new Dictionary<string, int>();
		List<Identifier2> list = new List<Identifier2>();
		int position = -1;
		int count = 0;
		foreach (FontSource2 key in charStrings.__n80196c5bbf06282d8b50a120())
		{
			Identifier2 name = (Identifier2)(object)key;
			// position carries the previous ghsj result into the next call, and is reset to -1
			// whenever ghsj returns 65535.
			int found = encoding.ghsj(name, position);
			position = found == 65535 ? -1 : found;
			zjn entry = new zjn();
			entry.gngp(name.GetValue());
			if (decodedStrings != null && decodedStrings.__ned96528c0256a2dc46b7d0d1(key) != null)
			{
				entry.gngr(((ufn)(object)decodedStrings.__ned96528c0256a2dc46b7d0d1(key)).fatv());
			}
			else if (name.GetValue().Equals(StringTable2.ezih(936697714)))
			{
				entry.gngr(DecryptCharString((FontResource)(object)charStrings.__ned96528c0256a2dc46b7d0d1((FontSource2)name), lenIV));
				if (decodedStrings != null)
				{
					decodedStrings.__ne4d0487cedb352d52171fcd7(key, (FontSource2)new ufn(entry.gngq(), decodedStrings.__n448edc9fe855d725d92c45a2()));
				}
			}
			else
			{
				list.Add(name);
				continue;
			}
			array[count] = entry;
			indices.Add(name.GetValue(), count);
			count++;
		}
		// Trimming is needed only when names were skipped; for example, 10 names with 2 skipped
		// leave an array of 8.
		if (list.Count > 0)
		{
			zjn[] array2 = new zjn[count];
			Array.Copy(array, array2, count);
			array = array2;
			foreach (Identifier2 item in list)
			{
				charStrings.Remove((FontSource2)item);
			}
		}
		result.aioh = array;
		result.aioi = indices;
		return result;
	}

	/// <summary>
	/// Decrypts every charstring without skipping any, so each value must be a FontResource, and
	/// the result has one entry per name in enumeration order.
	/// </summary>
	private static GlyphIndexData ReadCharStrings(ElementNode2 charStrings, CodeList encoding, int lenIV)
	{
		GlyphIndexData result = new GlyphIndexData();
		zjn[] array = new zjn[charStrings.__nb1a05c444dfc26ed9065c79b()];
		Dictionary<string, int> indices = new Dictionary<string, int>();
		int position = -1;
		int count = 0;
		foreach (FontSource2 key in charStrings.__n80196c5bbf06282d8b50a120())
		{
			Identifier2 name = (Identifier2)(object)key;
			zjn entry = new zjn();
			entry.gngp(name.GetValue());
			entry.gngr(DecryptCharString((FontResource)(object)charStrings.__ned96528c0256a2dc46b7d0d1((FontSource2)name), lenIV));
			array[count] = entry;
			int found = encoding.ghsj(name, position);
			position = found == 65535 ? -1 : found;
			indices.Add(name.GetValue(), count);
			count++;
		}
		result.aioh = array;
		result.aioi = indices;
		return result;
	}

	/// <summary>
	/// The style is element 1 of what ScopeResolver.cfnd returns for the font name. It is passed to
	/// cfnw along with the built source, 1f, null and two false flags.
	/// </summary>
	private static BorderStyle2 CreateFontFromProgram(BlockSource program, string fontName, ElementNode2 charStrings, ElementNode2 glyphMap, ICharFormatter formatter, Flag flags)
	{
		DeflateSource source = BuildTrueTypeFont(program, fontName, charStrings, glyphMap, formatter, flags);
		object[] parts = ScopeResolver.cfnd(fontName);
		FontStyle style = (FontStyle)parts[1];
		return ScopeResolver.cfnw(source, 1f, style, null, false, false);
	}

	/// <summary>
	/// Converts the program through FontBuilder.fktn with an xa created with true, and names the
	/// result after fontName without its extension. charStrings is edited as the glyphs are added,
	/// so afterwards its entries hold TrueType glyph indices instead of charstrings.
	/// </summary>
	private static DeflateSource BuildTrueTypeFont(BlockSource program, string fontName, ElementNode2 charStrings, ElementNode2 glyphMap, ICharFormatter formatter, Flag flags)
	{
		Glyph2[] glyphs = program.__ned39169846280e0ed3b619d9();
		DeflateSource result = (DeflateSource)(object)FontBuilder.fktn(FontFileFormat.TTF, (FontBuilder)program, (prg)new xa(true));
		result.__ned40c172caf02f2804a70107(Path.GetFileNameWithoutExtension(fontName));
		// Copies one value unchanged; the next two statements divide their values by 2.048, so
		// 1000 becomes about 488.28.
		result.__n0d55d5f82927468fa5589432().__n4d979d7ae303a597f414299c(program.__n0d55d5f82927468fa5589432().__n57374341ff6cd82e79ebb25d());
		((udr)(object)result.__n0d55d5f82927468fa5589432()).__na89cbedc4bfc001c51eb4031(program.__n0d55d5f82927468fa5589432().__n6310e6074f548bbfb4a60141() / 2.048);
		((udr)(object)result.__n0d55d5f82927468fa5589432()).__n8910495cbd6fbc47259ee3b5(program.__n0d55d5f82927468fa5589432().__nc4cef61773d8f191d65b7966() / 2.048);
		Dictionary<string, ushort> glyphIndices = new Dictionary<string, ushort>();
		// The glyph named by the table string is skipped here and set to index 0 below. Every
		// other outline is added through axwm and its index is recorded by name; Add throws if two
		// glyphs share a name.
		for (int i = 0; i < glyphs.Length; i++)
		{
			aboc glyph = (aboc)(object)glyphs[i];
			if (glyph.ToString().Equals(StringTable2.ezih(936697714)))
			{
				continue;
			}
			quy outline = program.__n8cecf7e8e78d5e8f843559a8(glyph);
			// An eivb of exactly zero is replaced with 1 before the outline is added.
			if (outline.eivb().Equals(0d))
			{
				outline.eivc(1d);
			}
			ushort index = result.axwm(outline);
			glyphIndices.Add(glyph.ToString(), index);
		}
		charStrings.__ne4d0487cedb352d52171fcd7(StringTable2.ezih(936697714), (FontSource2)new IntValue(0));
		for (int code = 0; code <= 255; code++)
		{
			Glyph2 glyphName = GetGlyphName(program.__n61f5a326ea23da038c9cc148().ahnw(), (ushort)code);
			ushort key;
			if (glyphIndices.TryGetValue(glyphName.ToString(), out key))
			{
				char value = (char)code;
				// A non-empty glyph map picks the character through ScopeResolver.cfnn and sets no
				// flags. Otherwise the code itself is used: codes 1 to 31 and 127 set ceai, and
				// codes above 127 set ceak. So 9 sets ceai, 200 sets ceak, and 0 or 65 set
				// neither.
				if (glyphMap != null && glyphMap.__nb1a05c444dfc26ed9065c79b() > 0)
				{
					value = ScopeResolver.cfnn(new Identifier2(glyphName.ToString()), glyphMap, formatter);
				}
				else if ((code > 0 && code < 32) || code == 127)
				{
					flags.ceai(true);
				}
				else if (code > 127)
				{
					flags.ceak(true);
				}
				// Stores the character under the glyph index, and overwrites the charStrings entry
				// for that glyph name with the index.
				result.GetNames().__n04cfa633467327f6af19a4e2(key, value);
				charStrings.__ne4d0487cedb352d52171fcd7(glyphName.ToString(), (FontSource2)new IntValue((int)key));
			}
		}
		// When both ceah and ceaj report true, ceak is cleared again.
		if (flags.ceah() && flags.ceaj())
		{
			flags.ceak(false);
		}
		return result;
	}

	internal static Glyph2 GetGlyphName(bxo names, uint code)
	{
		string value = null;
		if (names.ContainsKey((int)code))
		{
			value = names[(int)code];
		}
		return new aboc(value);
	}

	/// <summary>
	/// Codes 0 to 32 are shifted through CodeRemapTable, so 5 becomes (char)149, while 33 converts
	/// directly.
	/// </summary>
	internal static char MapCodeToChar(ushort code)
	{
		ushort value = 0;
		if (CodeRemapTable.TryGetValue(code, out value))
		{
			return (char)value;
		}
		return (char)code;
	}

	/// <summary>
	/// Advances the keys enumerator index + 1 times and returns the key it stops on. The cost grows
	/// with index, and the result follows Dictionary's enumeration order, which is not documented.
	/// </summary>
	internal static string GetKeyAt(Dictionary<string, ushort> map, int index)
	{
		Dictionary<string, ushort>.KeyCollection.Enumerator enumerator = map.Keys.GetEnumerator();
		for (int i = 0; i < index; i++)
		{
			enumerator.MoveNext();
		}
		enumerator.MoveNext();
		return enumerator.Current;
	}

	/// <summary>
	/// The table-named glyph is always mapped to 0, and any entry with that name is skipped. When a
	/// name appears under several codes, the first one enumerated wins: 3:a followed by 5:a maps a
	/// to 3.
	/// </summary>
	internal static Dictionary<string, int> InvertNameMap(Dictionary<int, string> names)
	{
		Dictionary<string, int> hashtable = new Dictionary<string, int>();
		hashtable.Add(StringTable2.ezih(936697714), 0);
		foreach (KeyValuePair<int, string> item in names)
		{
			if (item.Value.Equals(StringTable2.ezih(936697714)))
			{
				continue;
			}
			if (!hashtable.ContainsKey(item.Value))
			{
				hashtable.Add(item.Value, item.Key);
			}
		}
		return hashtable;
	}
}
