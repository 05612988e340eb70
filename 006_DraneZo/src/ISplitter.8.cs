/// <summary>
/// Splits text on a string separator into an array of parts.
/// </summary>
internal interface ISplitter
{
    string[] Split(string text, string separator);
}
