/*
 * Holds a name and an index under a tagged parent, passing null as the base's first argument.
 * Clone always throws NotSupportedException, and CopyFrom copies nothing.
 */
using System;
internal sealed partial class NamedOffset : TaggedBase
{
	internal NamedOffset(string name, int index, TaggedParent parent)
		: base(null, parent)
	{
		this.name = name;
		this.index = index;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal string GetName()
	{
		return name;
	}

	internal override ElementBase Clone(bool deep, ShapeParent parent, ElementBase target, int position = -1)
	{
		throw new NotSupportedException(ResourceStrings.GetString(1536425003));
	}

	internal override void CopyFrom(ShapeCopyable source)
	{
	}
}
