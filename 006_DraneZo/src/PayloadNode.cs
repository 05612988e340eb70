/*
 * Serializable element holding one TypeNode, set by constructor or setter, that dispatches to
 * VisitParameter when a visitor visits it.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class PayloadNode : ElementBase5
{
	private TypeNode payload;

	public PayloadNode(TypeNode value)
	{
		SetPayload(value);
	}

	public TypeNode GetPayload()
	{
		return payload;
	}

	public void SetPayload(TypeNode value)
	{
		payload = value;
	}

	[DebuggerStepThrough]
	public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
	{
		visitor.VisitParameter(this);
	}
}
