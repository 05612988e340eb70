internal interface IDrawTarget : IErrorSink
{
    void Draw(object target, IMeasurementInfo info);
    /// <summary>
    /// The range is a start and a length, not a start and an end.
    /// </summary>
    void DrawRange(object target, int start, int length, IMeasurementInfo info);
}
