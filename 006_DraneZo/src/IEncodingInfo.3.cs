/// <summary>
/// Pairs an encoding name with a System.Text.Encoding instance.
/// </summary>
internal interface IEncodingInfo
{
    string GetName();
    System.Text.Encoding GetEncoding();
}
