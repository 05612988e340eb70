/*
 * Page factory that selects elements by attribute keys and reads named values of a constrained
 * type.
 */
using System.Collections.Generic;

internal interface IQueryProvider : IPageFactory
{
	List<IElement> SelectNodes(List<AttributeKey> keys);

	TValue GetValue<TValue>(string name) where TValue : izu;
}
