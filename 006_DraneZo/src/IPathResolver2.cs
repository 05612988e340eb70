/// <summary>
/// Resolves a text source by path and name, optionally with a jagged array of indices.
/// </summary>
internal interface IPathResolver2 {
    bool IsResolved();
    ITextSource Resolve(ITextSource source, string path, string name);
    ITextSource Resolve(ITextSource source, int[][] indices, string path, string name);
}
