/*
 * Maps a string-to-string dictionary into a MappedValues result.
 */
using System.Collections.Generic;

internal interface IDictionaryMapper
{
	MappedValues MapValues(Dictionary<string, string> values);
}
