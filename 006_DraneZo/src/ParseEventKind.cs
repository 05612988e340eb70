/// <summary>
/// Parser event kinds, with None at zero, covering stream, document, alias, scalar, sequence,
/// mapping and comment events.
/// </summary>
internal enum ParseEventKind : int {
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
