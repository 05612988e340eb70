/*
 * An enumerable list of style-sheet markup with Set, Remove and a HasChanges check.
 */
using System.Collections.Generic;

internal interface IObservableList : IStyleSheetCollection2, IEnumerable<IMarkup>
{
    bool HasChanges();

    void Set(IMarkup item);

    void Remove(IMarkup item);
}
