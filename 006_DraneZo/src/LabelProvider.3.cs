/// <summary>
/// Supplies a label looked up in StringTable, registers itself through encm, and ignores context
/// changes and exits.
/// </summary>
internal sealed class LabelProvider : HandlerContext
{
	public override string GetLabel()
	{
		return StringTable.gqox(-1695777690);
	}

	public override void Register()
	{
		encm(this);
	}

	public override void OnContextChanged(ViewContext context)
	{
	}

	public override void OnContextLeft(ViewContext context)
	{
	}
}
