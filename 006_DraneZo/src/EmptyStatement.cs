/// <summary>
/// A ChangeEvent whose enter and exit hooks do nothing; Accept passes the instance to cwze.
/// </summary>
internal sealed class EmptyStatement : ChangeEvent
{
	public override string GetDescription()
	{
		return StringTable2.GetString2(2122245205);
	}

	public override void Accept()
	{
		cwze(this);
	}

	public override void OnEnter(pvu context)
	{
	}

	public override void OnExit(pvu context)
	{
	}
}
