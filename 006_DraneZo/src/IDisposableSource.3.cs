/// <summary>
/// Supplies an IImageFrame and is disposable, so holders release it with Dispose.
/// </summary>
internal interface IDisposableSource : tyb, System.IDisposable
{
    IImageFrame GetFrame();
}
