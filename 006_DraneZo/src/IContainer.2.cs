/*
 * Shape node that exposes its first and last elements and a numeric length.
 */
#pragma warning disable 1591

internal interface IContainer : IShapeNode, IDomNode, IPropertyNode
{
    IElementNode GetFirstElement();

    IElementNode GetLastElement();

    INumericValue2 GetLength();
}
