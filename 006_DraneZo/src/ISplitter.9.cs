/// <summary>
/// Returns a string array from a name and a content type string.
/// </summary>
internal interface ISplitter
{
    string[] Split(string name, string contentType);
}
