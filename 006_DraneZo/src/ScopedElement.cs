/// <summary>
/// Enters a scope on the root after base processing and leaves it after base finishing, so Process
/// and Finish bracket the scope.
/// </summary>
internal sealed class ScopedElement : LinkTarget
{
	internal override void Process()
	{
		base.Process();
		GetRoot().EnterScope(this);
	}

	internal override void Finish()
	{
		base.Finish();
		GetRoot().LeaveScope(this);
	}

	public override string GetElementName()
	{
		return StringDecoder2.GetString(1580663186);
	}

	public override int GetElementId()
	{
		return 73;
	}
}
