/// <summary>
/// Cloneable, disposable stream handler with frozen and empty checks and four methods, each
/// returning an IDeepCopyable.
/// </summary>
internal interface IDeepCopyable : IStreamHandler, System.ICloneable, System.IDisposable

{
	bool IsFrozen();

	bool IsEmpty();

	IDeepCopyable Clone();

	IDeepCopyable Copy();

	IDeepCopyable Duplicate();

	IDeepCopyable Snapshot();

}
