/// <summary>
/// Scores an nnm item of T0 and exposes the distance measure it uses.
/// </summary>
internal interface IScoreMeasure<T0> {
    IDistanceMeasure<T0> GetDistance();
    double Score(nnm<T0> item);
}
