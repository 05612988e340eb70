/// <summary>
/// Generic contract that creates an akg of T from a string key.
/// </summary>
internal interface IResultFactory<T>
{
	akg<T> Create(string key);
}
