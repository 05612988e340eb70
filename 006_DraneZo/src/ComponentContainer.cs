/*
 * Holds three lists of GlyphRangeTable and one list of IndexPair2 for a named entry at a given
 * offset and length. Subclasses see the lists as protected fields and can fill them; the public
 * methods only read them.
 */
using System.Collections.Generic;

internal class ComponentContainer : NamedEntry2
{
	protected List<GlyphRangeTable> PrimaryItems = new List<GlyphRangeTable>();

	protected List<GlyphRangeTable> SecondaryItems = new List<GlyphRangeTable>();

	protected List<GlyphRangeTable> TertiaryItems = new List<GlyphRangeTable>();

	protected List<IndexPair2> Elements = new List<IndexPair2>();

	internal ComponentContainer(long offset, int length)
		: base(offset, length)
	{
	}

	/// <summary>
	/// These getters return the stored list objects themselves, so a caller that adds or removes
	/// items changes this container.
	/// </summary>
	public List<GlyphRangeTable> GetPrimaryItems()
	{
		return PrimaryItems;
	}

	public List<GlyphRangeTable> GetSecondaryItems()
	{
		return SecondaryItems;
	}

	public List<GlyphRangeTable> GetTertiaryItems()
	{
		return TertiaryItems;
	}

	public int GetElementCount()
	{
		return Elements.Count;
	}

	public IndexPair2 GetElement(int elementIndex)
	{
		return Elements[elementIndex];
	}

	/// <summary>
	/// List.ToArray makes a new array, so resizing it leaves Elements alone, but the elements
	/// inside are the same objects.
	/// </summary>
	public IndexPair2[] ToElementArray()
	{
		return Elements.ToArray();
	}

	internal override string GetName()
	{
		return StringDecoder2.GetString(1580479316);
	}
}
