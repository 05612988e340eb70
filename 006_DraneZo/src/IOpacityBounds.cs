/*
 * COM-visible, disposable resource with a rectangle for its bounds and a float opacity, both
 * readable and settable.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IOpacityBounds : IStyleBuffer, IStateHolder2, ITypedResource, IDisposable
{
    RectangleF GetBounds();

    void SetBounds(RectangleF bounds);

    float GetOpacity();

    void SetOpacity(float opacity);
}
