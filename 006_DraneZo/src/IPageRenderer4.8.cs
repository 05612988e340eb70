/*
 * Prepares a page, renders it with options, and offers a separate Flush call.
 */
using DraneZo;

internal interface IPageRenderer4
{
    void Render(Page page, IRenderOptions options);
    void Prepare(Page page);
    void Flush();
}
