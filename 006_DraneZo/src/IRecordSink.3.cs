/// <summary>
/// Emit and EmitAll share one signature: a name, a value and a graphics context.
/// </summary>
internal interface IRecordSink
{
    void Emit(string name, string value, IGraphicsContext4 context);
    void EmitAll(string name, string value, IGraphicsContext4 context);
}
