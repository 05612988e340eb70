/*
 * Sets a resolve context and attaches an fgo target.
 */
using DraneZo;

internal interface IRenderTarget
{
    void SetContext(IResolveContext context);

    void Attach(fgo target);
}
