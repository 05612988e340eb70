/// <summary>
/// Stores the given name and ReportElement in the inherited name and target fields; both overrides
/// do nothing.
/// </summary>
internal sealed class RecordBinding : ModelBase
{
	public RecordBinding(string name, ReportElement imageStamp)
	{
		this.name = name;
		target = imageStamp;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement paramsHandle)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
