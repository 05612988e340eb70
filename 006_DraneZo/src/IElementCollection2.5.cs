/*
 * Enumerable, string-keyed node dictionary that also gives its reference, element, filter, target
 * and loader, and reports resolved and bound state.
 */
using System.Collections;
using System.Collections.Generic;
internal interface IElementCollection2 : IPdfDictionary2, IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>, IEnumerable
{
    ITextNode GetReference();
    IDocumentNode GetElement();
    IFlagged GetFilter();
    IFlagged GetTarget();
    bool IsResolved();
    bool IsBound();
    ISampleSource GetLoader();
}
