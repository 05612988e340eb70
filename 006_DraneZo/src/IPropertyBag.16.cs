/*
 * Enumerable map from string keys to document elements, also exposing its named map, dictionary
 * list and data source.
 */
using System.Collections.Generic;

internal interface IPropertyBag : IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, System.Collections.IEnumerable
{
	INamedItem GetMap();

	IDictionaryNode GetList();

	IDataBag GetSource();
}
