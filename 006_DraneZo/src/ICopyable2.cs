/*
 * Adds a typed Clone returning T; implementers also need ICloneable.Clone, so one of them must be
 * explicit.
 */
using System;

internal interface ICopyable2<T> : ICloneable

{

	public abstract T Clone();
}
