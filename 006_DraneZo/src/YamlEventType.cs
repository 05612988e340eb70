/// <summary>
/// YAML parser events, with None at 0, then stream and document bounds, aliases, scalars, sequence
/// and mapping bounds, and comments.
/// </summary>
internal enum YamlEventType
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
