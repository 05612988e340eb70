/*
 * Supplies an enumerable sequence of IDocumentState3 elements.
 */
using System.Collections.Generic;

interface IElementSource
{
    IEnumerable<IDocumentState3> GetElements();
}
