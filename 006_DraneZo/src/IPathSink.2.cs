/// <summary>
/// Accepts line segments and MatrixData segments, then returns a jes result.
/// </summary>
internal interface IPathSink
{
    void LineTo(double p0, double p1);
    void AddSegment(MatrixData p0 );
    jes GetResult();
}
