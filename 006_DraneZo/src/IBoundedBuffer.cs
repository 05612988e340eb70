/*
 * COM-visible interface that extends IBufferSet and adds a RectangleF bounds pair and a float
 * padding pair. Through IBufferSet it also inherits IDisposable, so implementers must provide
 * Dispose.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IBoundedBuffer : IBufferSet, IRenderable, IMatrixBase, System.IDisposable
{
    System.Drawing.RectangleF GetBounds();

    void SetBounds(System.Drawing.RectangleF bounds);

    float GetPadding();

    void SetPadding(float padding);
}
