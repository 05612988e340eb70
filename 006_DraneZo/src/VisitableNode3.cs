using System;
using System.Diagnostics;

/// <summary>
/// Sealed serializable node that dispatches a visitor to its VisitComment overload.
/// </summary>
[Serializable]
internal sealed class VisitableNode3 : ElementBase5
{
	[DebuggerStepThrough]
	public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
	{
		visitor.VisitComment(this);
	}
}
