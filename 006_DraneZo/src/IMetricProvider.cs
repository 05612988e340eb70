/// <summary>
/// Reports an int width, a double scale and the int measured size of qfn text.
/// </summary>
internal interface IMetricProvider
{
    int GetWidth();
    double GetScale();
    int MeasureText(qfn text);
}
