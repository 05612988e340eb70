/// <summary>
/// Stores a spec string and its owning element, and does nothing when applied or evaluated.
/// </summary>
internal sealed class PassthroughCommand : ModelBase
{
	public PassthroughCommand(string spec, ReportElement owner)
	{
		value = spec;
		target = owner;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void Evaluate()
	{
	}
}
