/*
 * Base for color conversion from a source color and a target color, given either as four separate
 * floats each or as Vector4 values.
 */
using System.Numerics;

abstract class IColorTransform
{
    public abstract void ConvertColor(float c0, float c1, float c2, float c3, float d0, float d1, float d2, float d3, out float r0, out float r1, out float r2, out float r3);

    public abstract Vector4 ConvertColor(Vector4 source, Vector4 target);
}
