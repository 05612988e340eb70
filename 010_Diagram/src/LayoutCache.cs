/*
 * Keeps one LayoutCache per integer key in a static Hashtable shared by every caller and guarded
 * by a lock. The first request builds it from model.gmu(key), or from model[0] when that is null,
 * storing VariantSets() and Revision().
 */
using System.Collections;

internal sealed class LayoutCache
{
	private static Hashtable cache = new Hashtable();

	private ItemCollection8 data;

	private int index;

	private LayoutCache(ThemeModel theme)
	{
		data = theme.VariantSets();
		index = theme.Revision();
	}

	public static LayoutCache GetOrCreate(int intValue, DiagramModel model)
	{
		lock (cache)
		{
			if (!cache.ContainsKey(intValue))
			{
				ThemeModel theme = model.gmu(intValue);
				if (theme == null)
				{
					theme = model[0];
				}
				cache.Add(intValue, new LayoutCache(theme));
			}
			return (LayoutCache)cache[intValue];
		}
	}

	public ItemCollection8 GetData()
	{
		return data;
	}

	public int GetIndex()
	{
		return index;
	}
}
