/*
 * Enumerable style sheet list extended with an emptiness test and adding and removing sheets.
 */
using System.Collections.Generic;

internal interface IStyleSheetList2 : IStyleSheetList, IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    bool IsEmpty();

    void Add(ICssStyleSheet styleSheet);

    void Remove(ICssStyleSheet styleSheet);
}
