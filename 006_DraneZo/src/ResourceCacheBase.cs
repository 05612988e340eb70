/// <summary>
/// Caches image entries, transcoded image bytes, code tables and generated file names under one
/// base folder, all through one graphics context. GetOrCreateElement transcodes the input and
/// hashes the result. It reuses an entry with that hash, or decodes the bytes once to size and name
/// a new entry. ResolveIndices registers text nodes in a code table that is cached per font key.
/// Names come from counters and a string hash, so the order of calls decides the number each name
/// receives.
/// </summary>
internal abstract class ResourceCacheBase
{
	private IGraphicsContext context;

	private int indexedNameCounter;

	private int imageCounter;

	private readonly string baseFolder;

	private readonly System.Collections.Hashtable elementCache = new System.Collections.Hashtable();

	private readonly System.Collections.Hashtable transcodedCache = new System.Collections.Hashtable();

	private readonly LookupTable3<ICodeTable> typeCache = new LookupTable3<ICodeTable>();

	private readonly System.Collections.Hashtable keyNames = new System.Collections.Hashtable();

	private readonly System.Collections.Hashtable indexedNames = new System.Collections.Hashtable();

	private RecordMetadata2 mappings = new RecordMetadata2();

	protected ResourceCacheBase(IGraphicsContext area, string akey)
	{
		baseFolder = akey;
		SetContext(area);
	}

	public IGraphicsContext GetContext()
	{
		return context;
	}

	private void SetContext(IGraphicsContext value)
	{
		context = value;
	}

	internal virtual string GetKeyName(IFontMetrics item)
	{
		return BuildKeyName(item);
	}

	internal virtual ResourceEntry GetOrCreateElement(byte[] tiffImg)
	{
		tiffImg = TranscodeCached(tiffImg);
		// Entries are keyed by this hash of the transcoded bytes, not by the array instance.
		int gUID = GuidConverter2.HashBytes(tiffImg);
		ResourceEntry entry = (ResourceEntry)elementCache[gUID];
		if (entry == null)
		{
			using IImageDecoder2 decoder = GetContext().CreateDecoder(tiffImg);
			entry = new ResourceEntry(BuildImageName(tiffImg), PixelRect.Create(decoder.GetRowCount(), decoder.GetColumnCount(), decoder.GetDpiX(), decoder.GetDpiY()), tiffImg);
			elementCache[gUID] = entry;
		}
		return entry;
	}

	/// <summary>
	/// Does nothing in this class; because it is virtual, derived caches can add work to it.
	/// </summary>
	internal virtual void Finish()
	{
	}

	internal string GetIndexedName(string prefix)
	{
		string text = (string)indexedNames[prefix];
		if (text != null)
		{
			return text;
		}
		// The format string has no placeholder, so the counter is appended after it to keep each
		// new prefix's name distinct.
		string text2 = "_T1_C2";
		// Each new prefix takes the next counter value, starting at 0, so the first two prefixes
		// get "_T1_C20" and "_T1_C21". A repeated prefix returns its stored name and does not
		// advance the counter.
		int index = indexedNameCounter;
		indexedNameCounter = index + 1;
		text = string.Format("{0}{1}", text2, index);
		indexedNames[prefix] = text;
		return text;
	}

	internal System.Collections.Generic.IList<System.Tuple<TextNode, int>> ResolveIndices(IFontMetrics page, System.Collections.Generic.IList<TextNode> areas)
	{
		System.Collections.Generic.List<System.Tuple<TextNode, int>> list;
		ICodeTable codeTable = GetCodeTable(page);
		list = new System.Collections.Generic.List<System.Tuple<TextNode, int>>();
		foreach (TextNode area in areas)
		{
			// The weight is truncated to int. Negative results from Register are dropped, so the
			// returned list can be shorter than areas.
			int num = codeTable.Register((int)area.GetWeight(), area.BuildText());
			if (num >= 0)
			{
				list.Add(new System.Tuple<TextNode, int>(area, num));
			}
		}
		return list;
	}

	private byte[] TranscodeCached(byte[] img)
	{
		// Entries are keyed on the array instance itself, so only the same array instance hits
		// this cache.
		byte[] array = (byte[])transcodedCache[img];
		if (array == null)
		{
			array = ImageTranscoder.TranscodeOrOriginal(GetContext(), img);
			transcodedCache[img] = array;
		}
		return array;
	}

