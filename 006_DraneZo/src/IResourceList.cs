/*
 * Adds Definition entries and exposes a list of IScalable2 items.
 */
using System.Collections.Generic;
internal interface IResourceList
{
void Add(Definition definition);
System.Collections.Generic.List<IScalable2> GetItems();
}
