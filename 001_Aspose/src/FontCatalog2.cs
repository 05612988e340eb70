/*
 * Finds and caches fonts by family name, style and size. Construction seeds a case-insensitive
 * alias table with fixed name pairs. It then loads the font faces from the supplied contents,
 * keeping one face per description and merging their glyph name sets. A lookup goes from name to
 * alias, from alias to family, and from family to styled font, and each stage is cached in its own
 * table behind double-checked locking. When nothing matches, a style default family is tried and
 * then an embedded resource font. Sized fonts, private GDI+ collections and searches for a font
 * that covers given characters build on the same caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
internal sealed class FontCatalog2
{
	/// <summary>
	/// Holds one face per description, as chosen by LoadFaces, and is read-only after construction.
	/// </summary>
	private readonly SortedList2 faces;

	/// <summary>
	/// Maps family name to caj and is filled lazily by GetFontCore. Creations that throw are not
	/// stored.
	/// </summary>
	private readonly Hashtable families = CollectionHelper.CreateCaseInsensitiveTable();

	/// <summary>
	/// Maps each glyph name set key from the font files to a case-insensitive table used as a set,
	/// whose values are always 0. ResolveAlias and both FindFontFor methods scan its keys.
	/// </summary>
	private readonly Hashtable nameSets = CollectionHelper.CreateCaseInsensitiveTable();

	/// <summary>
	/// Maps requested name to resolved name. It also stores names that resolve to themselves, so
	/// ResolveAlias scans nameSets at most once per name.
	/// </summary>
	private readonly Hashtable aliases = CollectionHelper.CreateCaseInsensitiveTable();

	/// <summary>
	/// Key is name, then style number, then a suffix chosen by the bool flag. Stored entries are
	/// never null, because GetCachedFont ends with the embedded fallback.
	/// </summary>
	protected readonly Hashtable StyledFonts = CollectionHelper.CreateCaseInsensitiveTable();

	private readonly Hashtable measuredFonts = CollectionHelper.CreateCaseInsensitiveTable();

	/// <summary>
	/// Maps requested name plus style number to the name returned by the external resolver in
	/// GetSizedFont.
	/// </summary>
	private readonly Hashtable resolvedNames = CollectionHelper.CreateCaseInsensitiveTable();

	/// <summary>
	/// Maps each ContentBase to its loaded PrivateFontCollection. Stored collections are not
	/// disposed by this class.
	/// </summary>
	private readonly Hashtable privateCollections = new Hashtable();

	/// <summary>
	/// Shared by all instances and loaded once, on first need.
	/// </summary>
	private static FontMetrics fallbackFont = null;

	private static object fallbackLock = new object();

	[BoolFlag(false)]
	internal FontCatalog2(ContentBase[] contents)
	{
		// Fixed alias pairs. Some map a name to itself, which keeps ResolveAlias from scanning
		// nameSets for that name.
		aliases[StringTable.xjd(-301379464)] = StringTable.xjd(-301239284);
		aliases[StringTable.xjd(-301378377)] = StringTable.xjd(-301378377);
		aliases[StringTable.xjd(-301358822)] = StringTable.xjd(-301358822);
		aliases[StringTable.xjd(-301299071)] = StringTable.xjd(-301298966);
		aliases[StringTable.xjd(-301298979)] = StringTable.xjd(-301299138);
		aliases[StringTable.xjd(-301299161)] = StringTable.xjd(-301299172);
		aliases[StringTable.xjd(-301299192)] = StringTable.xjd(-301299077);
		aliases[StringTable.xjd(-301412881)] = StringTable.xjd(-301238401);
		aliases[StringTable.xjd(-301239160)] = StringTable.xjd(-301239112);
		aliases[StringTable.xjd(-301299083)] = StringTable.xjd(-301432481);
		aliases[StringTable.xjd(-301299110)] = StringTable.xjd(-301299113);
		aliases[StringTable.xjd(-301238443)] = StringTable.xjd(-301432498);
		aliases[StringTable.xjd(-301415431)] = StringTable.xjd(-301431106);
		aliases[StringTable.xjd(-301299136)] = StringTable.xjd(-301298771);
		aliases[StringTable.xjd(-301298807)] = StringTable.xjd(-301298694);
		aliases[StringTable.xjd(-301298711)] = StringTable.xjd(-301298750);
		aliases[StringTable.xjd(-301298897)] = StringTable.xjd(-301298942);
		aliases[StringTable.xjd(-301298840)] = StringTable.xjd(-301431123);
		aliases[StringTable.xjd(-301298855)] = StringTable.xjd(-301239128);
		aliases[StringTable.xjd(-301298860)] = StringTable.xjd(-301298875);
		aliases[StringTable.xjd(-301299529)] = StringTable.xjd(-301299550);
		aliases[StringTable.xjd(-301415540)] = StringTable.xjd(-301431102);
		aliases[StringTable.xjd(-301299565)] = StringTable.xjd(-301299570);
		aliases[StringTable.xjd(-301299458)] = StringTable.xjd(-301299479);
		aliases[StringTable.xjd(-301299496)] = StringTable.xjd(-301299499);
		aliases[StringTable.xjd(-301299513)] = StringTable.xjd(-301299652);
		aliases[StringTable.xjd(-301299665)] = StringTable.xjd(-301299690);
		aliases[StringTable.xjd(-301299590)] = StringTable.xjd(-301299617);
		aliases[StringTable.xjd(-301299642)] = StringTable.xjd(-301299281);
		aliases[StringTable.xjd(-301299300)] = StringTable.xjd(-301299325);
		aliases[StringTable.xjd(-301299222)] = StringTable.xjd(-301299251);
		aliases[StringTable.xjd(-301299409)] = StringTable.xjd(-301299432);
		aliases[StringTable.xjd(-301299445)] = StringTable.xjd(-301299452);
		aliases[StringTable.xjd(-301299338)] = StringTable.xjd(-301299375);
		aliases[StringTable.xjd(-301299387)] = StringTable.xjd(-301298014);
		aliases[StringTable.xjd(-301415647)] = StringTable.xjd(-301431050);
		aliases[StringTable.xjd(-301298025)] = StringTable.xjd(-301298048);
		aliases[StringTable.xjd(-301297933)] = StringTable.xjd(-301297946);
		aliases[StringTable.xjd(-301297964)] = StringTable.xjd(-301298117);
		aliases[StringTable.xjd(-301298129)] = StringTable.xjd(-301298152);
		aliases[StringTable.xjd(-301298161)] = StringTable.xjd(-301298080);
		aliases[StringTable.xjd(-301298099)] = StringTable.xjd(-301297756);
		aliases[StringTable.xjd(-301297792)] = StringTable.xjd(-301297697);
		aliases[StringTable.xjd(-301412892)] = StringTable.xjd(-301297861);
		aliases[StringTable.xjd(-301412878)] = StringTable.xjd(-301297866);
		aliases[StringTable.xjd(-301413071)] = StringTable.xjd(-301239144);
		aliases[StringTable.xjd(-301297885)] = StringTable.xjd(-301297908);
		aliases[StringTable.xjd(-301297813)] = StringTable.xjd(-301297824);
		aliases[StringTable.xjd(-301297838)] = StringTable.xjd(-301297843);
		aliases[StringTable.xjd(-301298498)] = StringTable.xjd(-301298517);
		aliases[StringTable.xjd(-301298521)] = StringTable.xjd(-301298542);
		aliases[StringTable.xjd(-301298557)] = StringTable.xjd(-301298440);
		aliases[StringTable.xjd(-301298444)] = StringTable.xjd(-301298467);
		aliases[StringTable.xjd(-301298495)] = StringTable.xjd(-301298638);
		aliases[StringTable.xjd(-301298643)] = StringTable.xjd(-301298658);
		aliases[StringTable.xjd(-301298680)] = StringTable.xjd(-301298585);
		aliases[StringTable.xjd(-301298621)] = StringTable.xjd(-301298268);
		aliases[StringTable.xjd(-301298303)] = StringTable.xjd(-301298216);
		aliases[StringTable.xjd(-301298236)] = StringTable.xjd(-301298397);
		aliases[StringTable.xjd(-301298411)] = StringTable.xjd(-301298426);
		aliases[StringTable.xjd(-301298314)] = StringTable.xjd(-301298329);
		aliases[StringTable.xjd(-301298352)] = StringTable.xjd(-301298367);
		aliases[StringTable.xjd(-301301069)] = StringTable.xjd(-301238437);
		aliases[StringTable.xjd(-301301074)] = StringTable.xjd(-301301099);
		aliases[StringTable.xjd(-301415469)] = StringTable.xjd(-301238422);
		aliases[StringTable.xjd(-301300999)] = StringTable.xjd(-301301014);
		aliases[StringTable.xjd(-301301029)] = StringTable.xjd(-301301050);
		aliases[StringTable.xjd(-301301208)] = StringTable.xjd(-301301223);
		aliases[StringTable.xjd(-301301233)] = StringTable.xjd(-301301142);
		aliases[StringTable.xjd(-301301173)] = StringTable.xjd(-301300804);
		aliases[StringTable.xjd(-301300820)] = StringTable.xjd(-301300861);
		aliases[StringTable.xjd(-301300748)] = StringTable.xjd(-301300781);
		aliases[StringTable.xjd(-301300798)] = StringTable.xjd(-301300959);
		aliases[StringTable.xjd(-301300977)] = StringTable.xjd(-301300888);
		aliases[StringTable.xjd(-301300905)] = StringTable.xjd(-301301578);
		aliases[StringTable.xjd(-301301604)] = StringTable.xjd(-301301625);
		aliases[StringTable.xjd(-301301513)] = StringTable.xjd(-301301542);
		// nameSets already exists from its field initializer, so LoadFaces can merge glyph name
		// sets into it here.
		faces = LoadFaces(contents);
	}

	private static FontMetrics GetFallbackFont()
	{
		// The unlocked read skips the lock once the font is loaded. The second check stops two
		// threads that both saw null from loading it twice.
		if (fallbackFont == null)
		{
			lock (fallbackLock)
			{
				if (fallbackFont == null)
				{
					fallbackFont = LoadEmbeddedFont();
				}
			}
		}
		return fallbackFont;
	}

	[BoolFlag(false)]
	private SortedList2 LoadFaces(ContentBase[] contents)
	{
		SortedList2 result = new SortedList2(false);
		ContentBase[] array = contents;
		foreach (ContentBase content in array)
		{
			try
			{
				FontFile fontFile = new FontFile();
				FontFace[] loaded = fontFile.ReadFontFaces(content);
				if (loaded == null)
				{
					continue;
				}
				FontFace[] array3 = loaded;
				foreach (FontFace face in array3)
				{
					// For faces with the same description, the larger info size wins. On a tie a
					// locked face beats an unlocked one, and if both match on locking the larger
					// offset wins. For example, sizes 100 and 120 keep the 120 face whatever its
					// lock or offset.
					FontFace existing = (FontFace)result[face.GetDescription()];
					if (existing == null || face.GetInfoSize() > existing.GetInfoSize())
					{
						result[face.GetDescription()] = face;
						continue;
					}
					if (face.GetInfoSize() == existing.GetInfoSize())
					{
						if (face.IsInfoLocked() && !existing.IsInfoLocked())
						{
							result[face.GetDescription()] = face;
						}
						else if (face.IsInfoLocked() == existing.IsInfoLocked() && face.GetOffset() > existing.GetOffset())
						{
							result[face.GetDescription()] = face;
						}
					}
				}
				// Merges this file's glyph name sets. Each value is set to 0 as a marker, so only
				// key membership matters.
				Hashtable glyphNameSets = fontFile.GetGlyphNameSets();
				lock (nameSets)
				{
					foreach (object key in glyphNameSets.Keys)
					{
						if (!nameSets.ContainsKey(key))
						{
							nameSets[key] = CollectionHelper.CreateCaseInsensitiveTable();
						}
						Hashtable target = (Hashtable)nameSets[key];
						Hashtable source = (Hashtable)glyphNameSets[key];
						if (source != null)
						{
							foreach (object key2 in source.Keys)
							{
								target[key2] = 0;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A content that fails is reported and skipped. Faces already merged from it stay,
				// and the remaining contents still load.
				ExceptionFormatter.ReportException(ex);
			}
		}
		return result;
	}

	public FontMetrics GetFont(string c, FontStyle e, bool g)
	{
		return GetFontCore(c, e, g);
	}

	public FontMetrics GetFontByStyle(FontStyle c, bool e)
	{
		// Uses one fixed family name as the style default; GetCachedFont falls back to it.
		return GetFontCore(StringTable.xjd(-301358822), c, e);
	}

	private FontMetrics GetFontCore(string c, FontStyle e, bool g)
	{
		// An unlocked read comes first, and a miss is rechecked under the lock before creating. If
		// CreateFamily throws, null is returned and nothing is cached, so the next call tries
		// again.
		caj family = (caj)families[c];
		if (family == null)
		{
			lock (families)
			{
				family = (caj)families[c];
				if (family == null)
				{
					try
					{
						family = CreateFamily(c);
						families[c] = family;
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
		}
		return family.FindFont(e, g);
	}

	internal List<FontMetrics> GetAllFonts()
	{
		List<FontMetrics> list = new List<FontMetrics>();
		foreach (FontFace value in faces.GetValueList())
		{
			// Each call loads every face anew and caches nothing.
			FontMetrics item = new FontFile().LoadFont(value.GetInfo(), value.GetDescription());
			list.Add(item);
		}
		return list;
	}

	private caj CreateFamily(string c)
	{
		caj family = new caj(c);
		bool flag = false;
		// Face names are matched first. Descriptions are tried only if no name matched, so a
		// family never mixes the two. If neither matches, the returned family is empty.
		foreach (FontFace value in faces.GetValueList())
		{
			if (StringHelper.EqualsIgnoreCase(c, value.GetName()))
			{
				flag = true;
				FontMetrics font = new FontFile().LoadFont(value.GetInfo(), value.GetDescription());
				family.AddFont(font);
			}
		}
		if (!flag)
		{
			foreach (FontFace value2 in faces.GetValueList())
			{
				if (StringHelper.EqualsIgnoreCase(c, value2.GetDescription()))
				{
					FontMetrics font2 = new FontFile().LoadFont(value2.GetInfo(), value2.GetDescription());
					family.AddFont(font2);
				}
			}
		}
		return family;
	}

	internal string ResolveAlias(string c)
	{
		// new char[1] holds a single '\0', so only NUL characters are trimmed from both ends.
		c = c.Trim(new char[1]);
		string text = (string)aliases[c];
		if (text == null)
		{
			lock (aliases)
			{
				text = (string)aliases[c];
				if (text == null)
				{
					// The first glyph name set, in Hashtable order, that contains c gives its key
					// as the alias; otherwise c maps to itself. Either result is stored.
					foreach (object key in nameSets.Keys)
					{
						Hashtable names = (Hashtable)nameSets[key];
						if (names.Count != 0 && names.Contains(c))
						{
							text = key.ToString();
							break;
						}
					}
					if (text != null && text.Length > 0)
					{
						aliases[c] = text;
					}
					else
					{
						text = c;
						aliases[c] = text;
					}
				}
			}
		}
		return text;
	}

	internal FontMetrics GetCachedFont(string c, FontStyle e, bool g)
	{
		// Every name with this prefix is redirected to one fixed name before the cache key is
		// built.
		if (c.StartsWith(StringTable.xjd(-301301559)))
		{
			c = StringTable.xjd(-301413120);
		}
		// For example, a name N with style Bold (1) and g true gives N + "1" + the first suffix.
		string text = c + NumberFormatter.FormatInt((int)e) + (g ? StringTable.xjd(-301460679) : StringTable.xjd(-301452475));
		FontMetrics font = (FontMetrics)StyledFonts[text];
		if (font == null)
		{
			lock (StyledFonts)
			{
				font = (FontMetrics)StyledFonts[text];
				if (font == null)
				{
					try
					{
						// Fallback order: first the alias-resolved family, or the style default if
						// that throws. If the result is still null, a fixed family is tried when
						// PdfOptions.IsStaticEnabled() is true, then the style default. The
						// embedded font comes last.
						font = GetFont(ResolveAlias(c), e, g);
					}
					catch
					{
						font = GetFontByStyle(e, g);
					}
					if (font == null)
					{
						if (PdfOptions.IsStaticEnabled())
						{
							font = GetFont(StringTable.xjd(-301431155), e, g);
							if (font == null)
							{
								font = GetFontByStyle(e, g);
							}
						}
						else
						{
							font = GetFontByStyle(e, g);
						}
					}
					if (font == null)
					{
						font = GetFallbackFont();
					}
					StyledFonts[text] = font;
				}
			}
		}
		return font;
	}

	public MeasuredFont GetSizedFont(string c, float e, FontStyle g)
	{
		// The size is left out of this key because the resolver is given only the name and the
		// style.
		string text = c + NumberFormatter.FormatInt((int)g);
		string text2 = resolvedNames[text] as string;
		// An empty cached name counts as a miss and is resolved again.
		if (text2 == null || text2.Length == 0)
		{
			Hashtable hashtable = resolvedNames;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(hashtable, ref lockTaken);
				text2 = (string)resolvedNames[text];
				if (text2 == null || text2.Length == 0)
				{
					text2 = FontCatalog.atnc().auca(c, g, false).GetFontName();
					resolvedNames[text] = text2;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(hashtable);
				}
			}
		}
		// When the resolved name is a proper prefix of the requested one, the leftover words can
		// add Bold or Italic. For "Abc Def" resolved to "Abc", the rest " Def" splits into "" and
		// "Def", and each word is compared with the two fixed tokens.
		if (text2.Length < c.Length && c.StartsWith(text2))
		{
			string text3 = c.Substring(text2.Length);
			if (!string.IsNullOrEmpty(text3))
			{
				string[] array = text3.Split(' ');
				foreach (string text4 in array)
				{
					if (StringTable.xjd(-301406556).Equals(text4))
					{
						g |= FontStyle.Bold;
					}
					if (StringTable.xjd(-301406575).Equals(text4))
					{
						g |= FontStyle.Italic;
					}
				}
			}
		}
		// Sized fonts are keyed by the resolved name, the size and the final style (including any
		// added Bold or Italic) together.
		string key = GetMeasuredKey(text2, e, g);
		MeasuredFont measured = (MeasuredFont)measuredFonts[key];
		if (measured == null)
		{
			Hashtable hashtable2 = measuredFonts;
			bool lockTaken2 = false;
			try
			{
				Monitor.Enter(hashtable2, ref lockTaken2);
				measured = (MeasuredFont)measuredFonts[key];
				if (measured == null)
				{
					// Built from the resolved name and the possibly widened style, not from the
					// caller's original values.
					measured = new MeasuredFont(text2, e, g);
					measuredFonts[key] = measured;
				}
			}
			finally
			{
				if (lockTaken2)
				{
					Monitor.Exit(hashtable2);
				}
			}
		}
		return measured;
	}

	/// <summary>
	/// The name, the exact size and the style bits joined, so different combinations never share a
	/// key.
	/// </summary>
	private static string GetMeasuredKey(string c, float e, FontStyle g)
	{
		// The round-trip "R" format keeps sizes such as 10.5 and 10.50001 distinct. The invariant
		// culture keeps the decimal separator the same on every thread.
		return c + "|" + e.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "|" + NumberFormatter.FormatInt((int)g);
	}

	[SecuritySafeCritical]
	public PrivateFontCollection LoadPrivateCollection(ContentBase c)
	{
		// The lock also covers loading, so concurrent calls read each content at most once. A load
		// that fails is not cached.
		lock (privateCollections)
		{
			PrivateFontCollection privateFontCollection = (PrivateFontCollection)privateCollections[c];
			if (privateFontCollection == null)
			{
				privateFontCollection = new PrivateFontCollection();
				using (Stream stream = c.OpenStream())
				{
					byte[] array = new byte[stream.Length];
					stream.Read(array, 0, array.Length);
					// AddMemoryFont takes a pointer, so the bytes are copied into a CoTaskMem
					// block. The finally block frees that block whether the add succeeds or not.
					IntPtr intPtr = Marshal.AllocCoTaskMem(array.Length);
					try
					{
						Marshal.Copy(array, 0, intPtr, array.Length);
						privateFontCollection.AddMemoryFont(intPtr, array.Length);
					}
					catch
					{
						// On failure the partly built collection is disposed and the exception
						// propagates.
						privateFontCollection.Dispose();
						throw;
					}
					finally
					{
						Marshal.FreeCoTaskMem(intPtr);
					}
				}
				privateCollections[c] = privateFontCollection;
			}
			return privateFontCollection;
		}
	}

	internal FontMetrics FindFontForCodePoint(FontStyle c, int e)
	{
		FontMetrics font = null;
		// Returns the first font, in nameSets key order, whose table's ajnp accepts code point e.
		// Returns null if none does.
		foreach (object key in nameSets.Keys)
		{
			font = GetCachedFont(key.ToString(), c, false);
			if (font.GetFontTable().ajnp(e))
			{
				break;
			}
			font = null;
		}
		return font;
	}

	internal FontMetrics FindFontForText(FontStyle c, string e)
	{
		// Null or empty text returns null without searching.
		if (e == null || e.Length == 0)
		{
			return null;
		}
		FontMetrics font = null;
		foreach (object key in nameSets.Keys)
		{
			font = GetCachedFont(key.ToString(), c, false);
			// The text is split again for each candidate key.
			CharInfo[] array = CharUtility.GetInstance().Split(e);
			for (int i = 0; i < array.Length; i++)
			{
				switch (array[i].Primary)
				{
				default:
					if (!font.GetFontTable().ajnp(array[i].Primary))
					{
						font = null;
					}
					break;
				// Line feed and carriage return are skipped, so for "A\nB" only A and B must pass
				// ajnp.
				case 10:
				case 13:
					break;
				}
				if (font == null)
				{
					break;
				}
			}
			// Stops at the first font that passed every checked character. If none does, the last
			// reset leaves null.
			if (font != null)
			{
				break;
			}
		}
		return font;
	}

	private static FontMetrics LoadEmbeddedFont()
	{
		// Reads the whole embedded resource and calls awuk(true) on the loaded font before it
		// becomes the shared fallback.
		using (Stream stream = PlatformProbe.OpenManifestResource(StringTable.xjd(-301301704)))
		{
			byte[] array = new byte[stream.Length];
			stream.Read(array, 0, array.Length);
			FontMetrics font = new FontFile().LoadFontBytes(array, null);
			font.awuk(true);
			return font;
		}
	}
}
