/// <summary>
/// Enumerates twelve event kinds, from None at 0 through Comment at 11, covering stream, document,
/// alias, scalar, sequence and mapping events.
/// </summary>
internal enum EventKind
{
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
    Comment = 11,
}
