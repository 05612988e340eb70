using DraneZo.LogicalStructure;

/// <summary>
/// Converts one PathSegment per call.
/// </summary>
internal interface IPathConverter {
    onz Convert(PathSegment path);
}
