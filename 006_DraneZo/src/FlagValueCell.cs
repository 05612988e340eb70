/// <summary>
/// Stores source and context, sets funj false, and leaves ApplyContext and Evaluate empty.
/// </summary>
internal sealed class FlagValueCell : HandlerBase
{
	public FlagValueCell(string source, ContentBase2 context)
	{
		fung = source;
		fune = context;
		funj = false;
	}

	public override void ApplyContext(ContentBase2 context)
	{
	}

	public override void Evaluate()
	{
	}
}
