/// <summary>
/// Buffer stream whose capacity and position can each be read and set; it is disposable.
/// </summary>
internal interface IBufferStream : IBindable, IDocumentObject, System.IDisposable, IItemSource3
{
	int Capacity();
	void Capacity(int capacity);
	int Position();
	void Position(int position);
}
