/// <summary>
/// Keeps a string and a report element; one override copies the string to eqwe, the other is empty.
/// </summary>
internal sealed class LabelBinding : ModelBase
{
	public LabelBinding(string stringValue, ReportElement textState)
	{
		eqwd = stringValue;
		target = textState;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement context)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		eqwe = eqwd;
	}
}
