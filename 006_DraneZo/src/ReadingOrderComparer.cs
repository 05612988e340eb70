/// <summary>
/// Orders rectangles for reading, with items higher up or further left comparing as smaller.
/// Compare asks GeometryHelper.gzvg for the relation between the first rectangle and the second's
/// corner points, then maps each relation kind to -1 or 1. The two diagonal kinds are settled by a
/// half-height rule. Overlapping rectangles go to CompareIntersected, which checks span
/// containment, then the second's edges, then its corners, against the first.
/// </summary>
internal sealed class ReadingOrderComparer : System.Collections.Generic.IComparer<DraneZo.Rectangle> {
    public int Compare(DraneZo.Rectangle first, DraneZo.Rectangle second) {
        var relation = GeometryHelper.gzvg(first, second.ToPoints());
        switch (relation) {
            default:
                break;
            case GeometryHelper.RelationKind.Intersected:
                return CompareIntersected(first, second);
            case GeometryHelper.RelationKind.Contained:
            case GeometryHelper.RelationKind.Higher:
            case GeometryHelper.RelationKind.Left:
            case GeometryHelper.RelationKind.LeftTop:
                return -1;
            case GeometryHelper.RelationKind.Containing:
            case GeometryHelper.RelationKind.Lower:
            case GeometryHelper.RelationKind.Right:
            case GeometryHelper.RelationKind.RightBottom:
                return 1;
            case GeometryHelper.RelationKind.RightTop:
                // E.g. first has Height 10 and URY 100: a second with URY 94 gives 6 > 5, so first
                // sorts earlier; a second with URY 97 gives 1.
                if (first.URY - second.URY > .5 * first.Height) {
                    return -1;
                }

                return 1;
            case GeometryHelper.RelationKind.LeftBottom:
                if (second.LLY - first.LLY > .5 * first.Height) {
                    return 1;
                }

                return -1;
        }

        // Any relation kind not listed above breaks out of the switch and throws here.
        throw new System.ArgumentOutOfRangeException(string.Format(StringDecoder2.GetString(1581170309), relation));
    }

    private static int CompareIntersected(DraneZo.Rectangle first, DraneZo.Rectangle second) {
        // First lies inside second's vertical span, so the more leftward one comes first; equal
        // LLX still gives -1.
        if (first.LLY >= second.LLY && first.URY <= second.URY) {
            if (first.LLX > second.LLX) {
                return 1;
            }

            return -1;
        }

        // First lies inside second's horizontal span, so the larger URY, which is higher up, comes
        // first.
        if (first.LLX >= second.LLX && first.URX <= second.URX) {
            if (first.URY > second.URY) {
                return -1;
            }

            return 1;
        }

        if (ContainsTopEdge(first, second)) {
            return -1;
        }

        if (ContainsLeftEdge(first, second)) {
            return -1;
        }

        if (ContainsRightEdge(first, second)) {
            return 1;
        }

        if (ContainsBottomEdge(first, second)) {
            return 1;
        }

        if (first.ContainsPoint(second.URX, second.URY)) {
            if (first.URY - second.URY > .5 * first.Height) {
                return -1;
            }

            return 1;
        }

        if (first.ContainsPoint(second.URX, second.LLY)) {
            return 1;
        }

        if (first.ContainsPoint(second.LLX, second.LLY)) {
            if (second.LLY - first.LLY > .5 * first.Height) {
                return 1;
            }

            return -1;
        }

        if (first.ContainsPoint(second.LLX, second.URY)) {
            return -1;
        }

        // Gives 0 only when no span, edge or corner test above matched.
        return 0;
    }

    private static bool ContainsTopEdge(DraneZo.Rectangle first, DraneZo.Rectangle second) {
        return first.ContainsLine(second.LLX, second.URY, second.URX, second.URY);
    }

    private static bool ContainsLeftEdge(DraneZo.Rectangle first, DraneZo.Rectangle second) {
        return first.ContainsLine(second.LLX, second.LLY, second.LLX, second.URY);
    }

    private static bool ContainsRightEdge(DraneZo.Rectangle first, DraneZo.Rectangle second) {
        return first.ContainsLine(second.URX, second.LLY, second.URX, second.URY);
    }

    private static bool ContainsBottomEdge(DraneZo.Rectangle first, DraneZo.Rectangle second) {
        return first.ContainsLine(second.LLX, second.LLY, second.URX, second.LLY);
    }
}
