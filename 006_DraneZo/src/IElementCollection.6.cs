/*
 * Style-sheet collection that is also an XML cursor and item collection, enumerable as
 * IStyleSheet, with named lookup and removal.
 */
using System.Collections.Generic;

internal interface IElementCollection : IStyleSheet, IXmlCursor, IItemCollection2, IEnumerable<IStyleSheet>, System.Collections.IEnumerable {
    /// <summary>
    /// Looks up a style sheet by name; other .NET languages see this indexer as Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IStyleSheet this[string name] {
        get;
    }
    MediaList[] GetElements();
    void RemoveByName(string name);
}
