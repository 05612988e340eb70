/// <summary>
/// Classifies a reference as Error, RelativeOrAbsolute or Bare, numbered 0 to 2.
/// </summary>
internal enum ReferenceKind : int
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}
