/// <summary>
/// Four YAML node kinds, Alias, Mapping, Scalar and Sequence, with values 0 to 3.
/// </summary>
internal enum YamlNodeKind
{
    Alias,
    Mapping,
    Scalar,
    Sequence,
}
