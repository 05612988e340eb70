/// <summary>
/// Transforms an xbh value and can clone itself.
/// </summary>
internal interface ITransform
{
    xbh Apply(xbh value);
    ITransform Clone();
}
