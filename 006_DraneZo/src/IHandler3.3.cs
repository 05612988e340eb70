/// <summary>
/// Generic handler with a typed Handle method and an object-taking HandleUntyped method.
/// </summary>
internal interface IHandler3<T>
{
	void Handle(T value);

	void HandleUntyped(object value);
}
