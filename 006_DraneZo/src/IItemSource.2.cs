/*
 * Enumerates the document sessions held by the implementer.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemSource
{
    System.Collections.Generic.IEnumerable<IDocumentSession2> GetItems();
}
