/// <summary>
/// Try-pattern wrapping of an exception, given a color space, into an out CoreException.
/// </summary>
internal interface IExceptionFilter
{
    bool TryWrap(IColorSpace colorSpace, System.Exception exception, out CoreException result);
}
