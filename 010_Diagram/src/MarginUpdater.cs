/// <summary>
/// When processed, overwrites the second through fifth indexes of the IndexSet with values that dsr
/// returns for four fixed keys. Each current index is passed as the second argument of its dsr
/// call.
/// </summary>
internal sealed class MarginUpdater : ProcessorBase
{
	private IndexSet indexes;

	public MarginUpdater(IndexSet source, DisposableBase objMapper) : base(source.Source(), objMapper)
	{
		this.indexes = source;
	}

	protected override void OnProcess()
	{
		indexes.SecondIndex(GetSource().dsr(StringTable.GetString2(-231301827), indexes.SecondIndex()));
		indexes.ThirdIndex(GetSource().dsr(StringTable.GetString2(-231301837), indexes.ThirdIndex()));
		indexes.FourthIndex(GetSource().dsr(StringTable.GetString2(-231301887), indexes.FourthIndex()));
		indexes.FifthIndex(GetSource().dsr(StringTable.GetString2(-231301871), indexes.FifthIndex()));
	}
}
