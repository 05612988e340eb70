/// <summary>
/// Splits text on a string separator into an array.
/// </summary>
internal interface ISplitter
{
    string[] Split(string text, string separator);
}
