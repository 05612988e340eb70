/// <summary>
/// Extends IGraphicsContext4 with WithSamples, which takes integers, an ISampleSource and bytes and
/// returns the builder type.
/// </summary>
internal interface IShapeBuilder : IGraphicsContext4
{
    IShapeBuilder WithSamples(int arg1, int arg2, ISampleSource arg3, int arg4, byte[] arg5);
}
