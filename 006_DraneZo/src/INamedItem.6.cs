/// <summary>
/// Readable source that also reports a string name.
/// </summary>
internal interface INamedItem : IReadableSource
{
    string GetName();
}
