/*
 * Maps one float to another float through Scale.
 */
using Point = System.Drawing.Point;

internal interface IScaleFunction
{
    float Scale(float p0);
}
