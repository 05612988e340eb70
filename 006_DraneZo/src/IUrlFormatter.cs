/// <summary>
/// Formats a URL string into another string.
/// </summary>
internal interface IUrlFormatter
{
    string Format(string url);
}
