/*
 * Receives DraneZo Page objects one at a time.
 */
using DraneZo;

internal interface IPageSink
{
    void AcceptPage(Page p0);
}
