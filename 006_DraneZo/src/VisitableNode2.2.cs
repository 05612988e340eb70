/*
 * Supports double dispatch for two visitor types by passing itself to the matching overload on
 * each visitor.
 */
using System;

[Serializable]
internal sealed class VisitableNode2 : CheckboxState
{
	public override void AcceptVisitor(ElementVisitor visitor)
	{
		visitor.__n07fd6747accfea32955d99f2(this);
	}

	public override void AcceptVisitor(PageRenderer5 visitor)
	{
		visitor.__n07fd6747accfea32955d99f2(this);
	}
}
