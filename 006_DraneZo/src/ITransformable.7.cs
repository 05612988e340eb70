/*
 * Disposable color object with a settable transform matrix and access to an underlying native
 * object.
 */
using System;

internal interface ITransformable : IColorBase, IDisposable
{
    IGraphicsState4 TransformMatrix { get; set; }
    object GetNativeObject();
}
