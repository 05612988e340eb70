// Тип YAML-узла
internal enum YamlWorkNodeType
{
    /// <summary>
    /// Alias = 0 is what an unassigned field of this type holds.
    /// </summary>
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}
