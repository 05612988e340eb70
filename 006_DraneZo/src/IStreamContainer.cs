/// <summary>
/// Disposable stream holder exposing raw and decoded streams, a dictionary and a length, accepting
/// progress handlers, and taking new content through SetData with a filter, dictionary and stream.
/// </summary>
internal interface IStreamContainer : System.IDisposable {
	// Метаданные: Методы
	void AddProgressHandler(ProgressHandler p0);
	void RemoveProgressHandler(ProgressHandler p0);
	System.IO.Stream GetRawStream();
	System.IO.Stream GetDecodedStream();
	INamedObjectCollection GetDictionary();
	long GetLength();
	System.IO.Stream OpenStream();
	void SetData(IStreamFilter p0, INamedObjectCollection p1, System.IO.Stream p2);
}
