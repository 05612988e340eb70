/*
 * Builds a path from offset steps. Each step is multiplied by the scale, converted through
 * UnitConverter2.PointsToTwentieths, and stored as a GridCell together with the running totals.
 */
using System.Collections;
using System.Runtime.CompilerServices;

internal sealed class PathBuilder {
    /// <summary>
    /// Running sums of every scaled step, including steps dropped as repeated verticals, so later
    /// totals still include them.
    /// </summary>
    private int totalX;

    private int totalY;

    private readonly ArrayList segments;

    private readonly float scale;

    public PathBuilder() : this(1f) {
    }

    public PathBuilder(float scale) {
        this.segments = new ArrayList();
        this.scale = scale;
    }

    [IndexerName("aglr")]
    public GridCell this[int index] {
        get {
            if (index < 0 || index >= this.segments.Count) {
                return null;
            }
            return (GridCell) this.segments[index];
        }
    }

    public void AddSegment(int dx, int dy, bool firstFlag, bool secondFlag) {
        // The int offset is scaled as a float and then widened to a double. With scale 0.5 and dx
        // 3, the converter receives 1.5.
        int scaledX = UnitConverter2.PointsToTwentieths((double) ((float) dx * this.scale));
        int scaledY = UnitConverter2.PointsToTwentieths((double) ((float) dy * this.scale));
        this.totalX += scaledX;
        this.totalY += scaledY;
        GridCell segment = new GridCell(scaledX, scaledY, this.totalX, this.totalY, firstFlag, secondFlag);
        GridCell last = this.LastSegment();
        // A vertical segment right after another vertical one is not stored, so a run of verticals
        // keeps only its first segment.
        if (last != null && last.GetIsVertical() && segment.GetIsVertical()) {
            return;
        }
        this.segments.Add(segment);
    }

    public int SegmentCount() {
        return this.segments.Count;
    }

    private GridCell LastSegment() {
        return this[this.segments.Count - 1];
    }
}
