/*
 * Abstract base for holders of a System.Drawing.Brush, which subclasses must make cloneable and
 * disposable.
 */
using System;
using System.Drawing;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using DraneZo.Text;

abstract class BrushHolder : global::System.ICloneable, global::System.IDisposable
{
    /// <summary>
    /// Internal, so only code in this assembly can fetch the brush.
    /// </summary>
    internal abstract global::System.Drawing.Brush GetBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
