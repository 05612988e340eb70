/*
 * Declares the base for objects that create GDI+ brushes; subclasses must implement brush
 * creation, cloning and disposal.
 */
using System;
using System.Drawing;

internal abstract class BrushSource : ICloneable, IDisposable
{
    internal abstract Brush CreateBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
