/// <summary>
/// Saves a save request to either a stream or a string-identified target.
/// </summary>
internal interface IDocumentSaver2
{
    void SaveTo(SaveRequest p0, System.IO.Stream p1);
    void SaveTo(SaveRequest p0, string p1);
}
