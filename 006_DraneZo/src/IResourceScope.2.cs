/// <summary>
/// Disposable scope with Open and Close calls that returns style declarations, either the default
/// one or one by name.
/// </summary>
internal interface IResourceScope : System.IDisposable

{
	void Open();

	ICssStyleDeclaration2 GetStream();

	ICssStyleDeclaration2 GetStream(string name);

	void Close();

}
