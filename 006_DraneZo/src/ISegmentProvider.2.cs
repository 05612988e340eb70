/*
 * Creates and builds OptionBase layouts, the second from nested ErrorRaiser maps and width flags,
 * reports completion, and merges an ErrorRaiser pair.
 */
using System.Collections.Generic;

internal interface ISegmentProvider
{
	OptionBase CreateLayout(bool nullable);

	bool IsComplete();

	OptionBase BuildLayout(drd<int, Dictionary<int, List<ErrorRaiser>>> mins, Dictionary<int, ErrorRaiser> characteristics, bool width, bool variableWidth);

	void Merge(ErrorRaiser parent, ErrorRaiser child);
}
