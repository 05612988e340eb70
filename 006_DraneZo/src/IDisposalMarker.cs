/// <summary>
/// Only marks disposal; the interface is not IDisposable itself.
/// </summary>
internal interface IDisposalMarker {
	// Метаданные: Методы
	void MarkDisposed();
}
