/*
 * Placeholder node that always reports it is at its end, resolves every name to 0 and ignores the
 * graphics state it is given.
 */
using System.Runtime.CompilerServices;

internal sealed class NullNode : NodeVisitorBase2
{
	[SpecialName]
	public override bool IsAtEnd()
	{
		return true;
	}

	[SpecialName]
	public override string GetDescription()
	{
		return StringTable3.fnyf(-1479913502);
	}

	public override int ResolveId(string name)
	{
		return 0;
	}

	/// <summary>
	/// Leaves the state unchanged.
	/// </summary>
	public override void __n7441fedae9232b395d48ac29(IGraphicsState4 state)
	{
	}

	public override string ToString()
	{
		return StringTable3.fnyf(-1479913502);
	}
}
