/*
 * Supplies khj resources and a function mapping an object to a sequence of strings.
 */
using System;
using System.Collections.Generic;

internal interface IResourceProvider3
{
	khj GetResources();

	Func<object, IEnumerable<string>> GetChildLookup();
}
