/*
 * Parses font files from a payload source and then builds layout metrics, lists face names, reads
 * glyph data, or writes a reduced copy that keeps only chosen glyphs. Each entry point opens a
 * fresh stream, wraps it in a new Reader, and calls SelectFont. SelectFont reads the table
 * directory into the tables map, picking one face by name when the file is a collection. The Read*
 * methods then seek through that map and store each parsed table in the shared ParserServices
 * context. BuildMetrics and WriteFont only use what earlier reads left in the context, so the
 * order of calls matters, and each call overwrites Reader, tables and context entries left by
 * earlier calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class DocumentLoader7
{
	/// <summary>
	/// Tag and reader pairs run by LoadFromStream. Each reader runs only when its tag is in the
	/// selected face's directory.
	/// </summary>
	private static readonly KeyValuePair<string, Action<DocumentLoader7>>[] OptionalTableReaders;

	/// <summary>
	/// Every entry point replaces this with a reader over a freshly opened stream. All seeks and
	/// table reads go through it, and GlyfTableReader and the optional table objects are handed the
	/// same instance.
	/// </summary>
	internal BinaryStreamReader Reader;

	/// <summary>
	/// Directory entries of the selected face, keyed by Signature. Each successful
	/// ReadTableDirectory rebuilds it, and it stays null until the first one. When writing, these
	/// same entry objects receive their new offsets, lengths and checksums.
	/// </summary>
	private LookupTable3<VersionHeader> tables;

	private BinaryPrimitiveWriter writer;

	/// <summary>
	/// Set in WriteStreams from GlyfTableReader. WriteTables writes offsetData and glyphData under
	/// the last two required tags, and metricsData under the fourth.
	/// </summary>
	private MemoryStream offsetData;

	private MemoryStream glyphData;

	private MemoryStream metricsData;

	/// <summary>
	/// Set by ReadCollectionHeader together with fontOffsets. ReadCollectionFonts reads one
	/// directory at each of these offsets.
	/// </summary>
	private int fontCount;

	/// <summary>
	/// Maps each full name found in a collection to the offset of its face, without regard to case.
	/// A name shared by several faces keeps the last offset seen.
	/// </summary>
	private readonly IDictionary<string, uint> fontOffsetsByName;

	private uint[] fontOffsets;

	/// <summary>
	/// The order of these tags is the order of the directory entries written. Tags missing from the
	/// source are skipped.
	/// </summary>
	private static readonly string[] RequiredTableTags;

	private static readonly string[] ExtendedTableTags;

	/// <summary>
	/// Indexed by table count, this gives the exponent of the largest power of two not above the
	/// count; for example, 13 gives 3 and 0 gives 0. It covers counts 0 to 20.
	/// </summary>
	private static readonly int[] SearchExponents;

	private ParserServices context;

	[Serializable]
	private sealed class ChunkHandlers
	{
		public static readonly ChunkHandlers Instance = new ChunkHandlers();

		internal void ReadFirstBlock(DocumentLoader7 loader)
		{
			loader.ReadConnector();
		}

		internal void ReadSecondBlock(DocumentLoader7 loader)
		{
			loader.ReadItemContainer();
		}

		internal void ReadThirdBlock(DocumentLoader7 loader)
		{
			loader.ReadComponentState();
		}

		internal void ReadFlagBlock(DocumentLoader7 loader)
		{
			loader.ReadFragmentFlag();
		}
	}

	public DocumentLoader7()
	{
		// Case-insensitive so SelectFont finds a face whatever the capitalisation of the requested
		// name.
		fontOffsetsByName = CaseInsensitiveDictionaryFactory<uint>.CreateCaseInsensitive();
		// Parsed tables build up in this context across calls until SetContext replaces it.
		SetContext(new ParserServices());
	}

	static DocumentLoader7()
	{
		// These four optional readers run in this order, after all required tables have been read.
		OptionalTableReaders = new KeyValuePair<string, Action<DocumentLoader7>>[4]
		{
			new KeyValuePair<string, Action<DocumentLoader7>>(StringDecoder2.GetString(1580594400), ChunkHandlers.Instance.ReadFirstBlock),
			new KeyValuePair<string, Action<DocumentLoader7>>(StringDecoder2.GetString(1580594318), ChunkHandlers.Instance.ReadSecondBlock),
			new KeyValuePair<string, Action<DocumentLoader7>>(StringDecoder2.GetString(1580594421), ChunkHandlers.Instance.ReadThirdBlock),
			new KeyValuePair<string, Action<DocumentLoader7>>(StringDecoder2.GetString(1580470008), ChunkHandlers.Instance.ReadFlagBlock)
		};
		// Same tags, in the same order, as the first nine writes in WriteTables.
		RequiredTableTags = new string[9]
		{
			StringDecoder2.GetString(1580594623),
			StringDecoder2.GetString(1580594608),
			StringDecoder2.GetString(1580594270),
			StringDecoder2.GetString(1580594245),
			StringDecoder2.GetString(1580594290),
			StringDecoder2.GetString(1580594221),
			StringDecoder2.GetString(1580594297),
			StringDecoder2.GetString(1580594200),
			StringDecoder2.GetString(1580594183)
		};
		// Same tags as the four writes made under includeExtendedTables in WriteTables.
		ExtendedTableTags = new string[4]
		{
			StringDecoder2.GetString(1580594259),
			StringDecoder2.GetString(1580696750),
			StringDecoder2.GetString(1580594602),
			StringDecoder2.GetString(1580594276)
		};
		SearchExponents = new int[21]
		{
			0,
			0,
			1,
			1,
			2,
			2,
			2,
			2,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			4,
			4,
			4,
			4,
			4
		};
	}

	public TextLayout2 Load(IPayloadSource source)
	{
		// The empty name only matters for collections, where SelectFont must find it among the
		// face names or throw.
		return LoadWithName(source, string.Empty);
	}

	public TextLayout2 LoadWithName(IPayloadSource source, string fontName)
	{
		TextLayout2 result;
		// The stream is disposed once parsing ends. The layout keeps the source so that
		// ReloadFrom, WriteStreams and the glyph readers can reopen it.
		using (Stream stream = source.OpenStream())
		{
			TextLayout2 layout = LoadFromStream(stream, fontName);
			layout.SetFontFile(source);
			result = layout;
		}
		return result;
	}

	public IDocumentProcessor OpenEditable(IPayloadSource source, string fontName)
	{
		// Reads only three tables, which is enough to derive style, width and weight without
		// building full metrics.
		using (Stream stream = source.OpenStream())
		{
			Reader = new BinaryStreamReader(stream);
			SelectFont(fontName);
			ReadHeadTable();
			ReadNameTable();
			ReadOs2Table();
			// A nonzero Selection in the Os2Table2 decides the style flags. When Selection is
			// zero, the header's style flags are used instead.
			FontStyle3 style = ((GetOs2Table().Selection != 0) ? GetOs2Table().GetStyleFlags() : GetHeaderInfo().GetMacStyleFlags());
			Binding widthClass = ZoomConverter.ZoomFromIndex((int)GetOs2Table().WidthClass);
			FontWeight2 weight = WeightMapper.ToWeight(GetOs2Table().WeightClass);
			string subfamily = GetContext().GetOptions().GetName(NameRecordId.Subfamily);
			// A subfamily name that contains either marker text, in any case, adds Bold or Italic;
			// flags already set stay set.
			if (DataHelpers.ContainsText(subfamily, StringDecoder2.GetString(1580570268), ignoreCase: true))
			{
				style |= FontStyle3.Bold;
			}
			if (DataHelpers.ContainsText(subfamily, StringDecoder2.GetString(1580665426), ignoreCase: true))
			{
				style |= FontStyle3.Italic;
			}
			// The slant depends only on whether the Italic flag ended up set.
			ColorValue2 slant = (((style & FontStyle3.Italic) == FontStyle3.Italic) ? ColorValue2.Italic : ColorValue2.Normal);
			return new ResourceProvider(widthClass, slant, weight, source, fontName);
		}
	}

	internal TextLayout2 LoadFromPath(string path, string fontName)
	{
		return LoadWithName(new FileContentSource(path), fontName);
	}

	internal TextLayout2 LoadFromBytes(byte[] data, string fontName)
	{
		return LoadWithName(new BinaryPayload(data), fontName);
	}

	internal TextLayout2 LoadFromStream(Stream stream, string fontName)
	{
		Reader = new BinaryStreamReader(stream);
		SelectFont(fontName);
		// The order matters: the header table is read first, and ReadHorizontalMetrics throws
		// unless ReadHorizontalHeader and ReadMaximumProfile ran before it. The names, Os2Table2
		// and character map feed BuildMetrics.
		ReadHeadTable();
		ReadNameTable();
		ReadOs2Table();
		ReadHorizontalHeader();
		ReadMaximumProfile();
		ReadHorizontalMetrics();
		ReadCharacterMap();
		for (int i = 0; i < OptionalTableReaders.Length; i++)
		{
			KeyValuePair<string, Action<DocumentLoader7>> entry = OptionalTableReaders[i];
			// A missing tag skips its reader. Any exception inside a reader is swallowed, so a
			// damaged optional table leaves its context entry unset or partly read instead of
			// failing the load.
			if (tables.ContainsKey(entry.Key))
			{
				try
				{
					entry.Value(this);
				}
				catch
				{
				}
			}
		}
		return BuildMetrics();
	}

	public bool TryLoadBytes(byte[] data, out IFontMetrics metrics)
	{
		bool result;
		// Only InvalidOperationException, as thrown by SelectFont or GetEntryOrThrow, becomes
		// false. Other exceptions propagate, such as the plain Exception from ParseNameTable when
		// no name record decodes.
		try
		{
			metrics = Load(new BinaryPayload(data));
			result = true;
		}
		catch (InvalidOperationException)
		{
			metrics = null;
			result = false;
		}
		return result;
	}

	public bool TryLoadBytesNamed(byte[] data, string fontName, out IFontMetrics metrics)
	{
		bool result;
		try
		{
			metrics = LoadWithName(new BinaryPayload(data), fontName);
			result = true;
		}
		catch (InvalidOperationException)
		{
			metrics = null;
			result = false;
		}
		return result;
	}

	public void ReloadFrom(TextLayout2 layout)
	{
		using (Stream stream = layout.GetFontFile().OpenStream())
		{
			// Reselects the face by its face name and reads only PostTable to refresh the
			// underline values. No other metric changes.
			Reader = new BinaryStreamReader(stream);
			SelectFont(layout.GetFaceName());
			ReadPostTable();
			if (GetContext().GetDocument() != null)
			{
				layout.SetUnderlinePosition(GetContext().GetDocument().UnderlinePosition);
				layout.SetUnderlineThickness(GetContext().GetDocument().UnderlineThickness);
			}
		}
	}

	internal FontNameTable[] GetEntriesByPath(string path)
	{
		return GetEntries(new FileContentSource(path));
	}

	internal FontNameTable[] GetEntries(IPayloadSource source)
	{
		FontNameTable[] entries = null;
		// An unavailable source gives an empty array rather than an exception.
		if (!source.IsAvailable())
		{
			return new FontNameTable[0];
		}
		using Stream input = source.OpenStream();
		Reader = new BinaryStreamReader(input);
		if (ReadCollectionHeader())
		{
			// For a collection, each face contributes one entry per name table whose culture names
			// could be built.
			entries = ReadCollectionFonts();
			for (int i = 0; i < entries.Length; i++)
			{
				entries[i].SetEncoding(source);
			}
		}
		else
		{
			// For a single face, null is returned instead of throwing when the directory, the
			// names or the Os2Table2 cannot be read.
			if (!ReadTableDirectory(0))
			{
				return null;
			}
			ReadNameTable();
			FontNameTable names = GetContext().GetOptions().BuildCultureNames();
			if (names == null)
			{
				return null;
			}
			names.SetEncoding(source);
			try
			{
				ReadOs2Table();
			}
			catch
			{
				return null;
			}
			names.SetGlyphCodes(new uint[4]
			{
				GetOs2Table().UnicodeRange1,
				GetOs2Table().UnicodeRange2,
				GetOs2Table().UnicodeRange3,
				GetOs2Table().UnicodeRange4
			});
			entries = new FontNameTable[1];
			entries[0] = names;
		}
		return entries;
	}

	internal void WriteStreams(TextLayout2 layout, SortedIntMap characterMap, SortedIntMap glyphSet, Stream output, bool includeExtendedTables, bool copyWhole)
	{
		if (layout == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580364174));
		}
		if (glyphSet == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580364163));
		}
		if (output == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580364180));
		}
		using (Stream stream = layout.GetFontFile().OpenStream())
		{
			Reader = new BinaryStreamReader(stream);
			SelectFont(layout.GetVersion());
			// The whole file is copied through a second stream, so the bytes start at position 0
			// whatever the first reader has consumed. No glyphs are removed.
			if (copyWhole || layout.IsSerif())
			{
				using (Stream source = layout.GetFontFile().OpenStream())
				{
					DataHelpers.CopyStream(source, output);
				}
				return;
			}
			ReadHeadTable();
			ReadHorizontalHeader();
			ReadMaximumProfile();
			ReadHorizontalMetrics();
			if (includeExtendedTables)
			{
				ReadCharacterMap();
				ReadPostTable();
			}
			// The boolean passed is true when indexToLocFormat is 0. BuildGlyph produces the new
			// offset, glyph and metrics streams for just the glyphs in glyphSet.
			GlyfTableReader glyfReader = new GlyfTableReader(Reader, GetHeaderInfo().indexToLocFormat == 0);
			ushort glyphCount = (ushort)glyfReader.BuildGlyph(GetEntryOrThrow(StringDecoder2.GetString(1580594200)), GetEntryOrThrow(StringDecoder2.GetString(1580594183)), GetContext().GetEncoder(), glyphSet);
			// The builder must return one glyph per entry in glyphSet. A mismatch aborts before
			// anything is written to output.
			if (glyphCount != glyphSet.GetCount())
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580364201));
			}
			offsetData = glyfReader.GetOffsetStream();
			glyphData = glyfReader.GetGlyphStream();
			metricsData = glyfReader.GetMetricsStream();
			// The subset count replaces Mode and LowestRecPpem, the two values
			// ReadHorizontalMetrics passed to SlotTable3, so the serialized forms of those two
			// tables carry the new count.
			GetContext().GetForm().Mode = glyphCount;
			GetContext().GetFormatter().LowestRecPpem = glyphCount;
			if (includeExtendedTables)
			{
				// The character map is restricted through characterMap, and PostTable is compacted
				// to glyphSet, before WriteTables serializes both.
				GetContext().GetTokenizer().ApplyToPrimary(characterMap);
				GetContext().GetDocument().Compact(glyphSet);
			}
			WriteFont(includeExtendedTables, output);
		}
	}

	internal IDictionary<int, IShapeDrawer> GetPageStyles(TextLayout2 layout, SortedIntMap glyphSet, int count)
	{
		if (layout == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580363845));
		}
		if (glyphSet == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580363870));
		}
		using Stream stream = layout.GetFontFile().OpenStream();
		Reader = new BinaryStreamReader(stream);
		SelectFont(layout.GetVersion());
		// Only the header is parsed, because GlyfTableReader needs indexToLocFormat plus the two
		// directory entries for glyph data.
		ReadHeadTable();
		return new GlyfTableReader(Reader, GetHeaderInfo().indexToLocFormat == 0).ReadGlyphsTable(GetEntryOrThrow(StringDecoder2.GetString(1580594200)), GetEntryOrThrow(StringDecoder2.GetString(1580594183)), glyphSet, count);
	}

	internal ScaledPathRenderer GetPageGlyphs(TextLayout2 layout, int glyphIndex)
	{
		if (layout == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580363859));
		}
		if (glyphIndex < 0)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580363876));
		}
		using Stream stream = layout.GetFontFile().OpenStream();
		Reader = new BinaryStreamReader(stream);
		SelectFont(layout.GetVersion());
		ReadHeadTable();
		// GetLeft is the value BuildMetrics set from unitsPerEm, or from the ascent in one
		// fallback case.
		return new GlyfTableReader(Reader, GetHeaderInfo().indexToLocFormat == 0).ReadGlyph(GetEntryOrThrow(StringDecoder2.GetString(1580594200)), GetEntryOrThrow(StringDecoder2.GetString(1580594183)), glyphIndex, layout.GetLeft());
	}

	private void ReadPostTable()
	{
		SeekToTable(StringDecoder2.GetString(1580594276));
		GetContext().SetDocument(new PostTable(Reader));
	}

	private int ReadTableCount()
	{
		// The first 32-bit word must equal one of two accepted version values. Anything else
		// returns -1, so callers treat that offset as not holding a face directory.
		int version = Reader.ReadInt32();
		switch (version)
		{
		case 1330926671:
		case 65536:
			break;
		default:
			return -1;
		}
		ushort result = Reader.ReadUInt16();
		// The three 16-bit search fields are skipped here; WriteTableDirectory computes fresh
		// values when writing.
		Reader.ReadUInt16();
		Reader.ReadUInt16();
		Reader.ReadUInt16();
		return result;
	}

	private void SelectFont(string fontName)
	{
		if (ReadCollectionHeader())
		{
			// Fills fontOffsetsByName for every face before the lookup. This also reparses name
			// tables, which replaces the context's options each time.
			ReadCollectionFonts();
			if (!fontOffsetsByName.ContainsKey(fontName))
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580363897));
			}
			uint offset = fontOffsetsByName[fontName];
			if (!ReadTableDirectory((int)offset))
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580363897));
			}
		}
		else if (!ReadTableDirectory(0))
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580363806));
		}
	}

	private bool ReadTableDirectory(int offset)
	{
		// The offset is absolute: 0 for a single face, or the face's offset inside a collection.
		Reader.GetBaseStream().Position = offset;
		int tableCount = ReadTableCount();
		if (tableCount <= 0)
		{
			return false;
		}
		// A fresh map each time, so entries from a previously selected face never mix in. On
		// failure the earlier map is left as it was.
		tables = new LookupTable3<VersionHeader>();
		for (int i = 0; i < tableCount; i++)
		{
			VersionHeader entry = new VersionHeader(Reader);
			tables.Add(entry.Signature, entry);
		}
		return true;
	}

	private void ReadHeadTable()
	{
		SeekToTable(StringDecoder2.GetString(1580594623));
		GetContext().SetWindow(new FontHeadTable(Reader));
	}

	private void ReadExtraTable(TextLayout2 layout)
	{
		if (FindEntry(StringDecoder2.GetString(1580674452)) != null)
		{
			SeekToTable(StringDecoder2.GetString(1580674452));
			GetContext().SetErrorHandler(new EntryTable2(Reader, layout));
		}
	}

	private void ReadHorizontalHeader()
	{
		SeekToTable(StringDecoder2.GetString(1580594608));
		GetContext().SetFormatter(new FontHeaderTable(Reader));
	}

	private void ReadMaximumProfile()
	{
		SeekToTable(StringDecoder2.GetString(1580594270));
		GetContext().SetForm(new RecordHeader4(Reader));
	}

	private void ReadNameTable()
	{
		SeekToTable(StringDecoder2.GetString(1580696750));
		// ParseNameTable needs the table start because each string offset is counted from it.
		int tableStart = (int)Reader.GetBaseStream().Position;
		ParseNameTable(tableStart);
	}

	private void ReadOs2Table()
	{
		SeekToTable(StringDecoder2.GetString(1580594259));
		GetContext().SetResolver(new Os2Table2(Reader));
	}

	private void ReadHorizontalMetrics()
	{
		// These two come from ReadHorizontalHeader and ReadMaximumProfile. Their LowestRecPpem and
		// Mode values are passed on to SlotTable3 when it reads the metrics.
		if (GetContext().GetFormatter() == null)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580363975));
		}
		if (GetContext().GetForm() == null)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580364027));
		}
		SeekToTable(StringDecoder2.GetString(1580594245));
		GetContext().SetEncoder(new SlotTable3(Reader, GetContext().GetFormatter().LowestRecPpem, GetContext().GetForm().Mode));
	}

	private void ReadCharacterMap()
	{
		SeekToTable(StringDecoder2.GetString(1580594602));
		GetContext().SetTokenizer(new EntryTable7(Reader));
	}

	private void ReadGlyphTable()
	{
		// Saves the reader position, builds the table from the entry's Major, Minor and Revision,
		// lets it read, then restores the position.
		long position = Reader.GetPosition();
		VersionHeader entry = FindEntry(StringDecoder2.GetString(1580594183));
		if (entry != null)
		{
			GetContext().SetScope(new GlyphTable4(this, (uint)entry.Major, (uint)entry.Minor, (uint)entry.Revision));
			GetContext().GetScope().ReadFrom(Reader);
			Reader.SeekTo(position);
		}
	}

	private void ReadValueTableSection()
	{
		long position = Reader.GetPosition();
		VersionHeader entry = FindEntry(StringDecoder2.GetString(1580594200));
		if (entry != null)
		{
			GetContext().SetStack(new ValueTableSection(this, (uint)entry.Major, (uint)entry.Minor, (uint)entry.Revision));
			GetContext().GetStack().ReadFrom(Reader);
			Reader.SeekTo(position);
		}
	}

	private void ReadConnector()
	{
		long position = Reader.GetPosition();
		VersionHeader entry = FindEntry(StringDecoder2.GetString(1580594400));
		if (entry != null)
		{
			GetContext().SetNavigator(new Connector(this, (uint)entry.Major, (uint)entry.Minor, (uint)entry.Revision));
			GetContext().GetNavigator().ReadFrom(Reader);
			Reader.SeekTo(position);
		}
	}

	private void ReadItemContainer()
	{
		long position = Reader.GetPosition();
		// Throws when the tag is absent; LoadFromStream only calls this reader when the tag is
		// present, and swallows the exception anyway.
		VersionHeader entry = GetEntryOrThrow(StringDecoder2.GetString(1580594318));
		if (entry != null)
		{
			GetContext().SetTemplate(new ItemContainer2(this, (uint)entry.Major, (uint)entry.Minor, (uint)entry.Revision));
			GetContext().GetTemplate().ReadFrom(Reader);
			Reader.SeekTo(position);
		}
	}

	private void ReadComponentState()
	{
		long position = Reader.GetPosition();
		VersionHeader entry = GetEntryOrThrow(StringDecoder2.GetString(1580594421));
		if (entry != null)
		{
			GetContext().SetSink(new ComponentState2(this, (uint)entry.Major, (uint)entry.Minor, (uint)entry.Revision));
			GetContext().GetSink().ReadFrom(Reader);
			Reader.SeekTo(position);
		}
	}

	private void ReadFragmentFlag()
	{
		long position = Reader.GetPosition();
		// The presence of the tag alone sets the flag; no bytes are read.
		if (GetEntryOrThrow(StringDecoder2.GetString(1580470008)) != null)
		{
			GetContext().SetIsFragment(true);
			Reader.SeekTo(position);
		}
	}

	protected void WriteEntry(string tag, DataBlock2 block)
	{
		// GetEntryOrThrow is called only to throw on a missing tag. The block reads from the
		// reader's current position, which is then restored for the caller.
		long position = Reader.GetPosition();
		GetEntryOrThrow(tag);
		block.ReadFrom(Reader);
		Reader.SeekTo(position);
	}

	private TextLayout2 BuildMetrics()
	{
		// Replaced below only when PostTable parses. Otherwise the underline values stay at the
		// layout's defaults.
		PostTable postTable = default(PostTable);
		TextLayout2 layout = new TextLayout2();
		layout.AttachContext(GetContext());
		layout.SetLeft(GetHeaderInfo().unitsPerEm);
		layout.SetCreatedHigh(GetHeaderInfo().createdHigh);
		layout.SetCreatedLow(GetHeaderInfo().createdLow);
		layout.SetModifiedHigh(GetHeaderInfo().modifiedHigh);
		layout.SetModifiedLow(GetHeaderInfo().modifiedLow);
		try
		{
			SeekToTable(StringDecoder2.GetString(1580594276));
			postTable = new PostTable(Reader);
			layout.SetUnderlinePosition(postTable.UnderlinePosition);
			layout.SetUnderlineThickness(postTable.UnderlineThickness);
		}
		catch
		{
		}
		// When this tag is present, its bytes are parsed at the entry's Minor offset to learn
		// whether they contain an XFA packet.
		VersionHeader formEntry = FindEntry(StringDecoder2.GetString(1580594214));
		if (formEntry != null)
		{
			layout.SetHasFormTable(true);
			Reader.GetBaseStream().Position = formEntry.Minor;
			FormContext formContext = new FormContext(Reader);
			layout.SetHasXfaPacket(formContext.HasXfaPacket());
		}
		// Plausibility window around units per em. For example, with 1000 units the bounds are
		// about 555.6 and 1800.
		float lowerBound = layout.GetLeft() / 1.8f;
		float upperBound = layout.GetLeft() * 1.8f;
		int typoHeight = GetOs2Table().TypoAscender - GetOs2Table().TypoDescender;
		int winHeight = GetOs2Table().WinAscent + GetOs2Table().WinDescent;
		bool winHeightPlausible = winHeight < upperBound && winHeight > lowerBound;
		layout.LoadSettings(GetContext().GetOptions());
		// Falls back to the horizontal header values when both typo values are zero or the win
		// height lies outside the window. For example, with 1000 units, WinAscent 900 and
		// WinDescent 300 give 1200, which is plausible, so ascent 900 and descent 300 are used.
		bool useHorizontalHeader = (GetOs2Table().TypoAscender == 0 && GetOs2Table().TypoDescender == 0) || !winHeightPlausible;
		int ascent;
		if (!useHorizontalHeader)
		{
			ascent = GetOs2Table().WinAscent;
		}
		else
		{
			ascent = GetContext().GetFormatter().FontRevisionMajor;
		}
		layout.SetAscent(ascent);
		layout.SetDescent(useHorizontalHeader ? (-GetContext().GetFormatter().FontRevisionMinor) : GetOs2Table().WinDescent);
		// With Os2Table2 values and IsSerif true, line spacing is WinAscent plus WinDescent.
		// Otherwise it is FontRevisionMajor minus FontRevisionMinor plus ChecksumAdjustment.
		layout.SetLineSpacing((!useHorizontalHeader && layout.IsSerif()) ? (GetOs2Table().WinAscent + GetOs2Table().WinDescent) : (GetContext().GetFormatter().FontRevisionMajor - GetContext().GetFormatter().FontRevisionMinor + GetContext().GetFormatter().ChecksumAdjustment));
		// Last-resort case: when typo and win heights are both implausible and the chosen ascent
		// is zero or outside the window, the header's modifiedLow and createdLow become ascent and
		// descent, and that ascent also becomes Left.
		if (GetOs2Table().TypoDescender > 0 && (typoHeight > upperBound || typoHeight < lowerBound) && !winHeightPlausible && (layout.GetAscent() == 0 || layout.GetAscent() > upperBound || layout.GetAscent() < lowerBound))
		{
			layout.SetAscent(GetHeaderInfo().modifiedLow);
			layout.SetDescent(-GetHeaderInfo().createdLow);
			layout.SetLineSpacing(layout.GetLineSpacing() + layout.GetRight());
			layout.SetLeft(layout.GetAscent());
		}
		else if (GetContext().GetFormatter().FontRevisionMinor > 0)
		{
			// Reached whenever FontRevisionMinor is positive and the first case did not apply. It
			// overrides the ascent and descent chosen above with the header values and adds
			// GetRight to the line spacing.
			layout.SetAscent(GetHeaderInfo().modifiedLow);
			layout.SetDescent(-GetHeaderInfo().createdLow);
			layout.SetLineSpacing(layout.GetLineSpacing() + layout.GetRight());
		}
		// Converts the two formatter values from radians to degrees and negates the result. For
		// example, ModifiedHigh 1 and CreatedLow 1 give -45.
		layout.SetItalicAngle((float)(-Math.Atan2(GetContext().GetFormatter().ModifiedHigh, GetContext().GetFormatter().CreatedLow) * 180.0 / Math.PI));
		layout.SetStrikeoutSize(GetOs2Table().StrikeoutSize);
		layout.SetStrikeoutPosition(GetOs2Table().StrikeoutPosition);
		layout.SetSubscriptYSize(GetOs2Table().SubscriptYSize);
		layout.SetSubscriptYOffset(GetOs2Table().SubscriptYOffset);
		layout.SetSuperscriptYSize(GetOs2Table().SuperscriptYSize);
		layout.SetSuperscriptYOffset(GetOs2Table().SuperscriptYOffset);
		// Same selection rule as OpenEditable: a zero Selection falls back to the header's style
		// flags.
		layout.SetStyle((GetOs2Table().Selection == 0) ? GetHeaderInfo().GetMacStyleFlags() : GetOs2Table().GetStyleFlags());
		layout.SetWidthClass(ZoomConverter.ZoomFromIndex((int)GetOs2Table().WidthClass));
		layout.SetWeight(WeightMapper.ToWeight(GetOs2Table().WeightClass));
		layout.SetPanose(GetOs2Table().Panose);
		layout.SetFamilyClass(GetOs2Table().FamilyClass);
		// GetBounds returns the style set just above, so these markers in GetLocale only add
		// flags.
		if (DataHelpers.ContainsText(layout.GetLocale(), StringDecoder2.GetString(1580570268), ignoreCase: true))
		{
			layout.SetStyle(layout.GetBounds() | FontStyle3.Bold);
		}
		if (DataHelpers.ContainsText(layout.GetLocale(), StringDecoder2.GetString(1580665426), ignoreCase: true))
		{
			layout.SetStyle(layout.GetBounds() | FontStyle3.Italic);
		}
		layout.SetCapHeight(GetOs2Table().CapHeight);
		layout.SetXHeight(GetOs2Table().XHeight);
		layout.SetCharacterMap(GetContext().GetTokenizer().BuildElement(GetContext().GetEncoder()));
		// True only when mask 4 is set and mask 8 is clear. For example, flags 4 give true and
		// flags 12 give false.
		layout.SetIsPreviewOnly((GetOs2Table().EmbeddingFlags & 4) != 0 && (GetOs2Table().EmbeddingFlags & 8) == 0);
		// Read last because the extra table is built against the finished layout. It is attached
		// only when the table exists.
		ReadExtraTable(layout);
		if (GetContext().GetErrorHandler() != null)
		{
			layout.SetConfig(GetContext().GetErrorHandler());
		}
		return layout;
	}

	private void SeekToTable(string tag)
	{
		VersionHeader entry = GetEntryOrThrow(tag);
		// Minor is used as the table's absolute offset in the stream.
		Reader.GetBaseStream().Position = entry.Minor;
	}

	internal void CopyEntryTo(TextLayout2 layout, Stream output)
	{
		if (layout == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580364596));
		}
		if (output == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580364745));
		}
		// Only layouts for which IsSerif is true qualify; any other layout throws.
		if (!layout.IsSerif())
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580364738));
		}
		using Stream stream = layout.GetFontFile().OpenStream();
		Reader = new BinaryStreamReader(stream);
		SelectFont(layout.GetVersion());
		VersionHeader entry = FindEntry(StringDecoder2.GetString(1580594214));
		if (entry == null)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580364786));
		}
		// Copies Revision bytes from offset Minor to output unchanged.
		Reader.GetBaseStream().Position = entry.Minor;
		byte[] buffer = new byte[entry.Revision];
		Reader.GetBaseStream().Read(buffer, 0, buffer.Length);
		output.Write(buffer, 0, buffer.Length);
	}

	internal FontHeadTable GetHeaderInfo()
	{
		return GetContext().GetWindow();
	}

	private Os2Table2 GetOs2Table()
	{
		return GetContext().GetResolver();
	}

	internal ParserServices GetContext()
	{
		return context;
	}

	internal void SetContext(ParserServices services)
	{
		context = services;
	}

	internal VersionHeader GetEntryOrThrow(string tag)
	{
		VersionHeader entry = FindEntry(tag);
		if (entry == null)
		{
			throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580363949), tag));
		}
		return entry;
	}

	internal VersionHeader FindEntry(string tag)
	{
		// Returns null when no directory has been read yet or when the tag is absent.
		if (tables != null)
		{
			if (tables.Keys.Contains(tag))
			{
				return tables[tag];
			}
		}
		return default(VersionHeader);
	}

	internal byte[] ReadEntryBytes(string tag)
	{
		VersionHeader entry = GetEntryOrThrow(tag);
		Reader.GetBaseStream().Position = entry.Minor;
		// Reads the whole table: Revision bytes starting at offset Minor.
		return Reader.ReadBytes(entry.Revision);
	}

	private int WriteTableDirectory(bool includeExtendedTables)
	{
		writer.WriteInt32(65536);
		List<VersionHeader> list = new List<VersionHeader>();
		CollectTables(RequiredTableTags, list);
		if (includeExtendedTables)
		{
			CollectTables(ExtendedTableTags, list);
		}
		writer.WriteInt16(list.Count);
		// For 13 tables the exponent is 3, so searchRange is 8 × 16 = 128 and rangeShift is 13 ×
		// 16 − 128 = 80.
		int exponent = SearchExponents[list.Count];
		int searchRange = (1 << exponent) * 16;
		writer.WriteInt16(searchRange);
		writer.WriteInt16(exponent);
		int rangeShift = list.Count * 16 - searchRange;
		writer.WriteInt16(rangeShift);
		// Where table data may begin: just past the 12-byte header and 16 bytes per entry. For 9
		// tables written from position 0 this is 156.
		int result = (int)writer.GetStream().Position + list.Count * 16;
		foreach (VersionHeader item in list)
		{
			// These are the same objects stored in tables, so the second pass of WriteFont writes
			// the offsets, lengths and checksums that WriteTables put into them.
			item.Write(writer);
		}
		return result;
	}

	private void CollectTables(string[] tags, List<VersionHeader> target)
	{
		string[] array = tags;
		foreach (string key in array)
		{
			if (FindEntry(key) != null)
			{
				// Tags missing from the source are skipped, keeping the relative order of the
				// rest.
				target.Add(FindEntry(key));
			}
		}
	}

	private void WriteTables(bool includeExtendedTables)
	{
		// Writes table bodies in directory order. CopyTable reuses the source bytes and only moves
		// the offset, while WriteTableData writes new bytes and sets offset, checksum and length.
		CopyTable(StringDecoder2.GetString(1580594623));
		WriteTableData(StringDecoder2.GetString(1580594608), GetContext().GetFormatter().SerializeToStream());
		WriteTableData(StringDecoder2.GetString(1580594270), GetContext().GetForm().SerializeToStream());
		WriteTableData(StringDecoder2.GetString(1580594245), metricsData);
		CopyTable(StringDecoder2.GetString(1580594290));
		CopyTable(StringDecoder2.GetString(1580594221));
		CopyTable(StringDecoder2.GetString(1580594297));
		WriteTableData(StringDecoder2.GetString(1580594200), offsetData);
		WriteTableData(StringDecoder2.GetString(1580594183), glyphData);
		if (includeExtendedTables)
		{
			CopyTable(StringDecoder2.GetString(1580594259));
			CopyTable(StringDecoder2.GetString(1580696750));
			WriteTableData(StringDecoder2.GetString(1580594602), GetContext().GetTokenizer().SerializeToStream());
			WriteTableData(StringDecoder2.GetString(1580594276), GetContext().GetDocument().SerializeToStream());
		}
	}

	private void WriteTableData(string tag, MemoryStream data)
	{
		// Throws if the source directory lacks the tag, because the entry object receives the new
		// values.
		VersionHeader entry = GetEntryOrThrow(tag);
		entry.Minor = (int)writer.GetStream().Position;
		// GetBuffer may be longer than the data, so only Length bytes are written and checksummed.
		writer.WriteBytes(data.GetBuffer(), 0, (int)data.Length);
		entry.Major = VersionHeader.ComputeChecksum(data.GetBuffer(), 0, (int)data.Length);
		entry.Revision = (int)data.Length;
		PadToFourBytes();
	}

	private void CopyTable(string tag)
	{
		// An absent tag is silently skipped. The entry keeps its source length and checksum; only
		// Minor changes to the new position.
		VersionHeader entry = FindEntry(tag);
		if (entry != null)
		{
			Reader.GetBaseStream().Position = entry.Minor;
			byte[] array = Reader.ReadBytes(entry.Revision);
			entry.Minor = (int)writer.GetStream().Position;
			writer.WriteBytes(array, 0, array.Length);
			PadToFourBytes();
		}
	}

	private void PadToFourBytes()
	{
		// Each table starts on a 4-byte boundary.
		DataHelpers.AlignStreamPosition(writer.GetStream(), 4);
	}

	private bool ReadCollectionHeader()
	{
		// Always rewinds first; SelectFont relies on this before any directory read.
		Reader.GetBaseStream().Position = 0L;
		if (new string(Reader.ReadAsciiChars(4)) != StringDecoder2.GetString(1580594577))
		{
			return false;
		}
		int version = Reader.ReadInt32();
		if (version != 65536 && version != 131072)
		{
			return false;
		}
		fontCount = Reader.ReadInt32();
		Stream baseStream = Reader.GetBaseStream();
		// Each offset needs 4 bytes, so the count cannot exceed the remaining bytes divided by 4.
		// For example, 100 bytes with the position at 12 allow at most 22 faces.
		if (fontCount < 0 || fontCount > (baseStream.Length - baseStream.Position) / 4)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
		}
		fontOffsets = new uint[fontCount];
		for (int i = 0; i < fontCount; i++)
		{
			fontOffsets[i] = Reader.ReadUInt32();
		}
		// The later header version carries three extra words after the offsets; they are read and
		// ignored.
		if (131072 == version)
		{
			Reader.ReadUInt32();
			Reader.ReadUInt32();
			Reader.ReadUInt32();
		}
		return true;
	}

	private FontNameTable[] ReadCollectionFonts()
	{
		if (fontCount <= 0)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
		}
		List<FontNameTable> list = new List<FontNameTable>();
		for (int fontIndex = 0; fontIndex < fontCount; fontIndex++)
		{
			// Each face directory is read at its own offset; tables is not touched here.
			Reader.GetBaseStream().Position = fontOffsets[fontIndex];
			int tableCount = ReadTableCount();
			if (tableCount <= 0)
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
			}
			for (int i = 0; i < tableCount; i++)
			{
				VersionHeader entry = new VersionHeader(Reader);
				// Only the name-table entry of each face matters; other directory entries are
				// passed over.
				if (entry.Signature != StringDecoder2.GetString(1580696750))
				{
					continue;
				}
				int nameOffset = entry.Minor;
				// Saves the directory position so reading can resume with the next entry after the
				// name table is parsed.
				long directoryPosition = Reader.GetBaseStream().Position;
				Reader.GetBaseStream().Position = nameOffset;
				ParseNameTable(nameOffset);
				// Every full-name string of the face maps to its offset, and a repeated name is
				// overwritten by the later face.
				foreach (string fullName in GetContext().GetOptions().GetAllStrings(NameRecordId.FullName))
				{
					if (fontOffsetsByName.ContainsKey(fullName))
					{
						fontOffsetsByName[fullName] = fontOffsets[fontIndex];
					}
					else
					{
						fontOffsetsByName.Add(fullName, fontOffsets[fontIndex]);
					}
				}
				FontNameTable names = GetContext().GetOptions().BuildCultureNames();
				if (names != null)
				{
					list.Add(names);
				}
				Reader.GetBaseStream().Position = directoryPosition;
			}
		}
		return list.ToArray();
	}

	private void ParseNameTable(int tableStart)
	{
		// Registering the provider lets Encoding.GetEncoding return code-page encodings such as
		// those requested below.
		Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		// The format field must be 0; any other value throws before records are read.
		if (Reader.ReadUInt16() != 0)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580364641));
		}
		ushort recordCount = Reader.ReadUInt16();
		ushort stringOffset = Reader.ReadUInt16();
		// A fresh catalog per parse, so names from a previous table or face are discarded.
		GetContext().SetOptions(new ResourceCatalog());
		bool anyDecoded = false;
		for (int i = 0; i < recordCount; i++)
		{
			int platformId = Reader.ReadUInt16();
			int encodingId = Reader.ReadUInt16();
			int languageId = Reader.ReadUInt16();
			int nameId = Reader.ReadUInt16();
			int length = Reader.ReadUInt16();
			int offset = Reader.ReadUInt16();
			Encoding encoding = null;
			// The encoding is picked by platform and encoding id. Pairs without a match leave it
			// null, and that record is skipped.
			if (platformId == 0)
			{
				encoding = Encoding.BigEndianUnicode;
			}
			else if (platformId == 1)
			{
				if (encodingId == 2)
				{
					encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580466394));
				}
				else if ((encodingId == 0 || encodingId == 1 || encodingId == 3 || encodingId == 25) ? true : false)
				{
					encoding = Encoding.GetEncoding(1252);
				}
				else if (encodingId == 4)
				{
					encoding = Encoding.GetEncoding(10004);
				}
				else if (encodingId == 5)
				{
					encoding = Encoding.GetEncoding(10005);
				}
			}
			else if (platformId == 3)
			{
				if (encodingId == 4)
				{
					encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580466394));
				}
				else if (encodingId == 1 || encodingId == 10 || encodingId == 0)
				{
					encoding = Encoding.BigEndianUnicode;
				}
				else
				{
					encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580469560));
				}
			}
			if (encoding == null)
			{
				continue;
			}
			anyDecoded = true;
			// Saves the record position, jumps to the string at table start plus string offset
			// plus record offset, and returns afterwards so the next record header is read in
			// sequence.
			int recordPosition = (int)Reader.GetBaseStream().Position;
			Reader.GetBaseStream().Position = tableStart + stringOffset + offset;
			byte[] raw = Reader.ReadBytes(length);
			string text;
			// For code page 950, every zero byte is dropped before decoding; for example, bytes 00
			// 41 decode as if only 41 were given.
			if (encoding.CodePage == 950)
			{
				byte[] packed = new byte[raw.Length];
				int packedLength = 0;
				foreach (byte b in raw)
				{
					if (b != 0)
					{
						packed[packedLength++] = b;
					}
				}
				text = encoding.GetString(packed, 0, packedLength);
			}
			else
			{
				text = encoding.GetString(raw);
			}
			// The first string for each name id and language wins; later duplicates are ignored.
			if (GetContext().GetOptions().GetString((NameRecordId)nameId, languageId) == null)
			{
				GetContext().GetOptions().AddString((NameRecordId)nameId, languageId, text);
			}
			Reader.GetBaseStream().Position = recordPosition;
		}
		// Thrown when no record had a supported encoding, including when the table holds no
		// records.
		if (!anyDecoded)
		{
			throw new Exception(StringDecoder2.GetString(1580364572));
		}
	}

	private void WriteFont(bool includeExtendedTables, Stream output)
	{
		// Two passes: the first directory write reserves space and gives the data start. Tables
		// are then written while their entries are updated, and the directory is rewritten at
		// position 0 with the final values.
		writer = new BinaryPrimitiveWriter(output);
		int dataStart = WriteTableDirectory(includeExtendedTables);
		writer.GetStream().Position = dataStart;
		WriteTables(includeExtendedTables);
		writer.GetStream().Position = 0L;
		WriteTableDirectory(includeExtendedTables);
	}
}
