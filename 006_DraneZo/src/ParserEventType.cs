/// <summary>
/// Kinds of event a streaming parser emits, each fixed to an explicit value from 0 to 11. They
/// cover stream, document, sequence and mapping start/end pairs, plus alias, scalar and comment.
/// </summary>
internal enum ParserEventType {
    None = 0,
    StreamStart = 1,
    StreamEnd = 2,
    DocumentStart = 3,
    DocumentEnd = 4,
    Alias = 5,
    Scalar = 6,
    SequenceStart = 7,
    SequenceEnd = 8,
    MappingStart = 9,
    MappingEnd = 10,
    Comment=11
}
