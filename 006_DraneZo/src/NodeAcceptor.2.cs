/*
 * Double dispatch: Accept hands this node to the visitor, and the debugger steps over it.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class NodeAcceptor : cfx
{
	[DebuggerStepThrough]
	public override void Accept(abcy visitor)
	{
		visitor.__n999b1328fd5e879f54b39103(this);
	}
}
