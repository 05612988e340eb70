/// <summary>
/// Extends a disposable layer container with settable read-only and dirty flags.
/// </summary>
internal interface IDocumentStream : IContainer, ILayer, System.IDisposable
{
	bool IsReadOnly3();
	void SetReadOnly(bool value);
	bool IsDirty();
	void SetDirty(bool value);
}
