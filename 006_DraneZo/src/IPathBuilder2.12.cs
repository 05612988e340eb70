/*
 * Adds segments through IColorConverter and returns start and end points, bounds and transforms,
 * with variants that take a ColorSpaceInput.
 */
using System.Resources;

internal interface IPathBuilder2
{
    void AddSegment(IColorConverter converter);
    ColorTransformRef GetStartPoint(ColorSpaceInput input);
    ColorTransformRef GetEndPoint(ColorSpaceInput input);
    XPathNode.lrw GetBounds();
    IHandlerHolder2 GetTransform();
    IHandlerHolder2 GetTransformFor(ColorSpaceInput input);
}
