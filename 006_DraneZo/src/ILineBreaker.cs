/*
 * Splits a GeometryReader into SizedItem arrays, optionally given a SizeF.
 */
using DraneZo.Operators;
using DraneZo;
using System.Drawing;

internal interface ILineBreaker
{
SizedItem[] Split(GeometryReader stream);
SizedItem[] Split(GeometryReader stream, System.Drawing.SizeF size);
}
