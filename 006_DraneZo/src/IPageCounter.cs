/*
 * Disposable element with a settable page count and a settable current page.
 */
using System;

internal interface IPageCounter : IProxyLink, ISceneElement, IDisposable, IElementSource
{
    int GetPageCount();
    void SetPageCount(int count);
    int GetCurrentPage();
    void SetCurrentPage(int page);
}
