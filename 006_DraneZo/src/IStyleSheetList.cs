/*
 * Style sheet list enumerable as IStyleSheet, indexed by name, exposing vgc entries and accepting
 * text added first.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IStyleSheetList : IStyleSheet, IXmlNodeHandler, IChildList, System.Collections.Generic.IEnumerable<IStyleSheet>, System.Collections.IEnumerable {
    [IndexerName("Item")]
    IStyleSheet this[string name] {
        get;
    }
    vgc[] GetEntries();
    void AddFirst(string text);
}
