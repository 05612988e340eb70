/// <summary>
/// Path-style drawing operations in EvaluationContext2 points: a move between two points, a line
/// and a close at one point, a fill with properties, and frame placement with origin, size and a
/// new-surface switch.
/// </summary>
internal interface IGraphicsOperations
{
    void MoveTo(EvaluationContext2 start, EvaluationContext2 end);

    void LineTo(EvaluationContext2 point);

    void PlaceFrame(EvaluationContext2 origin, EvaluationContext2 size, ElementProperties properties, bool newSurface);

    void Fill(EvaluationContext2 point, ElementProperties properties);

    void Close(EvaluationContext2 point);
}
