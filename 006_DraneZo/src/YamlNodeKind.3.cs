/// <summary>
/// Int-backed YAML node kinds Alias, Mapping, Scalar and Sequence, numbered 0 to 3.
/// </summary>
internal enum YamlNodeKind : int {
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}
