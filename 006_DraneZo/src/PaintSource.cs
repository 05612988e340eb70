/*
 * Abstract cloneable and disposable source that creates System.Drawing Brush objects.
 */
using System;
using System.Drawing;

internal abstract class PaintSource : ICloneable, IDisposable
{
	internal abstract Brush CreateBrush();

	public abstract object Clone();

	public abstract void Dispose();
}
