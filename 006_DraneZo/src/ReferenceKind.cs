/// <summary>
/// Reference classification where zero means Error, so a default value reads as Error.
/// </summary>
internal enum ReferenceKind {
    Error = 0x00000000,
    RelativeOrAbsolute = 0x00000001,
    Bare = 0x00000002,
}
