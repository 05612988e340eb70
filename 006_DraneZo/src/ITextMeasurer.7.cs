/*
 * Produces a tj from a rectangle, angle, dash phase and a name-to-Color palette function.
 */
using System;

[qgm((lff)2)]
internal interface ITextMeasurer
{
	tj Measure(double X, double Y, double Width, double Height, double degree, double dashPhase, Func<string, System.Drawing.Color> colorPalette);
}
