/*
 * Converts a string-to-string attribute dictionary into a single rkt result.
 */
using System.Collections.Generic;

internal interface IAttributeMapper
{
	rkt MapAttributes(Dictionary<string, string> attributes);
}
