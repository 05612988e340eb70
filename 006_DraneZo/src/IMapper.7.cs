/*
 * A single-method mapper that converts a MapSource to a MappedValue.
 */
using System;

internal interface IMapper
{
	MappedValue Convert(MapSource source);
}
