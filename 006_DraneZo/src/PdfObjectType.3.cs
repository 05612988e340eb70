/// <summary>
/// Names PDF object kinds. None is zero, so a default value means no kind.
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
