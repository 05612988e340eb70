/*
 * Model entry that stores an expression and target and starts active; both overrides have empty
 * bodies, so evaluating it changes nothing here.
 */
#pragma warning disable
#pragma warning restore CS1591


internal sealed class ReadOnlyValueField : ModelBase
{
	public ReadOnlyValueField(string hijriOffset, ReportElement sar) : base()
	{
		expression = hijriOffset;
		target = sar;
		isActive = true;
	}
	
	public override void __nf63639a1497252807e5ada94(ReportElement sar)
	{
	}
	
	public override void Evaluate()
	{
	}
}
