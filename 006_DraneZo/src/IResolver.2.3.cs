/// <summary>
/// Resolves a filename string to its ContentSettings.
/// </summary>
internal interface IResolver
{
    ContentSettings Resolve(string filename);
}
