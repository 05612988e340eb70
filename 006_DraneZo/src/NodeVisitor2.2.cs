/// <summary>
/// Returns a fixed kind string, passes itself to cwze on Initialize, and ignores begin and end
/// calls.
/// </summary>
internal sealed class NodeVisitor2 : ChangeEvent
{
	public override string GetKind()
	{
		return StringTable2.GetString2(2122296938);
	}

	public override void Initialize()
	{
		cwze(this);
	}

	public override void OnBegin(pvu node)
	{
	}

	public override void OnEnd(pvu node)
	{
	}
}
