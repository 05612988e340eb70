/*
 * Contract that measures from a color, render context and size into an ISessionScope, and reports
 * a size through TryGetSize.
 */
using System.Drawing;

internal interface ITextMeasurer
{
    ISessionScope Measure(Color color, IRenderContext2 context, float size);
    bool TryGetSize(out SizeF size);
}
