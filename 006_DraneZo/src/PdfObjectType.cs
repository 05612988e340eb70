/// <summary>
/// PDF object kinds, numbered from None at 0 to Header at 13.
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

    Header,
}
