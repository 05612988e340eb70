/*
 * Declares a single Draw method that takes a page, an operator collection and resources.
 */
using DraneZo;

internal interface Graphics2
{
    void Draw(Page p0, OperatorCollection p1, Resources p2);
}
