/*
 * Contract evaluating a value expression into a resolved value.
 */
#pragma warning disable 1591
internal interface IValueResolver2
{
	ResolvedValue ResolveValue(ValueExpression expression);
}
