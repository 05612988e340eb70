/// <summary>
/// Contract that accepts text output through a single Emit call.
/// </summary>
internal interface IOutputSink
{
    void Emit(string text);
}
