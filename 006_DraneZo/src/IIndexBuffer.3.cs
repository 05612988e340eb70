/// <summary>
/// Disposable buffer that hands out its contents as an int array.
/// </summary>
internal interface IIndexBuffer : IBufferBase, System.IDisposable
{
	int[] GetIndices();
}
