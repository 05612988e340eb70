/*
 * Caches what a document produces under basePath. Byte arrays are normalized and compiled once per
 * hash. Each font source gets one derived key, and each key gets one CharacterMap4. Plain names
 * get stable numbered replacements. GetCompiledResource runs data through GetNormalizedData and
 * CompileContext.ComputeHash before it checks the resources map. GetKey serves both ComputeKey and
 * GetCharacterMap, so a font's key and its character map stay paired. Every generated name and key
 * passes through ApplyPrefix, which combines it with basePath, and no method here removes cache
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal abstract class ContentCacheBase
{
	/// <summary>
	/// Counts the GetUniqueName calls that miss the cache, so the first new name is formatted with
	/// 0.
	/// </summary>
	private int nameCounter;

	/// <summary>
	/// Feeds NextId, which increments before it returns, so the first generated resource name uses
	/// 1.
	/// </summary>
	private int idCounter;

	private readonly string basePath;

	/// <summary>
	/// Shared scratch buffer for RemoveBidiOverrides, which clears it at the start of each call.
	/// </summary>
	private readonly StringBuilder builder = new StringBuilder();

	/// <summary>
	/// Keyed by the int from CompileContext.ComputeHash, so two inputs with the same hash share one
	/// CompiledResource.
	/// </summary>
	private readonly Dictionary<int, CompiledResource> resources = new Dictionary<int, CompiledResource>();

	private readonly Dictionary<byte[], byte[]> normalizedData = new Dictionary<byte[], byte[]>();

	private readonly OrderedMap2<CharacterMap4> characterMaps = new OrderedMap2<CharacterMap4>();

	/// <summary>
	/// Keyed by font source only, so a font's name and size count only for the first font seen with
	/// that source.
	/// </summary>
	private readonly Dictionary<StreamSource, string> keys = new Dictionary<StreamSource, string>();

	private readonly Dictionary<string, string> uniqueNames = new Dictionary<string, string>();

	private DocumentInfo3 options = new DocumentInfo3();

	private List<ResourceHandle> entries = new List<ResourceHandle>();

	protected ContentCacheBase(string basePath)
	{
		this.basePath = basePath;
	}

	internal virtual string ComputeKey(FontData2 font)
	{
		return GetKey(font);
	}

	/// <summary>
	/// On a miss with an enabled context, the normalized data is first drawn to a canvas and the
	/// processed canvas output replaces it. The stored name, info and bytes then describe the
	/// processed bytes, while the cache key still comes from the data before the canvas step.
	/// </summary>
	internal virtual CompiledResource GetCompiledResource(byte[] data, CompileContext context)
	{
		data = GetNormalizedData(data);
		int key = CompileContext.ComputeHash(data, context);
		CompiledResource value = null;
		if (!resources.TryGetValue(key, out value))
		{
			if (context != null && context.IsEnabled())
			{
				using (RasterCanvas canvas = context.CreateCanvas(data))
				{
					data = BytesHasher.Process(canvas);
				}
			}
			value = new CompiledResource(CreateName(data), ImageCodec.ReadInfo(data), data);
			resources[key] = value;
		}
		return value;
	}

	[ElementTag(true)]
	internal virtual void Initialize()
	{
	}

	/// <summary>
	/// Example: the first call with "a" formats 0 and then "b" formats 1. Calling with "a" again
	/// returns the cached first result and leaves the counter alone.
	/// </summary>
	internal string GetUniqueName(string name)
	{
		if (uniqueNames.TryGetValue(name, out var value))
		{
			return value;
		}
		string format = StringTable5.Lookup(-845079506);
		int current = nameCounter;
		nameCounter = current + 1;
		value = string.Format(format, current);
		uniqueNames[name] = value;
		return value;
	}

	internal string RemoveBidiOverrides(FontData2 font, string text, out List<int> unsupportedCharIndexes)
	{
		CharacterMap4 characterMap = GetCharacterMap(font);
		unsupportedCharIndexes = new List<int>();
		builder.Length = 0;
		for (int i = 0; i < text.Length; i++)
		{
			if (characterMap.GetGlyphIndex(text[i]) >= 0 && (text[i] < '\u202A' || text[i] > '\u202E'))
			{
				builder.Append(text[i]);
			}
			else
			{
				unsupportedCharIndexes.Add(i);
			}
		}
		return builder.ToString();
	}

	internal void AddEntry(ResourceRef2 resource, string name)
	{
		entries.Add(new ResourceHandle(resource, name));
	}

	/// <summary>
	/// Keyed on the array instance, not its contents.
	/// </summary>
	private byte[] GetNormalizedData(byte[] data)
	{
		byte[] array = null;
		if (!normalizedData.TryGetValue(data, out array))
		{
			array = BytesHasher.Process(data);
			normalizedData[data] = array;
		}
		return array;
	}

	/// <summary>
	/// Maps are stored under the same key ComputeKey returns, in the collection that GetSources
	/// exposes.
	/// </summary>
	private CharacterMap4 GetCharacterMap(FontData2 font)
	{
		string key = GetKey(font);
		CharacterMap4 value = null;
		if (!characterMaps.TryGetValue(key, out value))
		{
			value = new CharacterMap4(font, false);
			characterMaps[key] = value;
		}
		return value;
	}

	/// <summary>
	/// Fills a looked-up format with the next id and the extension for the format detected in the
	/// data.
	/// </summary>
	private string CreateName(byte[] data)
	{
		ImageKind kind = ImageCodec.DetectFormat(data);
		string name = string.Format(StringTable5.Lookup(-845079493), NextId(), ImageCodec.GetExtension(kind));
		return ApplyPrefix(name);
	}

	/// <summary>
	/// Builds a 16-byte array with the name hash at offset 0, the size cast to int at 4 and the
	/// source's hash value at 8. The Guid made from these bytes is formatted, wrapped into a
	/// prefixed name and cached by source.
	/// </summary>
	private string GetKey(FontData2 font)
	{
		if (!keys.TryGetValue(font.GetSource(), out var value))
		{
			byte[] array = new byte[16];
			StreamCopier.WriteBytes(ComputeStringHash(font.GetName()), array, 0);
			StreamCopier.WriteBytes((int)font.GetSize(), array, 4);
			StreamCopier.WriteBytes(font.GetSource().GetHashValue(), array, 8);
			Guid guid = new Guid(array);
			string text = guid.ToString(StringTable5.Lookup(-844728932));
			value = ApplyPrefix(string.Format(StringTable5.Lookup(-844903623), text, StringTable5.Lookup(-845079352)));
			keys.Add(font.GetSource(), value);
		}
		return value;
	}

	private string ApplyPrefix(string name)
	{
		return PathUtil2.Combine(basePath, name);
	}

	/// <summary>
	/// Hashes four chars per round: chars 0 and 1 pack into one int that is mixed into num, and
	/// chars 2 and 3 pack into another that is mixed into num2. A missing char counts as 0, and a
	/// round with two or fewer chars left stops after updating num. Example: "ab" mixes
	/// 98&lt;&lt;16 plus 97 (6422625) into num and leaves num2 at the seed. An empty string skips
	/// the loop and combines the two seeds.
	/// </summary>
	private static int ComputeStringHash(string text)
	{
		int num = 352654597;
		int num2 = num;
		int num3 = 0;
		for (int num4 = text.Length; num4 > 0; num4 -= 4)
		{
			int num5 = text[num3];
			int num6 = 0;
			if (num4 > 1)
			{
				num6 = text[num3 + 1];
			}
			int num7 = 0;
			if (num4 > 2)
			{
				num7 = text[num3 + 2];
			}
			int num8 = 0;
			if (num4 > 3)
			{
				num8 = text[num3 + 3];
			}
			int num9 = num6;
			num9 <<= 16;
			num9 += num5;
			int num10 = num8;
			num10 <<= 16;
			num10 += num7;
			num = (num << 5) + num + (num >> 27) ^ num9;
			if (num4 <= 2)
			{
				break;
			}
			num2 = (num2 << 5) + num2 + (num2 >> 27) ^ num10;
			num3 += 4;
		}
		return num + num2 * 1566083941;
	}

	private int NextId()
	{
		int result = idCounter + 1;
		idCounter = result;
		return result;
	}

	internal DocumentInfo3 GetOptions()
	{
		return options;
	}

	internal void SetOptions(DocumentInfo3 value)
	{
		options = value;
	}

	internal OrderedMap2<CharacterMap4> GetSources()
	{
		return characterMaps;
	}

	internal IList<ResourceHandle> GetEntries()
	{
		return entries;
	}

	/// <summary>
	/// Exposes the live resources map to subclasses, so changes there affect later
	/// GetCompiledResource hits.
	/// </summary>
	protected Dictionary<int, CompiledResource> GetEntryCache()
	{
		return resources;
	}
}
