/*
 * Exposes page providers as a List and accepts new ones through AddPage.
 */
using System.Collections.Generic;

internal interface IPageList
{
    List<IPageProvider> GetPages();
    void AddPage(IPageProvider page);
}
