/*
 * Disposable style renderer with Begin and End calls, where Begin can name a pseudo-element kind.
 */
using System;

internal interface IStyleRenderer : IResourceScope, IDisposable
{
    void Render(CssStyleDeclaration declaration);
    ICssStyleDeclaration GetStyle();
    void Begin();
    void Begin(PseudoElementKind kind);
    void End();
}
