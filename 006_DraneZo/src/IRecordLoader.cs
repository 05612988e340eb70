/// <summary>
/// Loads a T by name within a query context and also acts as an IRecordSink.
/// </summary>
internal interface IRecordLoader<T> : IRecordSink
{
    T LoadRecord(IQueryContext context, string name);
}
