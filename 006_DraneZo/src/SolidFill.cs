/*
 * Solid fill paint that reports Black as its color and returns no data. It has no shader support,
 * and Dispose has nothing to release.
 */
using System;

internal sealed class SolidFill : global::ValueHolder12<global::SolidPaint>, global::IColorProvider, global::IPaint, global::System.IDisposable, global::IShaderSupport
{
    public global::FillKind Type { get { return global::FillKind.Solid; } }

    public global::System.Drawing.Color FillColor()
    {
        return global::System.Drawing.Color.Black;
    }

    public bool SupportsShader { get { return false; } }

    public void Dispose()
    {
    }

    public object GetData()
    {
        return null;
    }
}
