using System.Text;

/// <summary>
/// Supplies a text Encoding together with a name string.
/// </summary>
internal interface IEncodingProvider
{
    string GetName();
    Encoding GetEncoding();
}
