/*
 * A single-method converter that maps a ConvertSource to a ConvertedValue.
 */
using System;

internal interface IConverter3
{
	ConvertedValue Convert(ConvertSource source);
}
