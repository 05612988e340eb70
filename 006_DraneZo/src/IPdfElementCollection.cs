/*
 * PDF dictionary node linked to related nodes. It exposes a first option set, a next entry map, a
 * previous and an owning collection, an item, its own and the root dictionary, an item list, and a
 * numeric parent.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPdfElementCollection : IEntryMap, IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, IEnumerable
    {
        IOptionSet GetFirst();

        IEntryMap GetNext();

        IPdfElementCollection GetPrevious();

        IPdfElementCollection GetOwner();

        IDocumentNode3 GetItem();

        IPdfDictionary GetDictionary();

        IPdfDictionary GetRootDictionary();

        /// <summary>
        /// Shares its name with IEnumerable's GetEnumerator but returns IItemList2.
        /// </summary>
        IItemList2 GetEnumerator();

        INumericValue GetParent();
    }
