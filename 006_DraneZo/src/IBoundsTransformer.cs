/// <summary>
/// Measures a segment as a double and maps one bounds provider to another.
/// </summary>
interface IBoundsTransformer
{
    double Measure(Segment segment);
    IBoundsProvider2 Transform(IBoundsProvider2 bounds);
}
