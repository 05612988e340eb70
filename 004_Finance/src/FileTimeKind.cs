/// <summary>
/// The values follow file timestamp kinds: access, modification, and inode change.
/// </summary>
internal enum FileTimeKind
{
    /// <summary>
    /// Access time
    /// </summary>
    atime = 0,

    /// <summary>
    /// Modified time
    /// </summary>
    mtime = 1,

    /// <summary>
    /// Inode change time
    /// </summary>
    ctime = 2
}
