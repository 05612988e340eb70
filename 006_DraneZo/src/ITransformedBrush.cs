/*
 * Defines a disposable brush with a settable IMatrix2 transform and access to a System.Drawing
 * Brush.
 */
using System;

internal interface ITransformedBrush : IShaderCapability, ISessionScope, System.IDisposable
{
    IMatrix2 TransformMatrix { get; set; }
    System.Drawing.Brush GetBrush();
}
