/// <summary>
/// OnEnd steps through tokens with ReaderHelper.dsr against the owner's wom() value and calls
/// ApplyTagRecord for each token equal to one table string. ApplyTagRecord stores a new
/// ShapeLayout2 of the owner in the shared context and runs FillMapper on it with the current
/// source.
/// </summary>
internal sealed class ChunkTagReader : ProcessorBase
{
	private NodeContext2 context;

	public ChunkTagReader(NodeContext2 context, DisposableBase options)
		: base(context.GetRoot(), options)
	{
		this.context = context;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		while (ReaderHelper.dsr(reader, GetOwner().wom()))
		{
			if (reader.ooh() == StringTable.GetString2(-231451062))
			{
				this.ApplyTagRecord();
			}
		}
	}

	protected void RegisterTagHandler()
	{
		GetOptions().Register(StringTable.GetString2(-231451062), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451046)) });
	}

	public void ApplyTagRecord()
	{
		context.SetContext(new ShapeLayout2(GetOwner()));
		new FillMapper(context.GetContext(), GetSource()).Run();
	}
}
