/*
 * Contract exposing a single untyped Function object through a read-only property.
 */
#pragma warning disable 1591
internal interface IFunctionHolder
{
	object Function { get; }
}
