using System.Text;

/// <summary>
/// Pairs a name with a System.Text.Encoding instance.
/// </summary>
internal interface ITextEncodingSource
{
    string GetName();
    Encoding GetEncoding();
}
