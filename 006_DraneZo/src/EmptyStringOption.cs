/// <summary>
/// An option model that only stores its value and target element; both overridden hooks are empty
/// and set no result.
/// </summary>
internal sealed class EmptyStringOption : ModelBase
{
	public EmptyStringOption( string value, ReportElement element )
	{
		eqwd = value;
		target = element;
	}

	public override void __nf63639a1497252807e5ada94( ReportElement element )
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
