/// <summary>
/// Binding handler with a fixed name whose scope enter and exit hooks do nothing; its other
/// override passes itself to gpot.
/// </summary>
internal sealed class NoOpVisitor2 : BindingContext
{
	public override string GetElementName()
	{
		return StringTable.bjbg(391594691);
	}

	public override void __n28a40d4ebee9c53e5c83f014()
	{
		gpot(this);
	}

	public override void __ne07844cf3ac6b587aada9864(RenderContext3 context)
	{
	}

	public override void ExitScope(RenderContext3 context)
	{
	}
}
