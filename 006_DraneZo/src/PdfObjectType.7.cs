/// <summary>
/// PDF object and file-part kinds, with None at 0 as the default.
/// </summary>
internal enum PdfObjectType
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
    Header
}
