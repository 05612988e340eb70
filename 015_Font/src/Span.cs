/*
 * Describes a region as an integer offset and size, with tag 0 to tell it apart from Node, whose
 * tag is 1.
 */
using System.Runtime.CompilerServices;

internal sealed class Span : TypeDescriptor
{
	private int offset;

	private int size;

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int value)
	{
		offset = value;
	}

	public int GetSize()
	{
		return size;
	}

	public void SetSize(int value)
	{
		size = value;
	}

	[SpecialName]
	public override byte Tag()
	{
		return 0;
	}
}
