/// <summary>
/// PDF token and object kinds, numbered from None as zero to Header as thirteen.
/// </summary>
internal enum PdfObjectKind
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
