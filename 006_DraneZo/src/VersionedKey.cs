/// <summary>
/// Dimension of unit UnitKind.qtp that wraps a vvq value. Its hash is 391 plus the byte value of
/// the target, so a byte value of 5 gives 396. Equals requires the same unit and an equal target.
/// The cast assumes every DimensionBase with this unit is a VersionedKey.
/// </summary>
internal sealed class VersionedKey : DimensionBase
{
	private vvq target;

	public VersionedKey(vvq value)
		: base(UnitKind.qtp)
	{
		target = value;
	}

	internal vvq GetTarget()
	{
		return target;
	}

	internal void SetTarget(vvq value)
	{
		target = value;
	}

	public override DimensionBase Clone()
	{
		return new VersionedKey(target);
	}

	public override int ComputeHash()
	{
		int num = 391;
		return num + (byte)target;
	}

	public override bool Equals(DimensionBase other)
	{
		if (other == null)
		{
			return false;
		}
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		if (GetUnit() != other.GetUnit())
		{
			return false;
		}
		VersionedKey key = (VersionedKey)other;
		return target == key.target;
	}
}
