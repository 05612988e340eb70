/// <summary>
/// Measures a zed item as a double and exposes a distance measure.
/// </summary>
internal interface IMeasurable<T>
{
    IDistanceMeasure<T> GetMeasureState();

    double Measure(zed<T> item);
}
