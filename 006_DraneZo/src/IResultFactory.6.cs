/// <summary>
/// Creates iwo results of type T from a string name.
/// </summary>
internal interface IResultFactory<T>
{
	iwo<T> Create(string name);
}
