/*
 * Renders one DraneZo.Page into a ctl rect.
 */
using Microsoft.Win32.SafeHandles;

#pragma warning disable
internal interface IPageRenderer3
{
    void RenderPage(DraneZo.Page page, ctl rect);
}
