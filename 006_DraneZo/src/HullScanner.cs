/// <summary>
/// Checks the orientation of one contour of an outline. The constructor sets inclusive StartIndex
/// and EndIndex bounds from ContourEnds: contour 0 starts at 0, and each later contour starts one
/// past the previous contour's end. IsConvex takes the point with the smallest x, choosing the
/// first on ties, along with its neighbours, wrapping around at the ends. It returns true when the
/// cross product of the vectors from that corner is positive. Example: corner (0,0), before (1,-1)
/// and after (1,1) give 1·1 − (−1)·1 = 2, so the result is true.
/// </summary>
internal sealed class HullScanner
{
    private OutlineData outline;
    private int contourIndex;
    public int StartIndex;
    public int EndIndex;

    public HullScanner(OutlineData outline, int contourIndex)
    {
        this.outline = outline;
        this.contourIndex = contourIndex;
        InitializeRange();
    }

    public bool IsConvex()
    {
        int corner = FindLeftmost(StartIndex, EndIndex);
        int before = corner != StartIndex ? corner - 1 : EndIndex;
        int after = corner != EndIndex ? corner + 1 : StartIndex;
        return Cross(
            outline.Xs[corner], outline.Ys[corner],
            outline.Xs[before], outline.Ys[before],
            outline.Xs[after], outline.Ys[after]) > 0d;
    }

    private int FindLeftmost(int start, int end)
    {
        double minimum = outline.Xs[start];
        int result = start;
        for (int index = start + 1; index < end + 1; index++)
        {
            if (minimum > outline.Xs[index])
            {
                minimum = outline.Xs[index];
                result = index;
            }
        }

        return result;
    }

    private double Cross(double x0, double y0, double x1, double y1, double x2, double y2)
    {
        return (x1 - x0) * (y2 - y0) - (y1 - y0) * (x2 - x0);
    }

    private void InitializeRange()
    {
        EndIndex = outline.ContourEnds[contourIndex];
        if (contourIndex != 0)
        {
            StartIndex = outline.ContourEnds[contourIndex - 1] + 1;
            return;
        }

        StartIndex = 0;
    }
}
