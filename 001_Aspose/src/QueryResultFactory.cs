/// <summary>
/// Opens the source's stream with the password, builds a writer buffer for the value over that
/// stream, and returns both wrapped in a QueryResult.
/// </summary>
internal static class QueryResultFactory
{
    internal static QueryResult CreateResult(DataSource2 source, char[] password, ValueWrapper value)
    {
        IValueStream stream = source.OpenStream(password);
        ByteBuffer4 buffer = ConversionHelper2.CreateWriterForSource(stream, (WritableContent)value);
        QueryResult result = new QueryResult((FunctionWrapper)stream.Value(), buffer);
        return result;
    }
}
