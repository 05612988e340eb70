/*
 * Base for elements that expose a typed value. Cloning returns GetValue() itself.
 */
using System;

internal abstract class ValueElementBase<T0> : ElementBase9, IValueSource<T0>, ICoordinateSource, IIdentifierSource, IValueHolder7<T0>, ICloneable, IEquatable<T0>
{
	object ICloneable.Clone()
	{
		return GetValue();
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		// A null obj passes only when T0's default is null, so it reaches Equals(T0) as null.
		if (obj == null ? default(T0) != null : !(obj is T0))
		{
			return false;
		}
		return Equals((T0)obj);
	}

	public abstract int GetIdentifier();

	public abstract T0 GetValue();

	public abstract bool Equals(T0 comparand);
}
