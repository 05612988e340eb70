/*
 * Converts any object into a qwv through a single Convert method.
 */
using System;

internal interface IValueConverter4
{
    qwv Convert(object value);
}
