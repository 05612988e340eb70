/*
 * Enumerable dictionary of named IPdfElement entries that also gives entries, pages and a xar
 * value set.
 */
using System.Collections.Generic;
internal interface IDictionaryNode : IDataDictionary, IPdfElement, IDrawableNode, IEnumerable<KeyValuePair<string, IPdfElement>>, System.Collections.IEnumerable {
    ITextNode GetEntries();
    IPageCollection2 GetPages();
    xar GetValues2();
}
