/*
 * Creates an IGradientStopAdder from six doubles and a string-to-Color function.
 */
using System;
using System.Drawing;

internal interface ITextFormatter
{
    IGradientStopAdder CreatePattern(double p0, double p1, double p2, double p3, double p4, double p5, Func<string, Color> p6);
}
