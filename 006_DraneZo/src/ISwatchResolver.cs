/// <summary>
/// Resolves a transform matrix from a data cursor and a worker session.
/// </summary>
internal interface ISwatchResolver
{
	ITransformMatrix Resolve(IDataCursor cursor, IWorkerSession session);
}
