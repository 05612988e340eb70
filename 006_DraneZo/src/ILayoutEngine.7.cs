/*
 * Lays input out into lines, either freely or within a given SizeF.
 */
using System.Drawing;

interface ILayoutEngine
{
    LayoutLine[] Layout(LayoutInput input);

    LayoutLine[] LayoutWithinSize(LayoutInput input, SizeF size);
}
