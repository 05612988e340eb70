/*
 * Visits a Page together with a tbq argument.
 */
using DraneZo;

internal interface IPdfPageVisitor
{
    void Visit(Page p0, tbq p1);
}
