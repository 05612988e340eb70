/// <summary>
/// Generic sequence whose GetEnumerator returns an IValueProvider of the element type.
/// </summary>
internal interface IElementSequence<T0> : IProvider2
{
	IValueProvider<T0> GetEnumerator();
}
