/*
 * Abstract converter that reports its target type and turns one token reference into an element
 * array.
 */
using System;

internal abstract class ConverterBase3
{
	public abstract Type GetTargetType();
	public abstract ReadOnlyArray<ElementBase> Convert(ContentWriter4.TokenRef token);
}
