/// <summary>
/// Contract that resolves a string into a FileSource through a single Resolve method.
/// </summary>
internal interface IPageResolver
{
    FileSource Resolve(string p0);
}
