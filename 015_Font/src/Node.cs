/*
 * Stores a descriptor tagged 1 that links a parent key, a label, two key arrays and a target key
 * under a flag byte. The class only keeps these values, and callers give them meaning.
 */
using System.Runtime.CompilerServices;

internal sealed class Node : TypeDescriptor
{
	private byte flags;

	private MethodKey parent;

	private string label;

	private MethodKey[] children;

	private MethodKey[] extras;

	private MethodKey target;

	public byte GetFlags()
	{
		return flags;
	}

	public void SetFlags(byte value)
	{
		flags = value;
	}

	/// <summary>
	/// Tests the flag with mask 2, and the next method tests mask 1; other bits are not examined
	/// here.
	/// </summary>
	public bool IsBitTwoSet()
	{
		return (GetFlags() & 2) != 0;
	}

	public bool IsBitOneSet()
	{
		return (GetFlags() & 1) != 0;
	}

	public MethodKey GetParent()
	{
		return parent;
	}

	public void SetParent(MethodKey value)
	{
		parent = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public MethodKey[] GetChildren()
	{
		return children;
	}

	public void SetChildren(MethodKey[] value)
	{
		children = value;
	}

	public MethodKey[] GetExtras()
	{
		return extras;
	}

	public void SetExtras(MethodKey[] value)
	{
		extras = value;
	}

	public MethodKey GetTarget()
	{
		return target;
	}

	public void SetTarget(MethodKey value)
	{
		target = value;
	}

	[SpecialName]
	public override byte Tag()
	{
		// Tag 1 tells this descriptor apart from Span, whose tag is 0.
		return 1;
	}
}
