/// <summary>
/// Alias is zero, so an unset kind reads as Alias.
/// </summary>
internal enum YamlNodeKind : int
{
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3
}
