/// <summary>
/// Holds an hfv target; Accumulate calls an inherited hook with the other hfv, then passes ciop
/// both values added together.
/// </summary>
internal sealed class ValueAccumulator : hsb
{
	private hfv target;

	public void SetTarget(hfv value)
	{
		target = value;
	}

	public hfv GetTarget()
	{
		return target;
	}

	public override void Accumulate(hfv other)
	{
		__n541da2c579f2425e55724603(other);
		ciop(__na7285d5226755ed64929c5a9() + other.__na7285d5226755ed64929c5a9());
	}
}
