/// <summary>
/// Fourteen token kinds with implicit values from None at 0 to Header at 13, with FdfTrailer listed
/// beside Trailer.
/// </summary>
internal enum PdfTokenType
{
    None,
    Null,
    String,
    Name,
    Comment,
    Boolean,
    Array,
    Dictionary,
    Object,
    Stream,
    Number,
    Trailer,
    FdfTrailer,
    Header,
}
