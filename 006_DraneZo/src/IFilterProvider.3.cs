/*
 * Supplies a content filter and a selector that maps an object to a sequence of strings.
 */
using System;
using System.Collections.Generic;

internal interface IFilterProvider
{
	ContentFilter GetFilter();

	Func<object, IEnumerable<string>> GetTextSelector();
}
