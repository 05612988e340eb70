/*
 * Visitor with a single hook for BDC marked-content operators.
 */
using DraneZo.Operators;

internal abstract class OperatorVisitor
{
	internal abstract void VisitMarkedContent(BDC op);
}
