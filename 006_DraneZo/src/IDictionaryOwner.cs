/*
 * Exposes settings keyed and ordered by string, plus their owning ConfigOwner.
 */
using DraneZo;
using System.Collections.Generic;


#pragma warning disable 1591

internal interface IDictionaryOwner
{
	SortedDictionary<string, Configuration2.Setting> GetEntries();
	ConfigOwner GetOwner();
}

#pragma warning restore 1591
