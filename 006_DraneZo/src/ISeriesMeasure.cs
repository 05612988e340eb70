/// <summary>
/// Measures a point of a typed series as a double and exposes the series itself.
/// </summary>
internal interface ISeriesMeasure<T>
{
    Series<T> GetSeries();

    double Measure(SeriesPoint<T> point);
}