	private ICodeTable GetCodeTable(IFontMetrics item)
	{
		string imageKey = BuildKeyName(item);
		// A new table is created and added only when this lookup misses, so each key keeps its
		// first table.
		ICodeTable codeTable = (typeCache.ContainsKey(imageKey) ? typeCache[imageKey] : null);
		if (codeTable == null)
		{
			codeTable = item.CreateKerning(initMCIDs: false);
			typeCache.Add(imageKey, codeTable);
		}
		return codeTable;
	}

	private string BuildImageName(byte[] ms)
	{
		ImageFormat3 format = default(ImageFormat3);
		string text = default(string);
		using (IImageDecoder2 decoder = GetContext().CreateDecoder(ms))
		{
			format = decoder.GetHeader();
			// NextImageIndex increments before returning, so the first image gets number 1 and
			// each later image gets the next number.
			string obj = string.Format("$T1_{0}.{1}", NextImageIndex(), KindNames2.GetKindName(format));
			text = obj;
			return CombineWithBase(text);
		}
	}

	private string BuildKeyName(IFontMetrics item)
	{
		// Names are cached per font-file object, so a repeat call returns the stored name and adds
		// no key.
		string text = keyNames[item.GetFontFile()] as string;
		if (text != null)
		{
			return text;
		}
		byte[] array = new byte[16];
		DataHelpers.WriteInt32LittleEndian(ComputeStringHash(item.GetFontName()), array, 0);
		// The current key count makes each new GUID differ, even for fonts with equal names and
		// bounds. For example, the third distinct font writes 2 into bytes 4..7.
		DataHelpers.WriteInt32LittleEndian(keyNames.Count, array, 4);
		DataHelpers.WriteInt32LittleEndian((int)item.GetBounds(), array, 8);
		// Bytes 12..15 stay zero. The "N" format prints the GUID as 32 hex digits with no hyphens.
		System.Guid guid = new System.Guid(array);
		string arg = guid.ToString("N");
		text = CombineWithBase($"{arg}.{"$T1_debug.png"}");
		keyNames.Add(item.GetFontFile(), text);
		return text;
	}

	private string CombineWithBase(string name)
	{
		return PathHelper.CombinePaths(baseFolder, name);
	}

	private static int ComputeStringHash(string text)
	{
		// Walks the string four UTF-16 code units at a time and packs each pair into one int, so
		// two running hashes are each fed one int per chunk. Arithmetic wraps on overflow. An
		// empty string skips the loop, so the result depends only on the seeds.
		int num = 352654597;
		int num2 = num;
		int i = 0;
		for (int num3 = text.Length; num3 > 0; num3 -= 4)
		{
			int num4 = text[i];
			int num5 = 0;
			if (num3 > 1)
			{
				num5 = text[i + 1];
			}
			int num6 = 0;
			if (num3 > 2)
			{
				num6 = text[i + 2];
			}
			int num7 = 0;
			if (num3 > 3)
			{
				num7 = text[i + 3];
			}
			int num8 = num5;
			num8 <<= 16;
			num8 += num4;
			int num9 = num7;
			num9 <<= 16;
			num9 += num6;
			num = ((num << 5) + num + (num >> 27)) ^ num8;
			// With one or two characters left, only the first hash is updated. For "abc", num3 is
			// 3, so the second hash also takes 'c' with a zero high half.
			if (num3 <= 2)
			{
				break;
			}
			num2 = ((num2 << 5) + num2 + (num2 >> 27)) ^ num9;
			i += 4;
		}
		return num + num2 * 1566083941;
	}

	private int NextImageIndex()
	{
		imageCounter = imageCounter + 1;
		return imageCounter;
	}

	internal RecordMetadata2 GetMappings()
	{
		return mappings;
	}

	internal void SetMappings(RecordMetadata2 v)
	{
		mappings = v;
	}

	/// <summary>
	/// Returns the live cache, so changes a caller makes affect later GetCodeTable lookups.
	/// </summary>
	internal LookupTable3<ICodeTable> GetTypeCache()
	{
		return typeCache;
	}

	/// <summary>
	/// Returns the live table that GetOrCreateElement reads and fills.
	/// </summary>
	protected System.Collections.Hashtable GetElementCache()
	{
		return elementCache;
	}
}
