/*
 * Keeps one font and one GlyphEncoder per Author() name, and GetResources rebuilds its list only
 * after AddResource marks it dirty. Encoders are found by name, by which font encodes a glyph, or
 * copied from another registry.
 */
using System.Collections.Generic;

internal sealed class FontResourceRegistry
{
	private IFontHost owner;

	private Dictionary<string, OpenTypeFont> fontsByName = new Dictionary<string, OpenTypeFont>();

	private Dictionary<string, GlyphEncoder> encodersByName = new Dictionary<string, GlyphEncoder>();

	private List<OpenTypeFont> resourceList = new List<OpenTypeFont>();

	private bool dirty;

	public FontResourceRegistry(IFontHost a)
	{
		owner = a;
	}

	public FontResourceRegistry(IFontHost a, OpenTypeFont b)
	{
		owner = a;
		AddResource(b);
	}

	public void AddResource(OpenTypeFont a)
	{
		// An encoder is created only the first time a name is seen, so replacing a font under the
		// same name keeps the encoder built from the earlier font.
		if (!encodersByName.ContainsKey(a.Author()))
		{
			encodersByName[a.Author()] = new GlyphEncoder(a);
		}
		fontsByName[a.Author()] = a;
		dirty = true;
	}

	public IFontHost GetOwner()
	{
		return owner;
	}

	public List<OpenTypeFont> GetResources()
	{
		if (dirty)
		{
			resourceList = new List<OpenTypeFont>(fontsByName.Count);
			foreach (KeyValuePair<string, OpenTypeFont> item in fontsByName)
			{
				resourceList.Add(item.Value);
			}
			dirty = false;
		}
		return resourceList;
	}

	public GlyphEncoder FindWrapper(string a)
	{
		GlyphEncoder result = null;
		encodersByName.TryGetValue(a, out result);
		if (result == null)
		{
			foreach (KeyValuePair<string, OpenTypeFont> item in fontsByName)
			{
				if (item.Value.Author() == a && encodersByName.TryGetValue(item.Key, out result))
				{
					return result;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the first font whose code map sends glyph a to b; otherwise the first whose map
	/// merely contains a, or null.
	/// </summary>
	public OpenTypeFont FindResourceByUsage(GlyphInfo a, char b)
	{
		OpenTypeFont result = null;
		foreach (KeyValuePair<string, GlyphEncoder> item in encodersByName)
		{
			if (item.Value == null)
			{
				continue;
			}
			Dictionary<GlyphInfo, int> dictionary = item.Value.GetCodeMap();
			if (!dictionary.ContainsKey(a))
			{
				continue;
			}
			if (dictionary[a] == b)
			{
				return fontsByName[item.Key];
			}
			if (result == null)
			{
				result = fontsByName[item.Key];
			}
		}
		return result;
	}

	/// <summary>
	/// Only names already present here are updated, and the copied encoder may be null when the
	/// other registry lacks it.
	/// </summary>
	public bool MergeWrapper(FontResourceRegistry a, string b)
	{
		if (!fontsByName.ContainsKey(b))
		{
			return false;
		}
		encodersByName[b] = a.FindWrapper(b);
		return true;
	}
}
