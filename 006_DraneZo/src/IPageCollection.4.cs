/*
 * Extends element, XML node and cell collections with a root getter and setter, an item array, a
 * name setter, and enumeration over child element collections.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPageCollection : IElementCollection, IXmlNodeAccessor, ICellCollection, IEnumerable<IElementCollection>, IEnumerable
{
    aawl GetRoot();

    void SetRoot(aawl root);

    aac[] GetItems();

    void SetName(string name);
}
