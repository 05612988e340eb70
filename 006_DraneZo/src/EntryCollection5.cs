/*
 * Exposes an owning glyph range table and a list of ushort buffers, with a count and an array
 * copy, under a fixed name.
 */
using System.Collections.Generic;
using System.Linq;
internal sealed class EntryCollection5 : NamedEntry2
{
	private GlyphRangeTable owner;

	private List<UShortBuffer> items;

	public GlyphRangeTable GetOwner()
	{
		return owner;
	}

	public int GetCount()
	{
		return items.Count;
	}

	public UShortBuffer[] ToArray()
	{
		return items.ToArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetName()
	{
		return "AnnotationsRequest";
	}
}
