/*
 * COM-visible disposable paint contract adding a settable region path builder and tile-mode
 * layout.
 */
using System;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IDocumentState : IDisposable, IPaint
{
IPathBuilder4 GetRegion();
void SetRegion(IPathBuilder4 region);
TileMode GetLayout();
void SetLayout(TileMode layout);
}
