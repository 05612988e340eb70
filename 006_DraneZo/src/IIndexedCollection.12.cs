/// <summary>
/// Disposable walker-style collection adding readable and writable integer index and capacity.
/// </summary>
internal interface IIndexedCollection : ITreeWalker2, IMarker, System.IDisposable, IItemSource
{int GetIndex();
	void SetIndex(int p0);
	int GetCapacity();
	void SetCapacity(int p0);
}
