/*
 * Getter-only contract describing how a path is drawn: transform, stroke and fill resources,
 * layer, start and end caps, and width.
 */
namespace DraneZo;

internal interface IPathStyle
{
    IMatrixSource2 GetTransform();

    ITypedResource GetStroke();

    ITypedResource GetFill();

    ILayerKey GetLayer();

    ICapStyle GetStartCap();

    ICapStyle GetEndCap();

    float GetWidth();
}
