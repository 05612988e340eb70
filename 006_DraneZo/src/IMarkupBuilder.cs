/// <summary>
/// Takes IBoxMetrics through Append, and offers tolerance, cursor, state and reset operations.
/// </summary>
internal interface IMarkupBuilder
{
    void SetTolerance(double tolerance);
    void Append(IBoxMetrics metrics);
    Source GetCursor();
    void Reset();
    lvj GetState();
}
