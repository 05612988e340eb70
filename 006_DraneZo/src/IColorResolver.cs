/*
 * Resolves four doubles and a string-to-Color lookup function into an IGradientStop.
 */
using System;
using System.Drawing;

internal interface IColorResolver
{
    //
    // Instance methods
    //
    IGradientStop ResolveColor(double p0, double p1, double p2, double p3, Func<string, Color> p4);
}
