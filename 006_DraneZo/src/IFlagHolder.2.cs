/// <summary>
/// Disposable graphics-state document object that adds one boolean flag with a getter and a setter.
/// </summary>
internal interface IFlagHolder : IGraphicsState4, IDocumentObject, System.IDisposable
{
	bool GetFlag();

	void SetFlag(bool value);
}
