/// <summary>
/// Represents factory of file sources
/// </summary>
internal interface FileSourceFactoryBase
{
    /// <summary>
    /// Resolves a file source from path
    /// </summary>
    /// <param name="path">Path</param>
    /// <returns>File source</returns>
    FileSource2 ResolvePath(string path);
}
