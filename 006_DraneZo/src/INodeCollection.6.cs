/*
 * Named collection of document nodes, enumerable as string-keyed pairs, with accessors for first,
 * last, next, previous, current and root, an owner list, and named items.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeCollection : IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, IEnumerable
{
    IPdfDictionary GetFirst();

    IPdfDictionary GetLast();

    IPdfDictionary GetNext();

    IPdfDictionary GetPrevious();

    IPdfDictionary GetCurrent();

    IPdfDictionary GetRoot2();

    IItemList2 GetOwner();

    zns<string, ejd> GetNamedItems();

    INamedText GetItem(IGraphicsContext context);

    INamedText GetItem(IPageImageSource source);

    INamedText GetItem(gkc key);

    /// <summary>
    /// The TryGetItem pair mirrors the first two GetItem overloads, returning a bool and handing
    /// the item out through an out parameter.
    /// </summary>
    bool TryGetItem(IGraphicsContext context, out INamedText item);

    bool TryGetItem(IPageImageSource source, out INamedText item);
}
