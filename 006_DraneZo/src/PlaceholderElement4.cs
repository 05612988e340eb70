/// <summary>
/// Stores a name and a target element in inherited fields. Both overridden methods do nothing.
/// </summary>
internal sealed class PlaceholderElement4 : ModelBase
{
	public PlaceholderElement4(string name, ReportElement element)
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
