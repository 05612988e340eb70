/// <summary>
/// Turns a text string into an escaped string through one method.
/// </summary>
internal interface IEscaper
{
    string Escape(string text);
}
