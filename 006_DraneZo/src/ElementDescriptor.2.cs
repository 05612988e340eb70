/*
 * Describes an element that renders as a close-path segment and requires no other types.
 */
using System;
using System.Collections.Generic;

internal sealed class ElementDescriptor : TypeListBase
{
	protected override PathPoint CreateRenderer()
	{
		return new SvgPathSegClosePath();
	}

	protected override List<Type> GetRequiredTypes()
	{
		// Returns a new empty list on each call.
		return new List<Type>();
	}
}
