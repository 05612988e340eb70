/*
 * Abstract visitor whose subclasses must implement Visit for a BDC operator.
 */
using DraneZo.Operators;

internal abstract class ContentOperatorBase
{
	internal abstract void Visit(BDC op);
}
