/// <summary>
/// Creates a T from a context and a name.
/// </summary>
internal interface IGenericSource<T> : hbd
{
	T Create(www context, string name);
}
