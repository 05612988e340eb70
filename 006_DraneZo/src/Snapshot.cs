/*
 * An immutable pairing of a comparable target with an enabled flag, with value equality and
 * cloning. GetValue and ICloneable.Clone both build a new Snapshot from the same target and flag,
 * so a clone equals its source.
 */
using System;

internal sealed class Snapshot : IIdentifierSource, IValueHolder7<Snapshot>, ICloneable, IEquatable<Snapshot>
{
	private bool isEnabled;

	private ComparableValue target;

	public Snapshot(ComparableValue target, bool isEnabled)
	{
		SetIsEnabled(isEnabled);
		SetTarget(target);
	}

	internal bool GetIsEnabled()
	{
		return isEnabled;
	}

	private void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	internal ComparableValue GetTarget()
	{
		return target;
	}

	private void SetTarget(ComparableValue value)
	{
		target = value;
	}

	public Snapshot GetValue()
	{
		return new Snapshot(GetTarget(), GetIsEnabled());
	}

	object ICloneable.Clone()
	{
		return GetValue();
	}

	public int GetIdentifier()
	{
		// Combines the target's hash with the flag's hash. A null target makes this throw, and
		// GetHashCode throws with it.
		return (391 + GetTarget().GetHashCode()) * 23 + GetIsEnabled().GetHashCode();
	}

	public override int GetHashCode()
	{
		return GetIdentifier();
	}

	public bool Equals(Snapshot other)
	{
		if ((object)other == null)
		{
			return false;
		}
		if ((object)this == other)
		{
			return true;
		}
		return GetTarget() == other.GetTarget() && GetIsEnabled() == other.GetIsEnabled();
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		// Requires the exact runtime type, so a Snapshot is never equal to an object of another
		// type.
		if (obj.GetType() != GetType())
		{
			return false;
		}
		return Equals((Snapshot)obj);
	}
}
