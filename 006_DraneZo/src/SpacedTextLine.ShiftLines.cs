internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Moves the lines after this one right by shift, wrapping to startX on a lower row when a line
    /// would pass maxRight. Before placing, each spaced line with offsets under 25 has them
    /// removed, and every line is moved by minus the sum returned for earlier lines. Lines before
    /// this one, and this one when it fits, get no shift. Nothing happens for fewer than two lines
    /// or |shift| below 0.05.
    /// </summary>
    internal void ShiftLines(System.Collections.Generic.List<TextOperatorBase> lines, double shift, double maxRight) {
        if (lines.Count < 2 || System.Math.Abs(shift) < 0.05) return;
        double x, y;
        bool wrapped;
        double width, accumulated;
        SpacedTextLine spaced;
        bool reachedSelf = false;
        bool afterSelf = false;
        wrapped = false;
        accumulated = 0d;
        double startX = lines[0].GetX(0);
        double previous;
        double maxOffset = 25d;
        foreach (TextOperatorBase line in lines) {
            // previous holds only the earlier lines' sums, so a line is never moved by its own
            // removed offsets.
            previous = accumulated;
            spaced = (object)line as SpacedTextLine;
            if (spaced != null && spaced.GetMaxAbsOffset() < maxOffset) accumulated += spaced.ApplyAllOffsets();
            if (System.Math.Abs(previous) > 0.05) line.SetPosition((float)(line.GetX(0) - previous), (float)line.GetY(0), PositionMode.Absolute);
            x = line.GetX(0) + shift;
            y = line.GetY(0);
            width = line.GetWidth();
            if ((object)line == (object)this) {
                reachedSelf = true;
                // If this line itself overflows, it starts the wrapped row at startX, 1.1 times
                // its height lower, and later wrapped lines follow after its width.
                if (x + width > maxRight) {
                    wrapped = true;
                    shift = 0d;
                    x = startX + shift;
                    y -= line.GetHeight() * 1.1;
                    line.SetPosition((float)x, (float)y, PositionMode.Absolute);
                    shift = width;
                }
            } else if (reachedSelf) afterSelf = true;
            // After the first line that does not fit, every later line wraps too, each placed
            // after the widths of those wrapped before it.
            if (afterSelf) if (x + width < maxRight && !wrapped) line.SetPosition((float)x, (float)y, PositionMode.Absolute); else {
                if (!wrapped) {
                    wrapped = true;
                    shift = 0d;
                }
                x = startX + shift;
                y -= line.GetHeight() * 1.1;
                line.SetPosition((float)x, (float)y, PositionMode.Absolute);
                shift += width;
            }
        }
    }
}
