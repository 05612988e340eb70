/// <summary>
/// Named operation bound to a report element, marked active on creation, whose two overrides do
/// nothing.
/// </summary>
internal sealed class PlaceholderOperation2 : ModelBase
{
	public PlaceholderOperation2(string name, ReportElement element)
	{
		eqwd = name;
		target = element;
		isActive = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
