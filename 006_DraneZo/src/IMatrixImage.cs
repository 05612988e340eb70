/// <summary>
/// Disposable zou that pairs an IImageFrame with a matrix given as an array of doubles.
/// </summary>
internal interface IMatrixImage : zou, System.IDisposable
{
    IImageFrame GetImage();
    double[] GetMatrix();
}
