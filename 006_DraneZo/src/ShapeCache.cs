/*
 * Keeps one lazily created, process-wide dictionary from ElementBase8 keys to Operand values,
 * reached through GetInstance.
 */
using System.Collections.Generic;

internal sealed class ShapeCache
{
	private static ShapeCache instance;

	private Dictionary<ElementBase8, Operand> cache = new Dictionary<ElementBase8, Operand>();

	private ShapeCache()
	{
	}

	internal static ShapeCache GetInstance()
	{
		if (ShapeCache.instance == null)
		{
			ShapeCache.instance = new ShapeCache();
		}
		return ShapeCache.instance;
	}

	internal Dictionary<ElementBase8, Operand> GetCache()
	{
		return this.cache;
	}

	/// <summary>
	/// Clears the entries and drops the instance, so the next GetInstance call builds a fresh,
	/// empty cache.
	/// </summary>
	internal void Reset()
	{
		this.cache.Clear();
		ShapeCache.instance = null;
	}
}
