/// <summary>
/// Returns a fill paint as a Matrix2 and a stroke paint as a jpl.
/// </summary>
internal interface IPathProvider
{
    Matrix2 GetFillPaint();

    jpl GetStrokePaint();
}
