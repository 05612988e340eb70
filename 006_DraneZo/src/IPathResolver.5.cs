/// <summary>
/// Maps one path string to another, resolved path string.
/// </summary>
internal interface IPathResolver
{
    string Resolve(string path);
}
