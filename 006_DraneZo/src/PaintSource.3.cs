/*
 * Abstract, cloneable and disposable base whose subclasses create a System.Drawing Brush.
 */
using System;
using System.Drawing;

internal abstract class PaintSource : System.ICloneable, IDisposable
{
	internal abstract Brush CreateBrush();

	public abstract object Clone();

	public abstract void Dispose();
}
