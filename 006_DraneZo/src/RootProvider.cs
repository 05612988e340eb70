/*
 * Creates the renderer as a ContainerNode3 over the first bavg element.
 */
using System.Drawing.Drawing2D;

internal sealed class RootProvider : FloatArgumentTypeProvider
{
    protected override PathPoint CreateRenderer()
    {
        return new ContainerNode3(bavg[0]);
    }
}
