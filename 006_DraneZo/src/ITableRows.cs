/*
 * Returns a list of page providers and adds pages one at a time.
 */
using System.Collections.Generic;

internal interface ITableRows
{
    List<IPageProvider> GetPages();
    void AddPage(IPageProvider page);
}
