/// <summary>
/// Creates an IQueue of T through CreateQuery.
/// </summary>
internal interface IQueryProvider<T>
{
  IQueue<T> CreateQuery();
}
