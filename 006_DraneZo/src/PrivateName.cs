/*
 * Expression node for a private identifier, built with SourceRoot.PrivateIdentifier as its kind
 * and a name set once in the constructor. Resolve yields null, and Accept dispatches to the
 * visitor's handler for this node.
 */
using System.Runtime.CompilerServices;

internal sealed class PrivateName : ForExpression
{
	private string name;

	public PrivateName(string value)
		: base(SourceRoot.PrivateIdentifier)
	{
		SetName(value);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetName()
	{
		return name;
	}

	private void SetName(string value)
	{
		name = value;
	}

	internal override Brush2 Resolve(ref Options.ForVisitor operation)
	{
		return null;
	}

	protected internal override object Accept(IGenericVisitor visitor)
	{
		return visitor.__ne936861872c1e48c30d2fd09(this);
	}
}
