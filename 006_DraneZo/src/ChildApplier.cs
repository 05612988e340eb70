/// <summary>
/// Line style that applies its ToLineCap() result as a pen's start cap, and clones by copying its
/// state into a new instance through CopyTo.
/// </summary>
internal sealed class ChildApplier : LineStyle2 {
	public override void Apply(PenSettings penSettings)
	{
		penSettings.SetStartCap(ToLineCap());
	}
	public override LineStyle2 Clone()
	{
		ChildApplier clone = new ChildApplier();
		CopyTo(clone);
		return clone;
	}
}
