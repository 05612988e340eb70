/*
 * Double dispatch: Process hands this object to the visitor's Visit.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class VisitorAcceptor : ItemBase3
{
	[DebuggerStepThrough]
	public override void Process(IVisitor8 visitor)
	{
		visitor.Visit(this);
	}
}
