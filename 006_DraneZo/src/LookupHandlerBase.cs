/// <summary>
/// Makes FindIndex and Process abstract again over CommandBase, so every concrete subclass must
/// supply both.
/// </summary>
internal abstract class LookupHandlerBase : CommandBase
{
	public abstract override int FindIndex(string name);

	public abstract override void Process(IGraphicsStateWriter2 writer);
}
