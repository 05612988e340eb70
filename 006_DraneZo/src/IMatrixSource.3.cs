/// <summary>
/// Disposable tyb that exposes an image frame header and an array of double values.
/// </summary>
internal interface IMatrixSource : tyb, System.IDisposable
{
    IImageFrame GetHeader();
    double[] GetValues();
}
