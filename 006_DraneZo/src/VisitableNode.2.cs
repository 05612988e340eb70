/*
 * Serializable node that accepts a visitor by passing itself to Visit.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class VisitableNode : VisitableBase
{
	[DebuggerStepThrough]
	public override void Accept(ISyntaxVisitor visitor)
	{
		visitor.Visit(this);
	}
}
