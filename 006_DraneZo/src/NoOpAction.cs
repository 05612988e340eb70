/// <summary>
/// Stores a name and report element in its base fields; both overridden operations do nothing.
/// </summary>
internal sealed class NoOpAction : ModelBase
{
	public NoOpAction(string name, ReportElement element)
	{
		eqwd = name;
		target = element;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
