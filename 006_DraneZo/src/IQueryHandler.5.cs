/// <summary>
/// Extends swv with Execute, which takes a request and a string and returns T0.
/// </summary>
internal interface IQueryHandler<T0> : swv
{
    T0 Execute(QueryRequest p0, string p1);
}
