/// <summary>
/// Parse event kinds, from stream and document bounds to scalars, aliases, collections and
/// comments, with None as zero.
/// </summary>
internal enum EventKind : int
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
