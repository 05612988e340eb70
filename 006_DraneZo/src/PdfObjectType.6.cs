/*
 * Kinds of PDF objects and file structures, numbered from None at zero through Header at thirteen.
 */
using System;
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
