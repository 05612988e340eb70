/// <summary>
/// Declares three setters, each taking a dgm stroke argument.
/// </summary>
internal interface IStrokeSetter
{
    void SetStroke(dgm stroke);

    void SetStrokeStyle(dgm stroke);

    void SetStrokeColor(dgm stroke);
}
