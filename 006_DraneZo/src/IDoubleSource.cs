/// <summary>
/// Extends IContextBase with a color space getter and a getter that returns the domain as a double
/// array.
/// </summary>
internal interface IDoubleSource : IContextBase
{
    IAnnotationSet GetColorSpace();
    double[] GetDomain();
}
