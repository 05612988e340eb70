/*
 * Holds a list of content providers and adds to it one element at a time.
 */
using System.Collections.Generic;

internal interface IChildListHolder
{
	List<IContentProvider2> GetElements();

	void AddElement(IContentProvider2 element);
}
