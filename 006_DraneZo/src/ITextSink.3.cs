/// <summary>
/// Accepts text through a single Write call.
/// </summary>
internal interface ITextSink
{
    void Write(string text);
}
