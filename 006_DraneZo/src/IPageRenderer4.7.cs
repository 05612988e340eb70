/*
 * Page renderer contract to prepare a page, render it with options, and flush.
 */
using DraneZo;

internal interface IPageRenderer4
{
    void Render(Page page, uph options);

    void Prepare(Page page);

    void Flush();
}
