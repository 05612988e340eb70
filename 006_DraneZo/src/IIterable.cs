/// <summary>
/// Data provider whose GetEnumerator returns an IOperatorProvider of T.
/// </summary>
internal interface IIterable<T> : IDataProvider
{
	IOperatorProvider<T> GetEnumerator();
}
