/*
 * A disposable, cloneable and observable shape that reports whether it is empty or closed and
 * returns flattened, reversed, simplified or normalized forms.
 */
using System;

internal interface IGeometryShape2 : IObserverRegistry, ICloneable, IDisposable
{
	bool IsEmpty();

	bool IsClosed();

	IGeometryShape2 Flatten();

	IGeometryShape2 Reverse();

	IGeometryShape2 Simplify();

	IGeometryShape2 Normalize();
}
