/// <summary>
/// Exposes a root, all pkl paths, paths by name, and info for each path.
/// </summary>
internal interface IPathProvider
{
    fsg GetRoot();
    pkl[] GetAllPaths();
    pkl[] GetPathsByName(string p0);
    dto GetPathInfo(pkl p0);
}
