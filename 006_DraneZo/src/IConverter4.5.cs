/// <summary>
/// IResourceLoader3 extension that converts an arbitrary object into a jbt.
/// </summary>
internal interface IConverter4 : IResourceLoader3
{
    jbt Convert(object value);
}
