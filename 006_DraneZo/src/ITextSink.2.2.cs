/// <summary>
/// Minimal sink that accepts text through a single Write method.
/// </summary>
internal interface ITextSink
{
    void Write(string text);
}
