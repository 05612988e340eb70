/*
 * A sized element built from an offset and a length. It holds a RangeTable4 source and a list of
 * ushort groups. Groups() returns the live list, so callers fill it in place.
 */
using System.Collections.Generic;

internal sealed class MeshPart : SizedElementBase
{
	private readonly List<List<ushort>> groups = new List<List<ushort>>();

	private RangeTable4 source;

	internal MeshPart(long offset, int length)
		: base(offset, length)
	{
	}

	internal RangeTable4 Source()
	{
		return source;
	}

	private void SetSource(RangeTable4 value)
	{
		source = value;
	}

	internal List<List<ushort>> Groups()
	{
		return groups;
	}

	internal override string GetKindName()
	{
		return StringDecoder2.GetString(1580480279);
	}
}
