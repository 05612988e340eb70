/// <summary>
/// Abstract Canvas2 subclass built from a BlockStore, whose subclasses must supply GetLabel.
/// </summary>
internal abstract class NodeBase3 : Canvas2
{
	internal abstract string GetLabel();

	protected NodeBase3(BlockStore store)
		: base(store)
	{
	}
}
