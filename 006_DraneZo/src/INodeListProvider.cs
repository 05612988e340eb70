/*
 * Appends ChildNode values, while GetItems returns a list of ISizedElement instead.
 */
using System.Collections.Generic;

internal interface INodeListProvider
{
	void Append(ChildNode node);

	List<ISizedElement> GetItems();
}
