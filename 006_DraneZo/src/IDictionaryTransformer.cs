/*
 * Converts a string-to-string dictionary into an mhi result.
 */
using System.Collections.Generic;

internal interface IDictionaryTransformer
{
	mhi Transform(Dictionary<string, string> values);
}
