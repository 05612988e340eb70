/*
 * Holds images for one category and identifier, keyed by arbitrary objects, with an owner set
 * after construction. GetImages hands out the live dictionary, so callers add entries to it
 * directly. GetImage reads the entry keyed by the Image type name and throws KeyNotFoundException
 * if none was stored.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ImageCacheEntry
{
	public static object ImageTypeName = typeof(Image).ToString();

	public static object defaultKey = StringTable5.Lookup(-843596013);

	private string category;

	private string identifier;

	private CacheOwner owner;

	private Dictionary<object, Image> images = new Dictionary<object, Image>();

	public ImageCacheEntry(string category, string identifier)
	{
		this.category = category;
		this.identifier = identifier;
	}

	public string GetCategory()
	{
		return category;
	}

	public string GetIdentifier()
	{
		return identifier;
	}

	public CacheOwner GetOwner()
	{
		return owner;
	}

	public void SetOwner(CacheOwner a)
	{
		owner = a;
	}

	public Dictionary<object, Image> GetImages()
	{
		return images;
	}

	public Image GetImage()
	{
		return images[ImageTypeName];
	}

	public override string ToString()
	{
		string text = category;
		string text2 = StringTable5.Lookup(-845040785);
		return text + text2 + identifier + StringTable5.Lookup(-844758521);
	}
}
