/*
 * Token marking the end of input: it reports priority -1, builds a StreamEnd event and dispatches
 * itself to a visitor.
 */
using System.Runtime.CompilerServices;

internal sealed class EndOfStreamToken : TwoOperandNode
{
	[SpecialName]
	public override int GetPriority()
	{
		return -1;
	}

	[SpecialName]
	internal override EventKind Build()
	{
		return EventKind.StreamEnd;
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1579473237);
	}

	public override void Accept(IAcceptor acceptor)
	{
		acceptor.Visit(this);
	}
}
