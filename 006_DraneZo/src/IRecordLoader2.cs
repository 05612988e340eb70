/// <summary>
/// Starts a load from a render session and node context, returning an ICancellableOperation.
/// </summary>
internal interface IRecordLoader2
{
	ICancellableOperation Load(IRenderSession2 p0, NodeContext p1);
}
