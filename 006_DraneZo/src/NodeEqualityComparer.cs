/*
 * Treats two frames as equal when their sources share the same accessor, or, when the first
 * frame's source has no accessor, when the sources themselves are equal. The hash follows the same
 * choice.
 */
using System.Collections.Generic;

internal sealed class NodeEqualityComparer : IEqualityComparer<Frame2> {
    public static readonly NodeEqualityComparer Instance = new NodeEqualityComparer();
    public bool Equals(Frame2 x, Frame2 y) {
        // Only x is checked for an accessor. If x has none and y does, the sources are compared
        // directly.
        if (x.Source.Accessor != null) {
            AccessorSpec accessor = x.Source.Accessor;
            return accessor == y.Source.Accessor;
        }
        return x.Source == y.Source;
    }
    public int GetHashCode(Frame2 frame) {
        if (frame.Source.Accessor != null) {
            return frame.Source.Accessor.GetHashCode();
        }
        return frame.Source.GetHashCode();
    }
}
