/*
 * Abstract base for objects that create a System.Drawing.Brush on request and that are also
 * cloneable and disposable. Subclasses must implement all three operations.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal abstract class BrushSource : System.ICloneable, System.IDisposable
{
    internal abstract System.Drawing.Brush CreateBrush();

    public abstract object Clone();

    public abstract void Dispose();
}
