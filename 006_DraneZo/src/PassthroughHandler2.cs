/// <summary>
/// Copies its constructor's name and target into inherited fields; both overrides have empty
/// bodies.
/// </summary>
internal sealed class PassthroughHandler2 : ModelBase
{
	public PassthroughHandler2(string p_name, ReportElement p_target)
	{
		name = p_name;
		target = p_target;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
