/// <summary>
/// Four YAML node kinds; Alias is zero and therefore the default value.
/// </summary>
internal enum YamlNodeKind
{
    Alias,
    Mapping,
    Scalar,
    Sequence
}
