/// <summary>
/// Describes a path-segment node whose start, end, two control points, midpoint, bounds and anchor
/// are numeric values and whose segment type is a node list; every point except the end point has a
/// setter.
/// </summary>
internal interface IDrawingNode2 : IShapeNode, IDomNode, IPropertyNode { INumericValue2 GetStartPoint(); INumericValue2 GetEndPoint(); void SetStartPoint(INumericValue2 point); INodeList GetSegmentType(); void SetSegmentType(INodeList segmentType); INumericValue2 GetControlPoint1(); void SetControlPoint1(INumericValue2 point); INumericValue2 GetControlPoint2(); void SetControlPoint2(INumericValue2 point); INumericValue2 GetMidPoint(); void SetMidPoint(INumericValue2 point); INumericValue2 GetBounds(); void SetBounds(INumericValue2 bounds); INumericValue2 GetAnchor(); void SetAnchor(INumericValue2 anchor); }
