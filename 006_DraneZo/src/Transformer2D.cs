/*
 * Abstract combiner of two four-component vectors, as separate floats with out results or as
 * Vector4 values.
 */
using System.Numerics;

internal abstract class Transformer2D
{
    public abstract void Transform(float x1, float y1, float z1, float w1, float x2, float y2, float z2, float w2, out float x, out float y, out float z, out float w);

    public abstract Vector4 Transform(Vector4 first, Vector4 second);
}
