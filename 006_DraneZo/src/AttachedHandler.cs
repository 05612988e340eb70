/// <summary>
/// Records a flow id and a target element, starts active, and leaves both overrides empty.
/// </summary>
internal sealed class AttachedHandler : ModelBase
{
	public AttachedHandler(string flowId, ReportElement element)
	{
		eqwd = flowId;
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
