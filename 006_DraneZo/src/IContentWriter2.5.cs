/// <summary>
/// Writer that takes a scale and a position tracker, exposes its state and result, and can be
/// reset.
/// </summary>
internal interface IContentWriter2
{
    void SetScale(double scale);
    void Write(IPositionTracker2 tracker);
    IContentState GetState();
    void Reset();
    IContentResult GetResult();
}
