/// <summary>
/// Declares a single method that writes a message string.
/// </summary>
internal interface ITextOutput
{
    void Write(string message);
}
