/*
 * Converts any object into a ubb.
 */
using System;

internal interface IValueConverter2
{
    ubb Convert(object p0);
}
