/*
 * PDF object kinds with implicit values from 0, so None is the default.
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
