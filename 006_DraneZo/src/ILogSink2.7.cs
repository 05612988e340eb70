/// <summary>
/// Log sink with separate methods for emitting text and recording lines.
/// </summary>
internal interface ILogSink2
{
    void Emit(string theText);

    void Record(string theNewLine);
}
