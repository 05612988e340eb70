/// <summary>
/// Kinds of parser events, covering stream and document bounds, scalars, sequences, mappings,
/// aliases and comments.
/// </summary>
internal enum ParserEventKind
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
