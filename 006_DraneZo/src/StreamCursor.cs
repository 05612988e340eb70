/// <summary>
/// Cursor over the source's slices, starting at index 0, so Current is valid before MoveNext. With
/// capacity 3, MoveNext returns true twice, then false. Reset steps back one index.
/// </summary>
internal sealed class StreamCursor : NodeResolver
{
	private WrapperNode2 source;

	private int index;

	internal StreamCursor(WrapperNode2 source)
	{
		this.source = source;
	}

	internal override IPropertyList Current()
	{
		return source.Slice(index);
	}

	internal override bool MoveNext()
	{
		if (source.Capacity() == index + 1)
		{
			return false;
		}
		index++;
		return true;
	}

	internal override void Reset()
	{
		if (index > 0)
		{
			index--;
		}
	}
}
