/*
 * Abstract source of brushes that subclasses must also be able to clone and dispose.
 */
using System;
using System.Drawing;

internal abstract class BrushProvider : ICloneable, IDisposable
{
	internal abstract Brush CreateBrush();

	public abstract object Clone();

	public abstract void Dispose();
}
