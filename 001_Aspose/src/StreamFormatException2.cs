/*
 * Declares an exception type with only an implicit constructor.
 */
using System;

internal sealed class StreamFormatException2 : Exception
{
}
