/*
 * Abstract base with a single Render method that takes a dxj context.
 */
using DraneZo;

internal abstract class RenderBase
{
    public abstract void Render(dxj context);
}
