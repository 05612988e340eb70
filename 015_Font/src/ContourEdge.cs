/// <summary>
/// Finds the point range of one contour in an outline's coordinate arrays and tests the turn at its
/// leftmost point. The constructor derives rangeStart and rangeEnd from ContourEnds. IsConvexAt
/// takes the leftmost point and its neighbours, wrapping at the range ends, and returns true only
/// when their cross product is positive.
/// </summary>
internal sealed class ContourEdge
{
    OutlineData outline;

    int contourIndex;

    public int rangeStart;

    public int rangeEnd;

    public ContourEdge(OutlineData outline, int contourIndex)
    {
        this.outline = outline;
        this.contourIndex = contourIndex;
        CalculateRange();
    }

    public bool IsConvexAt()
    {
        int leftmostIndex = FindLeftmostPointIndex(this.rangeStart, this.rangeEnd);
        // The contour is closed, so the first point's predecessor is rangeEnd and the last point's
        // successor is rangeStart.
        int previousVertex = (leftmostIndex != this.rangeStart) ? leftmostIndex - 1 : this.rangeEnd;
        int nextVertex = (leftmostIndex != this.rangeEnd) ? leftmostIndex + 1 : this.rangeStart;
        double side = GetSide(
                    outline.XCoords[leftmostIndex],
                    outline.YCoords[leftmostIndex],
                    outline.XCoords[previousVertex],
                    outline.YCoords[previousVertex],
                    outline.XCoords[nextVertex], outline.YCoords[nextVertex]);
        if (side > 0)
            return true;
        else
            return false;
    }
    private int FindLeftmostPointIndex(int a, int b)
    {
        double min = outline.XCoords[a];
        int minNum = a;
        // The comparison is strict, so on a tie the earliest index in the range wins.
        for (int i = (a + 1); i < (b + 1); i++)
        {
            if (min > outline.XCoords[i])
            {
                min = outline.XCoords[i];
                minNum = i;
            }
        }
        return minNum;
    }
    private double GetSide(double pivotPointX, double pivotPointY, double firstPointX, double firstPointY, double secondPointX, double secondPointY)
    {
        // Example: pivot (0,0), first (1,0), second (0,1) gives 1*1 - 0*0 = 1, so IsConvexAt
        // returns true; swapping the two neighbours gives -1.
        double side = (firstPointX - pivotPointX) * (secondPointY - pivotPointY) - (firstPointY - pivotPointY) * (secondPointX - pivotPointX);
        return side;
    }
    private void CalculateRange()
    {
        // ContourEnds holds inclusive end indices. With ContourEnds {3,7}, contour 1 covers points
        // 4 to 7.
        this.rangeEnd = this.outline.ContourEnds[this.contourIndex];
        if (this.contourIndex == 0)
            this.rangeStart = 0;
        else
            this.rangeStart = this.outline.ContourEnds[this.contourIndex - 1] + 1;
        return;
    }
}
