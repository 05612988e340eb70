/// <summary>
/// Generic factory whose Create returns an IHolder of T.
/// </summary>
internal interface IFactory<T>
{
	IHolder<T> Create();
}
