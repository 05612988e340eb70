/// <summary>
/// Handler with a typed entry point and an untyped one that takes any object.
/// </summary>
internal interface IHandler<T>
{
	void Handle(T item);
	void HandleObject(object item);
}
