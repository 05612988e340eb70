/// <summary>
/// Lists kinds of parser events; None is 0, which makes it the default value.
/// </summary>
internal enum EventKind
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
    Comment
}
