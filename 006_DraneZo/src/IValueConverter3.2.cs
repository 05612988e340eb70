/*
 * Converts an arbitrary object into a Value2.
 */
using System;
using System.Drawing.Imaging;

internal interface IValueConverter3
{
    Value2 Convert(object p0);
}
