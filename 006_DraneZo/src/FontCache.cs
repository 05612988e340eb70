/*
 * Caches TextFont objects built from text runs, grouping them under a key made from the run name
 * and its text source identifier. Resolve sends source-backed runs to CreateEntry. CreateEntry
 * reuses an entry whose run has matching blocks, scaled size and style flags, refreshing it first,
 * and otherwise builds a new font. BuildFont turns the run's text source into a FontCatalog4, from
 * either a KeyedItemList2 (footer bytes plus indexed records) or an IndexedBuffer (tile size plus
 * per-slot metrics), then serializes it to memory and reads it back with TrueTypeFontReader.
 * entriesByKey and nameCounter are per-instance state shared by every CreateEntry call, while the
 * static ExportMetrics dumps a run's metrics to files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class FontCache : FontCache5
{
	public FontCache(IGraphicsContext3 context) : base(context)
	{
		this.entriesByKey = new Dictionary<string, List<FontCache.CacheEntry>>();
		this.nameCounter = 0;
		this.useAltMapping = false;
		this.exportEnabled = true;
	}

	/// <summary>
	/// Same initial state as the other constructor, with useAltMapping taken from the caller; in
	/// this class it only affects the anchor mapping in BuildFont.
	/// </summary>
	public FontCache(IGraphicsContext3 context, bool useAltMapping) : base(context)
	{
		this.entriesByKey = new Dictionary<string, List<FontCache.CacheEntry>>();
		this.nameCounter = 0;
		this.useAltMapping = false;
		this.exportEnabled = true;
		this.useAltMapping = useAltMapping;
	}

	/// <summary>
	/// Runs from a source get a cached or newly built font; any other run returns its own item
	/// unchanged.
	/// </summary>
	public TextFont Resolve(TextRun2 run)
	{
		if (run.IsFromSource())
		{
			return this.CreateEntry(run);
		}
		return run.GetSourceItemInternal();
	}

	/// <summary>
	/// Throws when the run has no text source. Lookup is by key first, then a linear scan of that
	/// key's list, so one key can hold several fonts that differ in blocks, size or style.
	/// </summary>
	public TextFont CreateEntry(TextRun2 run)
	{
		if (run.GetTextSource() != null)
		{
			string text = string.Format(StringDecoder2.GetString(1580695684), run.GetName().Replace(StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581192516)), run.GetTextSource().GetIdentifier());
			string text2 = text;
			List<FontCache.CacheEntry> list;
			// The list is created on first use of a key, so a miss leaves an empty list that the
			// new entry is added to below.
			if (!this.entriesByKey.ContainsKey(text2))
			{
				this.entriesByKey.Add(text2, new List<FontCache.CacheEntry>());
			}
			list = this.entriesByKey[text2];
			FontCache.CacheEntry entry = null;
			foreach (FontCache.CacheEntry candidate in list)
			{
				// The first match wins. HasSameBlocks compares block indexes and data lengths, not
				// the data bytes.
				if (this.HasSameBlocks(run, candidate.Source) && run.GetScaledSize() == candidate.Source.GetScaledSize() && run.GetStyleFlags() == candidate.Source.GetStyleFlags())
				{
					entry = candidate;
					// A hit may rebuild the cached font in place before it is returned.
					this.RefreshEntry(candidate);
					break;
				}
			}
			if (entry != null)
			{
				return entry.Glyph;
			}
			// A key that already has entries gets a unique font name built by MakeUniqueName,
			// while the new entry keeps the plain key in Key; the first font under a key keeps the
			// plain name.
			if (list.Count > 0)
			{
				text2 = text;
				text = this.MakeUniqueName(text);
			}
			// The TextFont uses the absolute scaled size, so a run with -12 yields size 12, while
			// BuildFont still receives the signed value.
			TextFont font = new TextFont(Math.Abs(run.GetScaledSize()), (FontStyle)run.GetStyleFlags(), this.BuildFont(text, run));
			list.Add(new FontCache.CacheEntry(text2, text, run, font));
			return font;
		}
		else
		{
			Exception ex = new Exception(StringDecoder2.GetString(1581192384));
			throw ex;
		}
	}

	public void Reset()
	{
	}

	/// <summary>
	/// Rebuilds when the cached font has fewer glyphs than the source's block count plus one (e.g.
	/// 40 glyphs for 40 blocks). It reuses the entry's name and stored run and copies the result
	/// into the existing TextFont, so the object already handed out is the one updated.
	/// </summary>
	private void RefreshEntry(FontCache.CacheEntry entry)
	{
		if (entry.Glyph.GetFont().GetGlyphs().GetCount() < entry.Source.GetTextSource().GetBlocks().Count + 1)
		{
			ItemSettings fnt = this.BuildFont(entry.Name, entry.Source);
			TextFont item = new TextFont(Math.Abs(entry.Source.GetScaledSize()), (FontStyle)entry.Source.GetStyleFlags(), fnt);
			entry.Glyph.CopyFrom(item);
			return;
		}
	}

	/// <summary>
	/// Both branches set a header entry with SetCurrentEntry and then add per-block entries; the
	/// cast in the else branch requires any source that is not a KeyedItemList2 to be an
	/// IndexedBuffer.
	/// </summary>
	private ItemSettings BuildFont(string name, TextRun2 run)
	{
		FontCatalog4 catalog = new FontCatalog4();
		if (run.GetTextSource() is KeyedItemList2)
		{
			KeyedItemList2 itemList = (KeyedItemList2)run.GetTextSource();
			PacketState packet = (PacketState)itemList.GetHeader();
			IList<BlockBase> list = itemList.GetBlocks();
			byte[] array = packet.GetFooter();
			catalog.SetCurrentEntry(new FontCatalog4.EmbeddedFontEntry(false, name, run.GetScaledSize(), run.GetTextSource().GetHeader().Priority, run.GetAscent(), run.GetLeading(), array));
			// Maps each capacity to the index of the first record that had it, so records sharing
			// a capacity share one index: records (index 3, capacity 65) and (index 7, capacity
			// 65) both emit entries with index 3.
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			if (itemList.GetBlockCount() > 0)
			{
				foreach (SettingsRecord3 record in list)
				{
					if (record != null)
					{
						int num;
						if (!dictionary.ContainsKey(record.GetCapacity()))
						{
							dictionary.Add(record.GetCapacity(), record.GetIndex());
							num = record.GetIndex();
						}
						else
						{
							num = dictionary[record.GetCapacity()];
						}
						catalog.AddEntry(new FontCatalog4.IndexedFontEntry(num, record.GetCapacity(), record.GetData(), (short)record.GetRevision()));
						// Lookup keys that are not yet a known capacity add extra entries under
						// the current record's index; capacities of later records are not yet in
						// the dictionary at this point.
						if (record.GetEnabled() && record.GetLookup() != null)
						{
							foreach (int num2 in record.GetLookup().Keys)
							{
								if (!dictionary.ContainsKey(num2))
								{
									catalog.AddEntry(new FontCatalog4.IndexedFontEntry(num, num2, record.GetLookup()[num2], (short)record.GetRevision()));
								}
							}
						}
					}
				}
			}
		}
		else
		{
			IndexedBuffer buffer = (IndexedBuffer)run.GetTextSource();
			TileDescriptor tile = (TileDescriptor)buffer.GetHeader();
			IList<BlockBase> list2 = buffer.GetBlocks();
			catalog.SetCurrentEntry(new FontCatalog4.FontHeaderEntry(name, run.GetScaledSize(), run.GetTextSource().GetHeader().Priority, run.GetAscent(), run.GetLeading(), tile.GetTileWidth(), tile.GetTileHeight()));
			Dictionary<int, int> dictionary2 = new Dictionary<int, int>();
			foreach (SlotState slot in list2)
			{
				int num3 = slot.GetIndex();
				// Only the first slot with a given index adds a metrics entry; later slots with
				// the same index add nothing.
				if (!dictionary2.ContainsKey(num3))
				{
					dictionary2.Add(num3, num3);
					// The anchor is mapped through LookupTables with the useAltMapping flag chosen
					// at construction.
					catalog.AddEntry(new FontCatalog4.FontMetricsEntry(num3, (short)LookupTables.GetValue(slot.GetAnchor(), this.useAltMapping), slot.GetOffset(), slot.GetDepth(), slot.GetScale(), slot.GetWidth(), slot.GetHeight(), (short)slot.GetSource(), slot.GetData()));
				}
				else
				{
					num3 = dictionary2[num3];
				}
			}
		}
		// The catalog is turned into a document, saved to a memory stream and parsed back, so the
		// returned settings come from the serialized bytes; the document's Author is passed to
		// Read3.
		IDocumentNode3 document = PdfElement.FromSource(catalog);
		MemoryStream memoryStream = new MemoryStream();
		document.AsNode().Save(memoryStream);
		StreamSourceBase source = new ByteArrayStream(memoryStream.ToArray());
		TrueTypeFontReader reader = new TrueTypeFontReader();
		return reader.Read3(source, document.Author());
	}

	/// <summary>
	/// nameCounter is shared across all keys and increments after use, so successive collisions get
	/// suffixes 0, 1, 2 regardless of which key they belong to.
	/// </summary>
	private string MakeUniqueName(string name)
	{
		string result = name + StringDecoder2.GetString(1580711826) + this.nameCounter;
		FontCache cache = this;
		int i = this.nameCounter;
		cache.nameCounter = i + 1;
		return result;
	}

	private bool HasSameBlocks(TextRun2 first, TextRun2 second)
	{
		// The same run or the same source object counts as equal without comparing blocks.
		if (first == second || first.GetTextSource() == second.GetTextSource())
		{
			return true;
		}
		IList<BlockBase> list = first.GetTextSource().GetBlocks();
		IList<BlockBase> list2 = second.GetTextSource().GetBlocks();
		if (list.Count != list2.Count)
		{
			return false;
		}
		// Every block of the first source needs a block at the same index in the second, with data
		// of the same length; together with the count check, this rejects sources with missing or
		// resized blocks.
		foreach (BlockBase block in list)
		{
			int num = block.GetIndex();
			BlockBase block2 = second.GetTextSource().GetBlock(num);
			if (block2 == null || block2.GetData().Length != block.GetData().Length)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Writes the document to a file whose path is built from its Subject, but only when
	/// exportEnabled is set; exportCount counts every call either way.
	/// </summary>
	public void Export(IDocumentNode3 document)
	{
		if (this.exportEnabled)
		{
			document.AsNode().SaveToFile(Path.GetFullPath(StringDecoder2.GetString(1581192426) + document.Subject() + StringDecoder2.GetString(1580698058)));
		}
		FontCache.exportCount++;
	}

	/// <summary>
	/// Static and independent of cache state. It writes nothing when the run has no text source,
	/// and each branch writes only when its target file is missing, so existing dumps are kept.
	/// </summary>
	public static void ExportMetrics(TextRun2 run, bool useAltMapping)
	{
		if (run.GetTextSource() != null)
		{
			// The output directory is created on demand before any file path is built from it.
			string fullPath = Path.GetFullPath(string.Format(StringDecoder2.GetString(1580446467), StringDecoder2.GetString(1581192322), StringDecoder2.GetString(1581192338), StringDecoder2.GetString(1581192359)));
			if (!Directory.Exists(fullPath))
			{
				Directory.CreateDirectory(fullPath);
			}
			byte[] bytes;
			if (run.GetTextSource() is KeyedItemList2)
			{
				KeyedItemList2 itemList = (KeyedItemList2)run.GetTextSource();
				PacketState packet = (PacketState)itemList.GetHeader();
				IEnumerable<BlockBase> enumerable = itemList.GetBlocks();
				byte[] array = packet.GetFooter();
				string text = fullPath + run.GetName() + StringDecoder2.GetString(1581192374);
				if (!File.Exists(text))
				{
					FileStream fileStream = File.Create(text);
					try
					{
						// The header lists priority, scaled and cached size, ascent, leading,
						// style flags, advance, alt ascent and the footer length, and the raw
						// footer bytes follow directly.
						bytes = Encoding.ASCII.GetBytes(StringDecoder2.GetString(1581193028) + packet.Priority + StringDecoder2.GetString(1580229924) + run.GetScaledSize().ToString() + StringDecoder2.GetString(1580229924) + run.GetCachedSize().ToString() + StringDecoder2.GetString(1580229924) + run.GetAscent().ToString() + StringDecoder2.GetString(1580229924) + run.GetLeading().ToString() + StringDecoder2.GetString(1580229924) + run.GetStyleFlags().ToString() + StringDecoder2.GetString(1580229924) + run.GetAdvance().ToString() + StringDecoder2.GetString(1580229924) + run.GetAltAscent().ToString() + StringDecoder2.GetString(1580229924) + array.Length.ToString() + StringDecoder2.GetString(1580709332));
						fileStream.Write(bytes, 0, bytes.Length);
						fileStream.Write(array, 0, array.Length);
						// Each record adds its own ASCII header ending in the data length,
						// followed by the raw data bytes.
						foreach (SettingsRecord3 record in enumerable)
						{
							bytes = Encoding.ASCII.GetBytes(StringDecoder2.GetString(1581193054) + record.GetIndex().ToString() + StringDecoder2.GetString(1580229924) + record.GetCapacity().ToString() + StringDecoder2.GetString(1580229924) + record.GetData().Length.ToString() + StringDecoder2.GetString(1580709332));
							fileStream.Write(bytes, 0, bytes.Length);
							fileStream.Write(record.GetData(), 0, record.GetData().Length);
						}
						return;
					}
					catch (Exception ex)
					{
						// Failures are rethrown as a new Exception with the same message and the
						// original as inner exception; the stream is disposed in finally.
						throw new Exception(ex.Message, ex);
					}
					finally
					{
						((IDisposable)fileStream).Dispose();
					}
				}
			}
			else
			{
				IndexedBuffer buffer = (IndexedBuffer)run.GetTextSource();
				TileDescriptor tile = (TileDescriptor)buffer.GetHeader();
				IEnumerable<BlockBase> enumerable2 = buffer.GetBlocks();
				string text2 = fullPath + run.GetName() + StringDecoder2.GetString(1581193040);
				if (!File.Exists(text2))
				{
					FileStream fileStream = File.Create(text2);
					try
					{
						// This header starts with tile width, tile height and tile priority before
						// the run fields, and has no length field because no raw bytes follow it.
						bytes = Encoding.ASCII.GetBytes(StringDecoder2.GetString(1581193062) + tile.GetTileWidth().ToString() + StringDecoder2.GetString(1580229924) + tile.GetTileHeight().ToString() + StringDecoder2.GetString(1580229924) + tile.Priority.ToString() + StringDecoder2.GetString(1580229924) + run.GetScaledSize().ToString() + StringDecoder2.GetString(1580229924) + run.GetCachedSize().ToString() + StringDecoder2.GetString(1580229924) + run.GetAscent().ToString() + StringDecoder2.GetString(1580229924) + run.GetLeading().ToString() + StringDecoder2.GetString(1580229924) + run.GetStyleFlags().ToString() + StringDecoder2.GetString(1580229924) + run.GetAdvance().ToString() + StringDecoder2.GetString(1580229924) + run.GetAltAscent().ToString() + StringDecoder2.GetString(1580709332));
						fileStream.Write(bytes, 0, bytes.Length);
						foreach (SlotState slot in enumerable2)
						{
							// Slot lines carry the same fields as BuildFont's metrics entries,
							// with the data length in place of the data, which follows raw. Unlike
							// BuildFont, slots with duplicate indexes are all written.
							bytes = Encoding.ASCII.GetBytes(string.Format(StringDecoder2.GetString(1581193080), new object[]
							{
								slot.GetIndex(),
								(short)LookupTables.GetValue(slot.GetAnchor(), useAltMapping),
								slot.GetOffset(),
								slot.GetDepth(),
								slot.GetScale(),
								slot.GetWidth(),
								slot.GetHeight(),
								(short)slot.GetSource(),
								slot.GetData().Length
							}));
							fileStream.Write(bytes, 0, bytes.Length);
							fileStream.Write(slot.GetData(), 0, slot.GetData().Length);
						}
						return;
					}
					catch (Exception ex2)
					{
						throw new Exception(ex2.Message, ex2);
					}
					finally
					{
						fileStream.Dispose();
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds 32 to each character, so 'A' (65) becomes 'a' (97), except 'd' (100), which maps to 'ÿ'
	/// (255). The check reads the input character, so only a 'd' has its shifted value overwritten.
	/// </summary>
	internal static char[] ShiftCharacters(char[] chars)
	{
		char[] array = new char[chars.Length];
		for (int i = 0; i < chars.Length; i++)
		{
			array[i] = (char)(32 + chars[i]);
			if (chars[i] == 'd')
			{
				array[i] = 'ÿ';
			}
		}
		return array;
	}

	/// <summary>
	/// Integer form of the same mapping: 5 gives 37 and 100 gives 255.
	/// </summary>
	internal static int OffsetCode(int code)
	{
		if (code == 100)
		{
			return byte.MaxValue;
		}
		return 32 + code;
	}

	/// <summary>
	/// Maps each key to the list of entries built under it; entries are added but never removed in
	/// this class.
	/// </summary>
	private IDictionary<string, List<FontCache.CacheEntry>> entriesByKey;

	private int nameCounter;

	private bool useAltMapping;

	private static int exportCount;

	private bool exportEnabled;

	/// <summary>
	/// Key keeps the shared lookup key while Name may carry the unique suffix used to build the
	/// font. Source is the run the font was built from and is reused by RefreshEntry.
	/// </summary>
	public sealed class CacheEntry
	{
		public CacheEntry(string key, string name, TextRun2 source, TextFont glyph)
		{
			this.Key = key;
			this.Name = name;
			this.Source = source;
			this.Glyph = glyph;
		}

		public string Key;

		public string Name;

		public TextRun2 Source;

		public TextFont Glyph;
	}
}
