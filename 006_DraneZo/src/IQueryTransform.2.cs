/// <summary>
/// Gives its IScoreComparer source and measures a ypp of T0 as a double.
/// </summary>
internal interface IQueryTransform<T0>
{
    IScoreComparer<T0> GetSource();

    double Measure(ypp<T0> arg0);
}
