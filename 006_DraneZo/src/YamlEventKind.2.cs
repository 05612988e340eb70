/// <summary>
/// YAML event kinds. None is zero and the default, and there are start and end pairs for stream,
/// document, sequence and mapping.
/// </summary>
internal enum YamlEventKind
{
    None,
    StreamStart,
    StreamEnd,
    DocumentStart,
    DocumentEnd,
    Alias,
    Scalar,
    SequenceStart,
    SequenceEnd,
    MappingStart,
    MappingEnd,
    Comment,
}
