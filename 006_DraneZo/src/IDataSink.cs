/// <summary>
/// Writes to a render context, optionally with an explicit pen value.
/// </summary>
internal interface IDataSink {
    void Write(IRenderContext context);
    void WriteWith(IRenderContext context, IPenValue pen);
}
