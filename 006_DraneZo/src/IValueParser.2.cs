/*
 * Formats a value to a target type and tries to parse one, both using an IFormatProvider.
 */
using System;

internal interface IValueParser
{
    object Format(object p0, System.Type p1, System.IFormatProvider p2);
    bool TryParse(object p0, System.Type p1, System.IFormatProvider p2, out object p3);
}
