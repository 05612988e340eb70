/*
 * Named-object collection, enumerable as string-keyed document objects, that exposes typed
 * resource groups such as fonts, images, patterns and shadings.
 */
using System.Collections.Generic;

internal interface IPageResources : INamedObjectCollection, IDocumentObject, INodeBase, IEnumerable<KeyValuePair<string, IDocumentObject>>, global::System.Collections.IEnumerable
{
	ITextBlock Encoding();

	mbx Fonts();

	INumericValue Images();

	zml XObjects();

	sni Colors();

	okz Patterns();

	INumericValue Shadings();

	IFlagHolder Flags();
}
