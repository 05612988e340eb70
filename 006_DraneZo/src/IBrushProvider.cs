/*
 * Disposable typed resource with shader support that builds a System.Drawing Brush and carries a
 * settable IMatrix2D transform.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable
// ReSharper disable All
internal interface IBrushProvider: IShaderSupport, ITypedResource, System.IDisposable
{
    IMatrix2D TransformMatrix {
        get;
        set;
    }
    System.Drawing.Brush CreateBrush();
}
