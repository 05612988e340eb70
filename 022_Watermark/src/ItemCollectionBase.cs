/*
 * Sealed layout processor that holds a list of CollectionItem and a read-only flag.
 */
using System.Collections.Generic;

internal sealed class ItemCollectionBase : WordLayoutProcessor
{
    private readonly bool isReadOnly;

    private List<CollectionItem> items;
}
