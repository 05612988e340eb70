/// <summary>
/// Chainable path-building node. Every call returns IPrevNode and covers begin and close, an affine
/// transform, rotation, scaling, moving, dashes, and appending shapes, paths, segments and labels.
/// </summary>
internal interface IPrevNode : INodeTree
{
    IPrevNode Close();
    IPrevNode Begin();
    /// <summary>
    /// The six values follow the affine matrix layout m11, m12, m21, m22, with dx and dy as the
    /// translation.
    /// </summary>
    IPrevNode Transform(double m11, double m12, double m21, double m22, double dx, double dy);
    IPrevNode Rotate(double angle);
    IPrevNode AppendShape(global::zej shape);
    IPrevNode AppendPath(global::swp path);
    IPrevNode Scale(double factor);
    IPrevNode AppendDashes(double[] pattern, double phase);
    IPrevNode AppendSegment(global::zlr segment);
    IPrevNode Move(double distance);
    IPrevNode AppendLabel(string label);
}
