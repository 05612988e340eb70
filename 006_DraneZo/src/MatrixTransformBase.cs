/*
 * Abstract transform over rectangles and Vector4 pairs.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal abstract class MatrixTransformBase
{
/// <summary>
/// Rectangle edges go in with offsets and scales; the transformed edges come back through out
/// parameters.
/// </summary>
public abstract void Transform(float left, float top, float right, float bottom, float offsetX, float offsetY, float scaleX, float scaleY, out float resultLeft, out float resultTop, out float resultRight, out float resultBottom);
public abstract Vector4 Transform(Vector4 first, Vector4 second);
}
