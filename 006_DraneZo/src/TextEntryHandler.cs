/// <summary>
/// Stores the text and the report element in inherited fields; both overrides do nothing.
/// </summary>
internal sealed class TextEntryHandler : ModelBase
{
	public TextEntryHandler(string text, ReportElement element)
	{
		eqwd = text;
		target = element;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
