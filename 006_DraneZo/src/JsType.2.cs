/*
 * Byte-sized JavaScript value kinds, from Arguments at zero to String at eight.
 */
using System;

internal enum JsType : byte
{
    Arguments,
    Boolean,
    Date,
    Error,
    Function,
    Number,
    Object,
    RegExp,
    String
}
