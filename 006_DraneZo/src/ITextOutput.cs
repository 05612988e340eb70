/// <summary>
/// Writes a string to an output in a single call.
/// </summary>
internal interface ITextOutput
{
    void Write(string text);
}
