/*
 * Named-object collection, enumerable as string-keyed pairs, with accessors for fonts, images,
 * forms, colours and flags.
 */
using System.Collections.Generic;

internal interface IResourceDictionary : INamedObjectCollection, IDocumentObject, INodeBase, IEnumerable<KeyValuePair<string, IDocumentObject>>, global::System.Collections.IEnumerable
{
	jht Fonts();

	IMathKernel Images();

	IStyleList Forms();

	IPropertyCollection Colors();

	IFlagHolder Flags();
}
