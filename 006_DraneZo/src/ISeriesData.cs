/// <summary>
/// Gives a series with X and Y arrays, a start index and a count, and scales either an array or a
/// single value.
/// </summary>
internal interface ISeriesData : IParagraphState, IPdfObject, IDocumentNode
{
    Series GetSeries();

    double[] GetXValues();

    double[] GetYValues();

    int GetStartIndex();

    int GetCount();

    double[] Scale(double[] values);

    double ScaleBy(double value);
}
