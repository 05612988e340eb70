/*
 * Adds a settable transform matrix and a factory for System.Drawing brushes to shader support, a
 * point and disposal.
 */
using System;
using System.Drawing;

internal interface IBrushSource : IShaderSupport, Point2, IDisposable
{
    IMatrixTransform TransformMatrix { get; set; }

    Brush CreateBrush();
}
