/*
 * Abstract transform: one overload takes four x-y points and returns four edges through out
 * parameters, and the other combines two Vector4 values into one.
 */
using System.Numerics;

internal abstract class TransformBase
{
  public abstract void Transform(
    float x0,
    float y0,
    float x1,
    float y1,
    float x2,
    float y2,
    float x3,
    float y3,
    out float left,
    out float top,
    out float right,
    out float bottom);

  public abstract Vector4 Transform(Vector4 first, Vector4 second);
}
