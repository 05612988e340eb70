/*
 * Single Write call taking a Page, an OperatorCollection and Resources.
 */
using DraneZo;

internal interface IPageOperatorWriter
{
    void Write(Page p0, OperatorCollection p1, Resources p2);
}
