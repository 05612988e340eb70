/// <summary>
/// Reports a name and a System.Text.Encoding.
/// </summary>
internal interface IEncodedText
{
    string GetName();
    System.Text.Encoding GetEncoding();
}
