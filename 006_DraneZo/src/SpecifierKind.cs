/// <summary>
/// Classifies a specifier as an error, relative or absolute, or bare.
/// </summary>
internal enum SpecifierKind
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}
