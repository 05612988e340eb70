/*
 * Kinds of PDF tokens, where None is 0 and the default and Null is a separate value of 1.
 */
using System;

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
    Header
}
