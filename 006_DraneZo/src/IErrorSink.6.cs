/// <summary>
/// Single-method sink that receives the IndexedHandler instances reported to it.
/// </summary>
interface IErrorSink
{
    void Report(IndexedHandler handler);
}
