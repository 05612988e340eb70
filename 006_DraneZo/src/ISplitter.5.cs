/// <summary>
/// Splits text on a string separator into an array of strings.
/// </summary>
internal interface ISplitter
{
    string[] Split(string text, string separator);
}
