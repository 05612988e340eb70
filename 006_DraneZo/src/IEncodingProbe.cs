/// <summary>
/// Contract that reports validity and normalizes a text string.
/// </summary>
interface IEncodingProbe
{
    bool IsValid();
    string Normalize(string text);
}
