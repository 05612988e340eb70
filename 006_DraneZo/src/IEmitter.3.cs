/// <summary>
/// Text output contract with Emit and EmitLine, each taking a single string.
/// </summary>
internal interface IEmitter
{
    void Emit(string text);
    void EmitLine(string text);
}
