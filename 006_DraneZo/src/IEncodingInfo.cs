/// <summary>
/// Pairs a name string with a System.Text.Encoding.
/// </summary>
internal interface IEncodingInfo
{
    string GetName();
    global::System.Text.Encoding GetEncoding();
}
