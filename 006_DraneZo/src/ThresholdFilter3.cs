/// <summary>
/// True only when the resolver's threshold exactly equals the owner's Option15 style number.
/// </summary>
internal class ThresholdFilter3 : ResolvedNode
{
	public override bool Evaluate(ValueContext a)
	{
		double d = GetResolver().GetThreshold();
		return d == a.GetOwner().GetStyle().GetNumber(TagKind.Option15);
	}
}
