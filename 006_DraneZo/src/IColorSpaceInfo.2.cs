/// <summary>
/// Extends py with an IPageView color space and a double array range.
/// </summary>
internal interface IColorSpaceInfo : py
{
    IPageView GetColorSpace();
    double[] GetRange();
}
